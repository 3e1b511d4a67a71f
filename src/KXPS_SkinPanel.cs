/*
 * Skin selection panel that shows either gun skins or scene skins in one shared grid of item
 * prefabs. Awake creates as many items as the larger skin dictionary holds, so either list fits in
 * the grid. Each tab click hides all items and refills the first N with icon, name, ownership
 * state and a selected marker. OnEnable first withdraws any skin for which
 * LimitTimeMgr.CheckVideoSkin reports true, then shows the gun tab. Items are addressed by fixed
 * child indices (2 icon, 3 overlay shown when not owned, 4 selected marker, 8 name text), so the
 * prefab's child order must stay as it is.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using WFramework;

public class KXPS_SkinPanel : MonoBehaviour {
	public Button CloseBtn;
	public Button paoSkinBtn;
	public Button scenceSkinBtn;
	public GameObject SkinItem;
	public Transform Grids;
	// Use this for initialization
	void Awake()
	{
		// Sizes the grid for whichever dictionary is larger. With the default five entries each,
		// the counts tie and the first branch creates 5 items.
		if (KXPS_DataManager.GetInstance().GameData.GunSkinDic.Count>= KXPS_DataManager.GetInstance().GameData.ScenceSkinDic.Count)
		{
			Debug.Log(KXPS_DataManager.GetInstance().GameData.GunSkinDic.Count);
			for (int i = 0; i < KXPS_DataManager.GetInstance().GameData.GunSkinDic.Count; i++)
			{
				Instantiate(SkinItem, Grids);
			}
		}
		else
		{
			foreach (var item in KXPS_DataManager.GetInstance().GameData.ScenceSkinDic)
			{
				Debug.Log(item.Key);
			}
			for (int i = 0; i < KXPS_DataManager.GetInstance().GameData.ScenceSkinDic.Count; i++)
			{
				Instantiate(SkinItem, Grids);
			}
		}
	}

	private void OnEnable()
	{
		//限时皮肤检测
		for (int i = 0; i < KXPS_DataManager.GetInstance().GameData.GunSkinDic.Count; i++)
		{
			// Index i walks gunFile up to the dictionary's count, so gunFile needs at least as
			// many entries as GunSkinDic. A true result withdraws the skin: its deadline is
			// cleared and its ownership flag is set false.
			if (WSingleton<LimitTimeMgr>.Instance.CheckVideoSkin(KXPS_GameData.gunFile[i]))
			{
				WSingleton<LimitTimeMgr>.Instance.SetVideoSkinDeadline(KXPS_GameData.gunFile[i],string.Empty);
				KXPS_DataManager.GetInstance().GameData.GunSkinDic[KXPS_GameData.gunFile[i]] = false;
				// If the withdrawn skin was the one in use, the gun on the GameObject named Player
				// (which needs a GunCol component) returns to skin 0, and that default is saved.
				if (i==KXPS_DataManager.GetInstance().GameData.defaultGunSkin)
				{
					GameObject player = GameObject.Find("Player");
					player.GetComponent<GunCol>().ChangeSkin(0);
					KXPS_DataManager.GetInstance().GameData.defaultGunSkin = 0;
					KXPS_DataManager.GetInstance().SaveByJson();
				}
			}

		}
		//限时皮肤检测
		for (int i = 0; i < KXPS_DataManager.GetInstance().GameData.ScenceSkinDic.Count; i++)
		{
			if (WSingleton<LimitTimeMgr>.Instance.CheckVideoSkin(KXPS_GameData.scenceFile[i]))
			{
				WSingleton<LimitTimeMgr>.Instance.SetVideoSkinDeadline(KXPS_GameData.scenceFile[i], string.Empty);
				KXPS_DataManager.GetInstance().GameData.ScenceSkinDic[KXPS_GameData.scenceFile[i]] = false;
				// For a withdrawn scene that is in use, the object tagged scence goes back to the
				// pool. The first scene file is taken from the pool and renamed to its file name,
				// then index 0 is saved as the default.
				if (i == KXPS_DataManager.GetInstance().GameData.defaultScence)
				{
					GameObject scence = GameObject.FindGameObjectWithTag("scence");
					KXPS_ObjectPool.GetInstance().RecycleGameBoj(scence);
					GameObject obj = KXPS_ObjectPool.GetInstance().GetObj(KXPS_GameData.scenceFile[0]);
					obj.name = KXPS_GameData.scenceFile[0];
					KXPS_DataManager.GetInstance().GameData.defaultScence = 0;
					KXPS_DataManager.GetInstance().SaveByJson();
				}
			}
		}
		// Rebuilding the gun tab after both checks means each reopen shows ownership as just
		// updated above.
		paoSkinBtnClick();//默认显示炮皮肤
	}

	// Start is called before the first frame update
	void Start()
	{
		// Start runs once per object, so these listeners are not added again when the panel is
		// re-enabled.
		CloseBtn.onClick.AddListener(CloseSkinPanel);
		paoSkinBtn.onClick.AddListener(paoSkinBtnClick);
		scenceSkinBtn.onClick.AddListener(scenceSkinBtnClick);

	}
	//复刷新UI界面等
	private void paoSkinBtnClick()
	{
		// Hiding every item first keeps extra items hidden when the list is shorter than the grid.
		// The i counter follows enumeration order and indexes gunName and GunJieSuoArray, so that
		// order must match the arrays.
		foreach (Transform t in Grids)
		{
			t.gameObject.SetActive(false);
		}
		int i = 0;
		//添加炮弹皮肤UI项
		foreach (var item in KXPS_DataManager.GetInstance().GameData.GunSkinDic)
		{
			Grids.GetChild(i).gameObject.SetActive(true);
			Grids.GetChild(i).GetChild(2).GetComponent<Image>().sprite = GetGunSkinImg(item.Key);
			Grids.GetChild(i).GetChild(8).GetComponent<Text>().text = KXPS_GameData.gunName[i];
			Grids.GetChild(i).GetComponent<KXPS_SkinItemCol>().skinType = KXPS_SkinType.GunSkin;
			Grids.GetChild(i).GetComponent<KXPS_SkinItemCol>().index = i;


			if (item.Value)
			{
				Grids.GetChild(i).GetChild(3).gameObject.SetActive(false);
				Grids.GetChild(i).GetComponent<KXPS_SkinItemCol>().isOwen = true;
				Debug.Log(Grids.GetChild(i).GetComponent<KXPS_SkinItemCol>().isOwen);
			}
			else
			{
				int limitScore = KXPS_GameData.GunJieSuoArray[i];
				// The fill shows remaining progress. With a threshold of 50 and 20 total stars, it
				// is (50-20)/50 = 0.6. Parsing the threshold as a float keeps the division from
				// being integer division.
				Grids.GetChild(i).GetChild(3).GetComponent<Image>().fillAmount = (limitScore- KXPS_DataManager.GetInstance().GameData.GetMaxStar()) / float.Parse(limitScore+string.Empty);
				Grids.GetChild(i).GetChild(3).gameObject.SetActive(true);
				Grids.GetChild(i).GetComponent<KXPS_SkinItemCol>().isOwen = false;
			}
			//默认子弹就是使用的子弹
			if (i == KXPS_DataManager.GetInstance().GameData.defaultGunSkin)
			{
				Grids.GetChild(i).GetChild(4).gameObject.SetActive(true);
			}
			else
			{
				Grids.GetChild(i).GetChild(4).gameObject.SetActive(false);
			}
			i++;

		}
	}
	private void scenceSkinBtnClick()
	{
		foreach (Transform t in Grids)
		{
			t.gameObject.SetActive(false);
		}
		int i = 0;
		//添加场景皮肤UI项
		foreach (var item in KXPS_DataManager.GetInstance().GameData.ScenceSkinDic)
		{
			Grids.GetChild(i).gameObject.SetActive(true);
			Grids.GetChild(i).GetChild(2).GetComponent<Image>().sprite = GetScenceSkinImg(item.Key);
			Grids.GetChild(i).GetChild(8).GetComponent<Text>().text = KXPS_GameData.scenceName[i];
			Grids.GetChild(i).GetComponent<KXPS_SkinItemCol>().skinType = KXPS_SkinType.scenceSkin;
			Grids.GetChild(i).GetComponent<KXPS_SkinItemCol>().index = i;

			if (item.Value)
			{
				Grids.GetChild(i).GetChild(3).gameObject.SetActive(false);
				Grids.GetChild(i).GetComponent<KXPS_SkinItemCol>().isOwen = true;
			}
			else
			{
				Grids.GetChild(i).GetChild(3).gameObject.SetActive(true);
				int limitScore = KXPS_GameData.ScenceJieSuoArray[i];
				// Scene progress uses maxPassLv instead of stars. A threshold of 15 with maxPassLv
				// 6 gives (15-6)/15 = 0.6.
				Grids.GetChild(i).GetChild(3).GetComponent<Image>().fillAmount = (limitScore - KXPS_DataManager.GetInstance().GameData.maxPassLv) / float.Parse(limitScore + string.Empty);
				Grids.GetChild(i).GetComponent<KXPS_SkinItemCol>().isOwen = false;
			}
			//默认场景就是使用的场景
			if (i==KXPS_DataManager.GetInstance().GameData.defaultScence)
			{
				Grids.GetChild(i).GetChild(4).gameObject.SetActive(true);
			}
			else
			{
				Grids.GetChild(i).GetChild(4).gameObject.SetActive(false);
			}
			i++;
		}
	}
	/// <summary>
	/// 获取子弹皮肤预设
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	private Sprite GetGunSkinImg(string name)
	{
		// Resources.Load returns null when no sprite exists at that path, which leaves the Image
		// without a sprite.
		return Resources.Load("KXPS/Prefabs/UI/UIIcon/GunSkin/" + name, typeof(Sprite)) as Sprite;
	}
	/// <summary>
	/// 获取场景皮肤预设
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	private Sprite GetScenceSkinImg(string name)
	{
		return Resources.Load("KXPS/Prefabs/UI/UIIcon/ScenceSkin/" + name, typeof(Sprite)) as Sprite;
	}
	/// <summary>
	/// 关闭面板
	/// </summary>
	public void CloseSkinPanel()
	{
		// This only hides the panel. When OpenSkinPanel shows it again, OnEnable reruns the expiry
		// check and the refresh.
		gameObject.SetActive(false);
	}
	public void OpenSkinPanel()
	{
		gameObject.SetActive(true);
	}

}
