using UnityEngine;

/// <summary>
/// Power control: dragging the marker along the bar sets Power, and Shoot sends the cue ball toward
/// the table's aim point with it.
/// </summary>
public class ShootBar : MonoBehaviour
{
    public GameObject Top;
    public GameObject Isaret;

    public float Power = 300f;

    float EndPoint;

    public void Drag()
    {
        Vector3 point = new Vector3();
        Camera camera = Camera.main;

        Vector2 pos = new Vector2();
        pos = Input.mousePosition;
        point = camera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, camera.nearClipPlane));

        float gap = EndPoint - point.z;

        // Pulling the marker down moves it 20 UI units per world unit, from 0 to 100; each unit
        // gives 10 power.
        float y = Isaret.GetComponent<RectTransform>().anchoredPosition.y + gap * 20;

        if (y < 0) { y = 0; }
        if (y > 100) { y = 100; }

        Isaret.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y);
        Power = y * 10;

        EndPoint = point.z;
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

    public void Shoot()
    {
        Top.GetComponent<BilliardsBall>().Shoot(Power);
    }
}
