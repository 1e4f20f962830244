/*
 * Turns a dial marker with mouse drags and keeps its angle in Aci, which BilliardsBall reads when
 * it caps spin for shots with no top offset. DragBegin must run first to record the drag's
 * starting depth in EndPoint. Each Drag then rotates the marker by the change since the previous
 * step and moves EndPoint on, so movement is applied step by step.
 */
using UnityEngine;

public class AciBar : MonoBehaviour
{
    float ekran;

    float EndPoint;
    float LastPoint;

    public float Aci = 1f;
    public GameObject Isaret;

    private void Start()  {  }

    public void Drag()
    {
        Vector3 point = new Vector3();
        Camera camera = Camera.main;

        Vector2 pos = new Vector2();
        pos = Input.mousePosition;
        point = camera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, camera.nearClipPlane));

        // Positive when the pointer's world z has dropped since the last step; e.g. EndPoint 1.2
        // and point.z 0.9 give gap 0.3.
        float gap = EndPoint - point.z;

        // eulerAngles.z lies in 0 to 360, so an angle turned below zero reads near 360, fails this
        // test and falls back to the last accepted angle.
        if (Isaret.GetComponent<RectTransform>().rotation.eulerAngles.z <= 75)
        {
            if (Isaret.GetComponent<RectTransform>().rotation.eulerAngles.z >= 1)
            {
                LastPoint = Isaret.GetComponent<RectTransform>().rotation.eulerAngles.z;

                // One world unit of drag turns the marker 10 degrees; the angle may end past 75,
                // and the next drag pulls the marker and Aci back.
                Isaret.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0,(Isaret.GetComponent<RectTransform>().rotation.eulerAngles.z + gap * 10));

                this.Aci = Isaret.GetComponent<RectTransform>().rotation.eulerAngles.z;

                EndPoint = point.z;
            }
            else
            {
                Isaret.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, LastPoint);
                this.Aci = LastPoint;
            }
        }
        else
        {
            Isaret.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, LastPoint);
            this.Aci = LastPoint;
        }
    }

    public void DragBegin()
    {
        Vector3 point = new Vector3();
        Camera camera = Camera.main;

        Vector2 pos = new Vector2();
        pos = Input.mousePosition;
        point = camera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, camera.nearClipPlane));

        EndPoint = point.z;
    }

}
