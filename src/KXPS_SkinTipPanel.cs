/*
 * Detail popup for one skin, configured by setting tipSkinType and index before it is enabled.
 * OnEnable shows the icon, the requirement and current progress (total stars for guns, maxPassLv
 * for scenes). The video button appears only when the skin_try ad reports ready. A rewarded ad
 * registers the skin with LimitTimeMgr, marks it owned in saved data and in the matching grid
 * item, selects it and closes the popup.
 */
using welvabex;
using UnityEngine;
using UnityEngine.UI;
using WFramework;

/// <summary>
/// 限时皮肤面板
/// </summary>
public class KXPS_SkinTipPanel : MonoBehaviour
{
	/// <summary>
	/// 皮肤图片
	/// </summary>
	public Image skinImg;
	/// <summary>
	/// 文本提示
	/// </summary>
	public Text txtInfo;
	/// <summary>
	/// 解锁条件
	/// </summary>
	public Text txtTiaoJian;
	/// <summary>
	/// 关闭面板
	/// </summary>
	public Button closeBtn;
	/// <summary>
	///标记点击的是子弹还是场景皮肤
	/// </summary>
	public KXPS_SkinType tipSkinType;
	/// <summary>
	/// 第几个
	/// </summary>
	public int index;
	/// <summary>
	/// 限时皮肤按钮
	/// </summary>
	public Button limitSkinBtn;
	/// <summary>
	/// Must be the same grid the skin panel fills, because the reward callback finds the item by
	/// child position using index.
	/// </summary>
	public GameObject Grids;
	// Use this for initialization
	void Awake()
	{
		limitSkinBtn.onClick.AddListener(GetLimitTimeSkinByVideo);
	}

	/// <summary>
	/// tipSkinType and index are read only here, so they must be set before SetActive(true).
	/// Changing them while the popup is open shows nothing new until the next enable.
	/// </summary>
	private void OnEnable()
	{
		if (LyAds.isAdReady("skin_try"))
		{
			limitSkinBtn.gameObject.SetActive(true);
		}
		else
		{
			limitSkinBtn.gameObject.SetActive(false);
		}
		if (tipSkinType == KXPS_SkinType.GunSkin)
		{
			skinImg.GetComponent<Image>().sprite = GetGunSkinImg(KXPS_GameData.gunFile[index]);
			txtInfo.text = "获得星星数达到" + KXPS_GameData.GunJieSuoArray[index];
			// Progress is shown as total over threshold. For example, 12 stars against a threshold
			// of 20 shows 12/20.
			txtTiaoJian.text = KXPS_DataManager.GetInstance().GameData.GetMaxStar() + "/" + KXPS_GameData.GunJieSuoArray[index];
		}
		else if (tipSkinType == KXPS_SkinType.scenceSkin)
		{
			skinImg.GetComponent<Image>().sprite = GetScenceSkinImg(KXPS_GameData.scenceFile[index]);
			txtInfo.text = "达到" + KXPS_GameData.ScenceJieSuoArray[index] + "关";
			txtTiaoJian.text = KXPS_DataManager.GetInstance().GameData.maxPassLv + "/" + KXPS_GameData.ScenceJieSuoArray[index];
		}
	}
	// Start is called before the first frame update
	void Start()
	{
		closeBtn.onClick.AddListener(CloseBtnClick);

	}
	/// <summary>
	/// 获取子弹皮肤
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	private Sprite GetGunSkinImg(string name)
	{
		return Resources.Load("KXPS/Prefabs/UI/UIIcon/GunSkin/" + name, typeof(Sprite)) as Sprite;
	}
	/// <summary>
	/// 获取场景皮肤
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	private Sprite GetScenceSkinImg(string name)
	{
		return Resources.Load("KXPS/Prefabs/UI/UIIcon/ScenceSkin/" + name, typeof(Sprite)) as Sprite;
	}
	void CloseBtnClick()
	{
		gameObject.SetActive(false);
	}

	static OpenAdResultCallback te;
	//获取限时皮肤
	void GetLimitTimeSkinByVideo()
	{
		// op receives the ad open result. On failure it shows a toast and the music keeps playing.
		// On success the background music stops until the close callback restarts it.
		OpenAdResultCallback op = (success) =>
		{
			if (!success)
			{
				LyGames.showToast("暂无视频广告，请稍后再试");
			}
			else
			{
				MonoSingleton<KXPS_MusicMgr>.Instance.StopBgMusic();
			}
		};
		// Runs when the ad closes. Music restarts whether or not a reward was earned, and only a
		// reward grants the skin.
		OnAdClosedCallback remove = (isReward) =>
		{
			//广告退出后继续游戏
			MonoSingleton<KXPS_MusicMgr>.Instance.StartBgMusic();
			if (isReward)
			{
				if (tipSkinType == KXPS_SkinType.GunSkin)
				{
					// LimitTimeMgr's record of this skin is what the skin panel's CheckVideoSkin
					// consults later. Updating the grid item directly makes the skin usable at
					// once without rebuilding the panel.
					WSingleton<LimitTimeMgr>.Instance.SetVideoSkinTime(KXPS_GameData.gunFile[index]);
					KXPS_DataManager.GetInstance().GameData.GunSkinDic[KXPS_GameData.gunFile[index]] = true;
					Grids.transform.GetChild(index).GetComponent<KXPS_SkinItemCol>().isOwen = true;
					Grids.transform.GetChild(index).GetChild(3).gameObject.SetActive(false);
					Grids.transform.GetChild(index).GetComponent<KXPS_SkinItemCol>().ChooseCurrentGunSkin();
				}
				else if (tipSkinType == KXPS_SkinType.scenceSkin)
				{
					WSingleton<LimitTimeMgr>.Instance.SetVideoSkinTime(KXPS_GameData.scenceFile[index]);
					KXPS_DataManager.GetInstance().GameData.ScenceSkinDic[KXPS_GameData.scenceFile[index]] = true;
					Grids.transform.GetChild(index).GetComponent<KXPS_SkinItemCol>().isOwen = true;
					Grids.transform.GetChild(index).GetChild(3).gameObject.SetActive(false);
					Grids.transform.GetChild(index).GetComponent<KXPS_SkinItemCol>().ChooseCurrentSceneSkin();
				}
				gameObject.SetActive(false);
			}
		};
		LyAds.openAd("skin_try", op, remove);
	}
}
