/*
 * Builds the skin selection grid. Awake caches the scene objects and the item prefab. Start
 * creates an item for each configured skin and relocks any timed skin that CheckVideoSkin reports.
 * It then sets each item's icon and lock mask from the unlock state, selects the item for the
 * current skin, and appends a placeholder item.
 */
using UnityEngine;
using UnityEngine.UI;
using WFramework;
using WFramework.Managers;

/// <summary>
/// 皮肤界面生成
/// </summary>
public class SkinPageCol : MonoBehaviour
{
    private GlobalManager globalManager;
    private DataSetter dataSetter;

    private Transform skinGrids;
    private GameObject imgChoose;
    private GameObject imgLockTips;

    private GameObject skinItem;
    private GameObject skinWait;
    private GameObject[] items;

    private void Awake()
    {
        //获取组件
        globalManager = WSingleton<GlobalManager>.Instance;
        dataSetter = WSingleton<DataSetter>.Instance;

        imgLockTips = GameObject.Find("imgLockTips");
        skinGrids = GameObject.Find("skinGrids").transform;
        imgChoose = GameObject.Find("imgChoose");
        skinItem = Resources.Load("SWJM/Prefabs/Birck/skinItem", typeof(GameObject)) as GameObject;
    }

    //皮肤一个个生成
    private void Start()
    {
        // Builds one button per skinDataList entry, in list order, and uses the list index as the
        // skin index. Every skinID must be a key in skinUnlockDict, or the lookup throws.
        for (int i = 0; i < dataSetter.skinDataList.Count; i++)
        {
            GameObject item = Instantiate(skinItem, skinGrids);
            SkinItemBtnClick skin = item.GetComponent<SkinItemBtnClick>();
            skin.SetRepresentedSkin(dataSetter.skinDataList[i].skinID);
            skin.SetSkinIndex(i);
            // An expired skin gets its deadline cleared and is marked locked, and currentSkinID
            // becomes "Default" if that skin was in use. The JSON is saved once for each expired
            // skin. This runs before the mask is set, so the item shows as locked at once.
            if (WSingleton<LimitTimeMgr>.Instance.CheckVideoSkin(dataSetter.skinDataList[i].skinID))
            {
                //如果查找到(限时的)皮肤已超时，则保存一份皮肤状态，重置游戏中存储的皮肤信息到默认皮肤
                WSingleton<LimitTimeMgr>.Instance.SetVideoSkinDeadline(dataSetter.skinDataList[i].skinID, string.Empty);
                globalManager.dataManager.GameData.skinUnlockDict[dataSetter.skinDataList[i].skinID] = false;
                if (globalManager.dataManager.GameData.currentSkinID == dataSetter.skinDataList[i].skinID)
                {
                    globalManager.dataManager.GameData.currentSkinID = "Default";
                }
                DataManager.SaveByJson();
            }
            Debug.Log(dataSetter.skinDataList[i].skinID);
            item.GetComponent<Image>().sprite = Resources.Load("SWJM/Icons/skin_" + dataSetter.skinDataList[i].skinID, typeof(Sprite)) as Sprite;
            //给皮肤增加遮罩和解锁提示
            var mask = item.transform.Find("btnMask").gameObject;
            var maskBtn = mask.GetComponent<Button>();
            // Icon and mask sprites load from skin_<skinID> and skin_<skinID>Unlock; a missing
            // resource leaves the sprite null.
            mask.GetComponent<Image>().sprite = Resources.Load("SWJM/Icons/skin_" + dataSetter.skinDataList[i].skinID + "Unlock", typeof(Sprite)) as Sprite;
            mask.SetActive(!globalManager.dataManager.GameData.skinUnlockDict[dataSetter.skinDataList[i].skinID]);
            //选中当前使用的皮肤
            if (globalManager.dataManager.GameData.currentSkinID == dataSetter.skinDataList[i].skinID)
            {
                // Calls the item's own click handler so the current skin starts selected.
                skin.BtnSkinItemClick();
            }
        }

        //生成待出皮肤
        skinWait = Resources.Load("SWJM/Prefabs/Birck/skinWait", typeof(GameObject)) as GameObject;
        // Created after the loop, so the placeholder ends up after every skin item.
        Instantiate(skinWait, skinGrids);
        // Hidden only here, after Awake has found it, because GameObject.Find cannot find an
        // inactive object.
        imgLockTips.SetActive(false);
    }
}
