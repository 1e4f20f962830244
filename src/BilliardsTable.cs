/*
 * Aims the shot from the white ball. Dragging over the table stops all three balls and stores the
 * pointer's table point in Pos, which BilliardsBall.Shoot reads. It also draws a line from the
 * white ball to the first thing the aim ray meets and places the cue at the white ball, facing the
 * aim. SetPos saves the three ball positions and Refresh stops the balls and puts them back there,
 * so SetPos must run before Refresh or the balls go to the origin.
 */
using UnityEngine;

public class BilliardsTable : MonoBehaviour
{
    public Vector3 Pos;
    public GameObject TopBeyaz;
    public GameObject TopSari;
    public GameObject TopKirmizi;
    public GameObject Istaka;

    private Vector3 TmpBeyaz;
    private Vector3 TmpSari;
    private Vector3 TmpKirmizi;

    public bool DragMouse = true;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnMouseDrag()
    {
        if (DragMouse)
        {
            TopBeyaz.GetComponent<BilliardsBall>().Stop();
            TopSari.GetComponent<BilliardsBall>().Stop();
            TopKirmizi.GetComponent<BilliardsBall>().Stop();

            Vector3 point = new Vector3();
            Camera camera = Camera.main;

            Vector2 pos = new Vector2();
            pos = Input.mousePosition;
            point = camera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, camera.nearClipPlane));

            GetComponent<LineRenderer>().enabled = true;
            Istaka.SetActive(true);

            // The aim point takes the white ball's height, which keeps the aim direction level.
            Pos = new Vector3(point.x, TopBeyaz.transform.position.y, point.z);
            GetComponent<LineRenderer>().SetPosition(0, TopBeyaz.transform.position);

            RaycastHit[] hits;
            // Every hit along the aim line is collected, and any hit not tagged "RayLine" becomes
            // the line end; RaycastAll gives hits in no set order, so they are sorted farthest
            // first and the last such one, the nearest, wins.
            hits = Physics.RaycastAll(TopBeyaz.transform.position, (TopBeyaz.transform.position - Pos).normalized * -1);
            System.Array.Sort(hits, (a, b) => b.distance.CompareTo(a.distance));

            // If no hit passes the tag test, the line's end point keeps the position it had
            // before.
            foreach (RaycastHit hit in hits)
            {
                if (hit.collider.tag != "RayLine")
                {
                    GetComponent<LineRenderer>().SetPosition(1, hit.point);
                }else if (hit.collider.tag == "RayLine")
                {
                    continue;
                }
            }

            Quaternion rot = Quaternion.LookRotation((TopBeyaz.transform.position - Pos).normalized * -1);

            // A fixed 90-degree turn about x and y is combined with the aim rotation to set the
            // cue's orientation.
            rot *= Quaternion.Euler(90, 90, 0);

            // The cue sits at height 0 under the white ball's x and z.
            Istaka.transform.position = new Vector3(TopBeyaz.transform.position.x, 0f, TopBeyaz.transform.position.z);
            Istaka.transform.rotation = rot;
        }
    }

    public void SetPos()
    {
        TmpBeyaz = TopBeyaz.transform.position;
        TmpSari = TopSari.transform.position;
        TmpKirmizi = TopKirmizi.transform.position;
    }

    public void Refresh()
    {
        TopBeyaz.GetComponent<BilliardsBall>().Stop();
        TopSari.GetComponent<BilliardsBall>().Stop();
        TopKirmizi.GetComponent<BilliardsBall>().Stop();

        TopBeyaz.transform.position = TmpBeyaz;
        TopSari.transform.position = TmpSari;
        TopKirmizi.transform.position = TmpKirmizi;
    }
}
