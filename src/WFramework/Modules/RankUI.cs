/*
 * Shows a weekly leaderboard with two tabs: the board for Tools.mode_id and a second board under
 * blockRankId. On OnEnable and on each tab click, the code sets DataManager.rankID and returns the
 * old rows to the "UIObjects" pool. It then spawns one row per entry in dataManager.WeekRankInfo,
 * adds blank rows up to minListItemNum, resizes the list container, and fills the player's own row
 * from welvabex.GameRank. OnDisable despawns the rows. LoadResources must run before the other
 * methods, because it creates listItems and caches the prefab and the row script.
 */
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;
using System.Collections.Generic;
using WFramework.Managers;

namespace WFramework.Modules
{
	public class RankUI : MonoBehaviour
	{
		public static string blockRankId = "sdels";
		private ResourcesManager resManager;
		private DataManager dataManager;
		public Transform rankList;
		public GameObject userRankWindow;
		public int minListItemNum = 6;
		public float listSpacing = 15;

		private Sprite[] rankListItemBgs = new Sprite[2];
		private Sprite[] crownIcons      = new Sprite[3];
		private Sprite[] defaultAvatars  = new Sprite[2];
	
		private RankListItem playerRankScript;
		private List<GameObject> listItems;
		private GameObject listItemPrefab;
		private string uiPoolName = "UIObjects";
		private bool isResLoaded  = false;

		public Button btnStackRank;
		public Button btnBlockRank;
		public Transform imgStackPos;
		public Transform imgBlockPos;
		public GameObject imgRankChooseBg;
		public Image chooseImage;

		void Awake()
		{
			resManager = WSingleton<ResourcesManager>.Instance;
			dataManager = WSingleton<DataManager>.Instance;
			// Sets the board before the first OnEnable, so the first display and the player's rank
			// lookup use the mode board.
			WFramework.Managers.DataManager.rankID = Tools.Tools.mode_id;
		}
		private void Start()
		{
			btnStackRank.onClick.AddListener(BtnStackRankClick);
			btnBlockRank.onClick.AddListener(BtnBlockRankClick);
		}
		private void BtnStackRankClick()
        {
			WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());
			DataManager.rankID = Tools.Tools.mode_id;
			// Rows must be despawned here, because InitializeListItems only clears the list and
			// does not despawn them; rows skipped here would stay under rankList.
			Recycle();
			imgRankChooseBg.transform.position = imgStackPos.position;
			chooseImage.overrideSprite = Resources.Load("SWJM/Icons/list_game2", typeof(Sprite)) as Sprite;
			InitializeListItems();
			InitializePlayerRank();
        }
		private void BtnBlockRankClick()
        {
			WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());
			DataManager.rankID = blockRankId;
			Recycle();
			imgRankChooseBg.transform.position = imgBlockPos.position;
			chooseImage.overrideSprite= Resources.Load("SWJM/Icons/list_game3", typeof(Sprite)) as Sprite;
			InitializeListItems();
			InitializePlayerRank();
        }
		private void OnEnable()
		{
			LoadResources();
			InitializeListItems();
			InitializePlayerRank();
		}

		private void LoadResources()
		{
			// Sprites load only once. The pool prefab, a new listItems list and the player row
			// script are fetched again on every enable. Both backgrounds use "list_case1", and the
			// crowns are "list_crown1" to "list_crown3", so that crownIcons[rank - 1] matches
			// ranks 1 to 3.
			if (!isResLoaded)
			{
				for (int i = 0; i < rankListItemBgs.Length; i++)
				{
					rankListItemBgs[i] = resManager.CreateSpriteObj("list_case1");
				}
				for (int i = 0; i < crownIcons.Length; i++)
				{
					crownIcons[i] = resManager.CreateSpriteObj("list_crown" + (i + 1));
				}
				defaultAvatars[0] = resManager.CreateSpriteObj("set_male");
				defaultAvatars[1] = resManager.CreateSpriteObj("set_female");
			}

			listItemPrefab = PoolManager.Pools[uiPoolName].prefabs["RankListItem"].gameObject;
			listItems = new List<GameObject>();
			playerRankScript = userRankWindow.GetComponent<RankListItem>();

			isResLoaded = true;
		}

		private void InitializeListItems()
		{
			listItems.Clear();

			List<welvabex.RankItem> weekRankInfos = dataManager.WeekRankInfo;
			Debug.Log("RankUI Debug2: Get weekRankInfos from DataManager, getRankInfo() used");
			Debug.Log((weekRankInfos == null ? 0 : weekRankInfos.Count) + "    weekRankInfos.Count");
			// With no data the list still shows minListItemNum blank rows, which is 6 by default.
			if (weekRankInfos == null || weekRankInfos.Count == 0)
			{
				FillEmptyRankList(minListItemNum);
				AdjustListSize();
				Debug.LogWarning("No week rank infos from BackEnd! Won't show actual rank info.");
				return;
			}
			for (int i = 0; i < weekRankInfos.Count; i++)
			{
				// Each row is re-parented under rankList and its local transform is reset, because
				// a pooled row may keep values from earlier use.
				GameObject listItem = PoolManager.Pools[uiPoolName].Spawn(listItemPrefab).gameObject;
				listItem.transform.SetParent(rankList);
				listItem.transform.localPosition = Vector3.zero;
				listItem.transform.localRotation = Quaternion.identity;
				listItem.transform.localScale = Vector3.one;

				listItem.name = "RankItem" + i;
				listItem.SetActive(true);

				RankListItem rankListItemScript = listItem.GetComponent<RankListItem>();
				rankListItemScript.SetBoxImage(rankListItemBgs[0]);

				int rank = weekRankInfos[i].rankId;
				// Ranks 1 to 3 show a crown instead of a number; for example, rank 2 uses
				// crownIcons[1], the "list_crown2" sprite.
				if (rank > 3)
				{
					rankListItemScript.SetNumRank(rank.ToString());
					rankListItemScript.EnableNumRank(true);
					rankListItemScript.EnableCrownRank(false);
				}
				else
				{
					rankListItemScript.SetCrownRank(crownIcons[rank - 1]);
					rankListItemScript.EnableNumRank(false);
					rankListItemScript.EnableCrownRank(true);
				}

				Debug.Log("UserName: " + weekRankInfos[i].userName + " head_id: " + weekRankInfos[i].headImgUrl);
				// headImgUrl is read as an avatar index: 0 gives the male sprite and 1 the female
				// one. A number above 1, or text that fails to parse, leaves the index at 0.
				int head_id = 0;
				try
				{
					head_id = int.Parse(weekRankInfos[i].headImgUrl);
					if (head_id > 1)
                    {
						head_id = 0;
					}
				}
				catch { }
				rankListItemScript.SetUserAvatar(defaultAvatars[head_id]);
				Debug.Log("RankUI Debug5: List item's UserAvatar has set");
				rankListItemScript.SetUserName(weekRankInfos[i].userName);

				rankListItemScript.SetScore(weekRankInfos[i].score);
				listItems.Add(listItem);
			}
            // For example, 4 entries with minListItemNum 6 add 2 blank rows, named RankItem_Empty0
            // and RankItem_Empty1.
            if (weekRankInfos.Count < minListItemNum)
            {
				Debug.Log("RankUI Debug6: Empty rank lines filled(If any)");
				FillEmptyRankList(minListItemNum - weekRankInfos.Count);
			}
			AdjustListSize();
		}

		private void FillEmptyRankList(int length)
		{
			for (int i = 0; i < length; i++)
			{
				GameObject listItem = PoolManager.Pools[uiPoolName].Spawn(listItemPrefab).gameObject;
				listItem.transform.SetParent(rankList);
				listItem.transform.localPosition = Vector3.zero;
				listItem.transform.localRotation = Quaternion.identity;
				listItem.transform.localScale = Vector3.one;

				listItem.name = "RankItem_Empty" + i;

				RankListItem rankListItemScript = listItem.GetComponent<RankListItem>();
				rankListItemScript.SetBoxImage(rankListItemBgs[0]);
				rankListItemScript.DisableAllInfo();
				listItems.Add(listItem);
			}
		}

		private void AdjustListSize()
		{
			// The container height is count × (prefab height + listSpacing); for example, 6 rows
			// of height 100 with spacing 15 give 690.
			float itemHeight = listItemPrefab.GetComponent<RectTransform>().rect.height;
			rankList.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, listItems.Count * (itemHeight + listSpacing));
		}

		void InitializePlayerRank()
		{
			// The player's info is always looked up for mode_id, whatever the tab. The rank and
			// score below use the current rankID.
			welvabex.UserInfo userInfo = welvabex.GameRank.getSelfInfo(Tools.Tools.mode_id);
			if (userInfo == null)
            {
				userInfo = dataManager.UserInfo;
				Debug.Log("Can't find userInfo! Will use GameLoader's initialized userInfo.");
			}

			int rank = welvabex.GameRank.getSelfRankId(DataManager.rankID, "week");
			// A result of -1 means the player is not on the board, and a fixed text label is shown
			// instead of a number.
			if (rank != -1)
				playerRankScript.SetNumRank(rank.ToString());
			else
				playerRankScript.SetNumRank("未上榜");

			Debug.Log("This UserName: " + userInfo.userName + " This head_id: " + userInfo.headImgUrl);
			int head_id = 0;
			try
			{
				head_id = int.Parse(userInfo.headImgUrl);
				if (head_id > 1)
				{
					head_id = 0;
				}
			}
			catch { }
			playerRankScript.SetUserAvatar(defaultAvatars[head_id]);
			playerRankScript.SetUserName(userInfo.userName);
			playerRankScript.SetScore(welvabex.GameRank.getSelfRankScore(DataManager.rankID, "week"));
		}

		private void OnDisable()
		{
			Recycle();
		}
		private void Recycle()
        {
			// Nothing is despawned when the first entry is null, and null entries are skipped.
			// Rows return under the pool's own transform, but listItems keeps its references until
			// the next InitializeListItems.
			if (listItems.Count > 0 && listItems[0] != null)
			{
				for (int i = 0; i < listItems.Count; i++)
				{
					if (listItems[i] != null)
					{
						PoolManager.Pools[uiPoolName].Despawn(listItems[i].transform, PoolManager.Pools[uiPoolName].transform);
					}
				}
			}
		}
    }
}
