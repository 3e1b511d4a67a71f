/*
 * Fills each row of a recycling level grid with its level number, star count and markers. Awake
 * reads the saved game data and finds the grid under Panel_Scroll/Viewport/Panel_Grid. It sizes
 * the grid to MaxLv rows and hands it UpdateChildrenCallback as its delegate. That callback stamps
 * a 1-based level onto the row's KXPS_LvItemCol and then calls CheckItem, which reads only that
 * stored level and the shared data.
 */
using UnityEngine;
using UnityEngine.UI;

public class KXPS_LvPageCol : MonoBehaviour
{
    KXPS_InfinityGridLayoutGroup infinityGridLayoutGroup;
    int amount;
    KSPS_Data data;
    private void Awake()
    {
        data = KXPS_DataManager.GetInstance().GameData;

        amount = data.MaxLv;

        infinityGridLayoutGroup = transform.Find("Panel_Scroll/Viewport/Panel_Grid").GetComponent<KXPS_InfinityGridLayoutGroup>();
        infinityGridLayoutGroup.SetAmount(amount);
        infinityGridLayoutGroup.updateChildrenCallback = new KXPS_InfinityGridLayoutGroup.UpdateChildrenCallbackDelegate(UpdateChildrenCallback);

    }

    private void OnEnable()
    {

    }
    void Start()
    {

    }


    private void UpdateChildrenCallback(int index, Transform trans)
    {
        // Indices start at 0 and levels at 1, so index 0 becomes level 1 and CheckItem reads
        // starArray[1]: starArray is indexed by level number.
        trans.GetComponent<KXPS_LvItemCol>().lvShu = index + 1;
        CheckItem(trans);
    }


    void Update()
    {

    }
    private void CheckItem(Transform item)
    {
        // The level comes from the row's component, set just before by UpdateChildrenCallback, not
        // from the grid index.
        int lv = item.GetComponent<KXPS_LvItemCol>().lvShu;
        int stars = data.starArray[lv];
        item.GetChild(1).GetChild(1).GetComponent<Text>().text = lv + "";
        item.GetChild(1).GetChild(2).GetComponent<Text>().text = lv + "";
        bool isNew = false;
        // Child 3 is shown when the level appears anywhere in KXPS_GameData.ScenceJieSuoArray;
        // duplicate entries change nothing.
        foreach (var unlockLevel in KXPS_GameData.ScenceJieSuoArray)
        {
            if (unlockLevel == lv)
            {
                isNew = true;
            }
        }
        item.GetChild(3).gameObject.SetActive(isNew);
        // Passed levels show the star container with as many of its three icons as starArray
        // holds, and hide child 2; any star value other than 0, 1 or 2 shows all three. Example:
        // with maxPassLv 5, level 4 with 2 stars shows the first two icons, while level 6 takes
        // the else branch.
        if (lv <= data.maxPassLv)
        {
            if (stars == 0)
            {
                item.GetChild(1).GetChild(0).gameObject.SetActive(true);
                item.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
                item.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(false);
                item.GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(false);
            }
            else if (stars == 1)
            {
                item.GetChild(1).GetChild(0).gameObject.SetActive(true);
                item.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(true);
                item.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(false);
                item.GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(false);
            }
            else if (stars == 2)
            {
                item.GetChild(1).GetChild(0).gameObject.SetActive(true);
                item.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(true);
                item.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(true);
                item.GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(false);
            }
            else
            {
                item.GetChild(1).GetChild(0).gameObject.SetActive(true);
                item.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(true);
                item.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(true);
                item.GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(true);
            }
            item.GetChild(2).gameObject.SetActive(false);

        }
        else
        {
            // Every star element is switched off here so a recycled row that last showed a passed
            // level loses its stars.
            item.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
            item.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(false);
            item.GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(false);
            item.GetChild(1).GetChild(0).gameObject.SetActive(false);
            item.GetChild(2).gameObject.SetActive(true);
        }

    }
}
