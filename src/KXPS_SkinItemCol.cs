using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A card of the skin panel: a click puts an owned skin in use, or shows how a locked one is won.
/// </summary>
public class KXPS_SkinItemCol : MonoBehaviour
{
    public KXPS_SkinType skinType;
    public int index;
    public bool isOwen;
    public KXPS_SkinTipPanel tipPanel;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(ItemClick);
    }

    void ItemClick()
    {
        if (!isOwen)
        {
            tipPanel.tipSkinType = skinType;
            tipPanel.index = index;
            tipPanel.gameObject.SetActive(true);
        }
        else if (skinType == KXPS_SkinType.GunSkin)
        {
            ChooseCurrentGunSkin();
        }
        else
        {
            ChooseCurrentSceneSkin();
        }
    }

    public void ChooseCurrentGunSkin()
    {
        GameObject.Find("Player").GetComponent<GunCol>().ChangeSkin(index);
        KXPS_DataManager.GetInstance().GameData.defaultGunSkin = index;
        MarkInUse();
    }

    public void ChooseCurrentSceneSkin()
    {
        GameObject scence = GameObject.FindGameObjectWithTag("scence");
        if (scence.name != KXPS_GameData.scenceFile[index])
        {
            KXPS_ObjectPool.GetInstance().RecycleGameBoj(scence);
            GameObject obj = KXPS_ObjectPool.GetInstance().GetObj(KXPS_GameData.scenceFile[index]);
            obj.name = KXPS_GameData.scenceFile[index];
        }
        KXPS_DataManager.GetInstance().GameData.defaultScence = index;
        MarkInUse();
    }

    /// <summary>The in-use mark (child 4) moves to this card; the choice is saved.</summary>
    void MarkInUse()
    {
        foreach (Transform card in transform.parent)
        {
            card.GetChild(4).gameObject.SetActive(card == transform);
        }
        KXPS_DataManager.GetInstance().SaveByJson();
    }
}
