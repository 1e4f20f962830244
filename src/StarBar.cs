using UnityEngine;

/// <summary>
/// The round's star bar: 3 stars at the start, one fewer each time the misses pass a third of the
/// shot limit. Its children Star1 to Star3 show the stars left.
/// </summary>
public class StarBar : MonoBehaviour
{
    public int ShootLimit;
    public int FailShoot;
    public int Star = 3;

    public void SetStarBar()
    {
        Star = 3 - FailShoot * 3 / ShootLimit;

        for (int i = 1; i <= 3; i++)
        {
            transform.Find("Star" + i).gameObject.SetActive(Star >= i);
        }
    }
}
