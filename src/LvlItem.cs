using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One level's button in the Level scene. Its children show the number (Txt), the stars (Star1 to
/// Star3) and the lock (Lock).
/// </summary>
public class LvlItem : MonoBehaviour
{
    public int Id;
    public int Star = -1;
    public bool Lock = true;
    public LevelScene LevelScene;

    Tools Tools;

    void Start()
    {
        Tools = GameObject.Find("Tools").GetComponent<Tools>();

        LevelData data = Tools.PlayerData.PackData.Find(x => x.Name == Tools.OpenPackName).LevelData.Find(x => x.Id == Id);
        Star = data.Star;
        Lock = data.Lock;
        SetItem();
    }

    public void SetItem()
    {
        transform.Find("Txt").GetComponent<Text>().text = Id.ToString();
        transform.Find("Lock").gameObject.SetActive(Lock);

        for (int i = 1; i <= 3; i++)
        {
            transform.Find("Star" + i).gameObject.SetActive(Star >= i);
        }
    }

    public void Click()
    {
        if (Lock)
        {
            return;
        }

        Tools.LevelId = Id;

        // A cleared level is replayed only through the rewarded offer, which wipes its stars.
        if (Star == -1)
        {
            GameObject.Find("UI").transform.Find("PlayPopUp").gameObject.SetActive(true);
        }
        else
        {
            LevelScene.ClickedItem = gameObject;
            LevelScene.PopUpReward.SetActive(true);
        }
    }
}
