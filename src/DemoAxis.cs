/*
 * Rotates this object around Top. Start turns it to look along the world z axis toward Top's z.
 * Each frame, Update orbits it around Top's position at 50 degrees per second, using the pointer's
 * world point as the rotation axis.
 */
using UnityEngine;

public class DemoAxis : MonoBehaviour
{
    public GameObject Top;

    // Start is called before the first frame update
    void Start()
    {
        Vector3 targetPostition = new Vector3(transform.position.x, transform.position.y, Top.transform.position.z);

        Vector3 ayar = new Vector3(transform.position.x, transform.position.y, transform.position.z);

        Vector3 sonucYonu = targetPostition - ayar;

        Quaternion yeniOran = Quaternion.LookRotation(sonucYonu);

        transform.rotation = yeniOran;
    }


    // Update is called once per frame
    void Update()
    {
        Vector2 pos = new Vector2();
        pos = Input.mousePosition;

        Camera camera = Camera.main;

        Vector3 vec = new Vector3();
        vec = camera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, camera.nearClipPlane));

        Vector3 targetPostition = Top.transform.position - transform.position;

        // This rotation is only printed to the console and never applied to the transform.
        Quaternion yeniOran = Quaternion.LookRotation(targetPostition);

        print(yeniOran);

        transform.RotateAround(Top.transform.position, vec, 50 * Time.deltaTime);
    }
}
