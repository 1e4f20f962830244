/*
 * Tracks a spin marker on a circular pad and turns its position into FalsoPos, the hit offset that
 * BilliardsBall.Shoot reads. DragBegin records the pointer's world x and z. Each Drag moves the
 * marker with the pointer's movement since the last step, at 20 pad units per world unit.
 */
using UnityEngine;

public class FalsoBar : MonoBehaviour
{
    public GameObject Isaret;

    public Vector2 FalsoPos = Vector2.zero;

    Vector2 EndPoint = Vector2.zero;
    Vector2 LastPoint = Vector2.zero;

    private void Start()
    {

    }

    public void Drag()
    {
        Vector3 point = new Vector3();
        Camera camera = Camera.main;

        Vector2 pos = new Vector2();
        pos = Input.mousePosition;
        point = camera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, camera.nearClipPlane));

        Vector2 gap = EndPoint - new Vector2(point.x, point.z);

        // The limit is checked before the move, so the marker can end up past 120. The next Drag
        // then puts it back at LastPoint and leaves FalsoPos and EndPoint unchanged.
        if (RadiusLimit())
        {
            LastPoint = Isaret.GetComponent<RectTransform>().anchoredPosition;

            Isaret.GetComponent<RectTransform>().anchoredPosition = Isaret.GetComponent<RectTransform>().anchoredPosition + (gap * -1) * 20;

            // The x value is mirrored and both values are divided by 30; e.g. a marker at (60,
            // -30) gives FalsoPos (-2, -1).
            FalsoPos = new Vector2(Isaret.GetComponent<RectTransform>().anchoredPosition.x * -1, Isaret.GetComponent<RectTransform>().anchoredPosition.y) / 30;

            EndPoint = new Vector2(point.x, point.z);
        }
        else
        {
            Isaret.GetComponent<RectTransform>().anchoredPosition = LastPoint;
        }
    }

    public void DragBegin()
    {
        Vector3 point = new Vector3();
        Camera camera = Camera.main;

        Vector2 pos = new Vector2();
        pos = Input.mousePosition;
        point = camera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, camera.nearClipPlane));

        EndPoint = new Vector2(point.x, point.z);
    }

    /// <summary>
    /// True while the marker is less than 120 units from the pad centre.
    /// </summary>
    private bool RadiusLimit()
    {
        float radius = 120f;
        Vector2 center = Vector2.zero;

        float distance = Vector2.Distance(Isaret.GetComponent<RectTransform>().anchoredPosition, center);

        if (distance < radius)
        {
            return true;
        }

        return false;
    }
}
