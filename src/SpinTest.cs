using UnityEngine;

public class SpinTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Rigidbody rg = GetComponent<Rigidbody>();

        // Raises the spin cap to 15 so the off-centre force can produce fast spin.
        rg.maxAngularVelocity = 15;

        print(transform.position);

        // The force is applied at the world origin, not at the body, so it adds torque about the
        // body's own centre.
        rg.AddForceAtPosition(Vector3.left * 100, Vector3.zero);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
