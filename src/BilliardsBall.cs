/*
 * Drives one billiard ball. Shots push it toward the table's aim point, with spin set by the
 * FalsoBar pad and the AciBar angle. Mouse drags place it on the table, its shadow follows it, and
 * the white ball's collisions are recorded for scoring. Stop and DetectClear reset its motion and
 * hit flags, and OnMouseDrag stops all three balls before moving this one.
 */
using UnityEngine;


public class BilliardsBall : MonoBehaviour
{
    Rigidbody Rg;
    bool Starts;

    public GameObject Masa;
    public GameObject FalsoBar;
    public GameObject AciBar;
    public GameObject Shadow;
    public bool Use;
    public bool DragMouse = true;

    /// <summary>
    /// Hit flags set by OnCollisionEnter on the ball named Beyaz. Top1 and Top2 mark contact with
    /// Sari and Kirmizi, and Band1 to Band3 mark the first three cushion hits. They stay set until
    /// DetectClear.
    /// </summary>
    public bool DetectTop1;
    public bool DetectTop2;
    public bool DetectBand1;
    public bool DetectBand2;
    public bool DetectBand3;

    // Start is called before the first frame update
    void Start()
    {
        Rg = GetComponent<Rigidbody>();

        Shadow.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // The shadow has a fixed height of -0.15 and a small fixed x and z offset from the ball,
        // whatever the ball's own height.
        Shadow.transform.position = new Vector3(transform.position.x-0.08f, -0.15f, transform.position.z+0.05f);
    }

    public void Shoot(float pPower)
    {
        // A ball whose Use flag is not set ignores this overload.
        if (Use)
        {
            Shoot(Masa.GetComponent<BilliardsTable>().Pos, pPower);
        }
    }

    public void Stop()
    {
        Starts = false;

        Rg.velocity = Vector3.zero;
        Rg.angularVelocity = Vector3.zero;
    }

    public void DetectClear()
    {
        DetectTop1 = false;
        DetectTop2 = false;
        DetectBand1 = false;
        DetectBand2 = false;
        DetectBand3 = false;
    }

    public void Shoot(Vector3 pPos, float pPower)
    {
        Starts = false;

        Rg.velocity = Vector3.zero;
        Rg.angularVelocity = Vector3.zero;

        Starts = true;

        // Unit direction from the ball toward the aim point.
        Vector3 vel = (transform.position - pPos).normalized * -1;

        // Spin offset x is applied across the shot direction, to its left when positive (x uses
        // -vel.z, z uses vel.x), and offset y gives the height of the hit point.
        Vector3 pEnd = new Vector3(FalsoBar.GetComponent<FalsoBar>().FalsoPos.x * -vel.z, FalsoBar.GetComponent<FalsoBar>().FalsoPos.y, FalsoBar.GetComponent<FalsoBar>().FalsoPos.x * vel.x);

        // Spin cap at power 500: a vertical offset above zero gives 5 * 10 = 50. Otherwise Aci is
        // added first, so Aci 30 gives (5 + 30) * 10 = 350.
        if (FalsoBar.GetComponent<FalsoBar>().FalsoPos.y > 0)
        {
            Rg.maxAngularVelocity = (pPower / 100) * 10;
        }
        else
        {
            Rg.maxAngularVelocity = ((pPower / 100)+AciBar.GetComponent<AciBar>().Aci) * 10;
        }

        Rg.AddForceAtPosition(vel * pPower, transform.position + pEnd, ForceMode.Force); 

        Masa.GetComponent<LineRenderer>().enabled = false;

        Masa.GetComponent<BilliardsTable>().Istaka.SetActive(false);
    }

    private void OnMouseDrag()
    {
        if (DragMouse)
        {
            Masa.GetComponent<BilliardsTable>().TopBeyaz.GetComponent<BilliardsBall>().Stop();
            Masa.GetComponent<BilliardsTable>().TopSari.GetComponent<BilliardsBall>().Stop();
            Masa.GetComponent<BilliardsTable>().TopKirmizi.GetComponent<BilliardsBall>().Stop();

            Masa.GetComponent<BilliardsTable>().Istaka.SetActive(false);
            Masa.GetComponent<LineRenderer>().enabled = false;

            Vector3 point = new Vector3();
            Camera camera = Camera.main;

            Vector2 pos = new Vector2();
            pos = Input.mousePosition;
            point = camera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, camera.nearClipPlane));

            // This clamps each axis to x in [-3.9, 4.46] and z in [-2.45, 1.54]. For example, a
            // pointer at x 5, z 0 puts the ball at x 4.46, z 0, and the ball keeps its height.
            if (point.x < -3.9f || point.x > 4.46f || point.z < -2.45f || point.z > 1.54f)
            {
                float x = point.x;
                float z = point.z;

                if (point.x < -3.9f) { x = -3.9f; }
                if (point.x > 4.46f) { x = 4.46f; }

                if (point.z < -2.45f) { z = -2.45f; }
                if (point.z > 1.54f) { z = 1.54f; }

                transform.position = new Vector3(x, transform.position.y, z);
            }
            else
            {
                transform.position = new Vector3(point.x, transform.position.y, point.z);
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // Only the ball named Beyaz records hits; collisions on the other balls are ignored.
        if (name == "Beyaz")
        {
            if (collision.transform.tag == "Ball")
            {
                if (collision.transform.name == "Sari")
                {
                    DetectTop1 = true;
                }

                if (collision.transform.name == "Kirmizi")
                {
                    DetectTop2 = true;
                }
            }

            if (collision.transform.tag == "Band")
            {
                // Cushion hits are counted only until both other balls have been struck, and the
                // count stops at three.
                if (!DetectTop1 || !DetectTop2)
                {
                    if (!DetectBand1)
                    {
                        DetectBand1 = true;
                    }
                    else if (!DetectBand2)
                    {
                        DetectBand2 = true;
                    }
                    else if (!DetectBand3)
                    {
                        DetectBand3 = true;
                    }
                }
            }
        }
    }
}
