/*
 * Shows a timed popup for a newly unlocked rush or jump skin, then hides itself through the UI
 * manager. Show expects args[0] as "rush" or "jump", args[1] as the integer skin id and an
 * optional float args[2] for the display time. Both skin groups are hidden first so only the
 * matched one can appear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class NORNEREN_UnLockSkinPanel : NORNEREN_UIBase
{
	private GameObject m_rush;
	private UISprite m_rushSprite;
	private GameObject m_jump;
	private UISprite m_jumpSprite;

	public override void Initialize() {
		m_rush = transform.Find ("Rush").gameObject;
		m_jump = transform.Find ("Jump").gameObject;
		m_rushSprite = transform.Find ("Rush/ball").GetComponent<UISprite> ();
		m_jumpSprite = transform.Find ("Jump/ball").GetComponent<UISprite> ();
	}

	public override void RegistEvent() {
		
	}

	public override void Show(bool isResident, ShowCB showCB, params object[] args) {
		base.Show (isResident, showCB, args);
		m_rush.SetActive (false);
		m_jump.SetActive (false);

		// Any other first argument leaves both groups hidden but still schedules the hide.
		if ((string)args [0] == "rush") {
			ShowRushUnLockSkin ((int)args [1]);
		} else if ((string)args [0] == "jump") {
			ShowJumpUnLockSkin ((int)args [1]);
		}

		// A hide still pending from an earlier showing would close this one early.
		StopAllCoroutines ();
		// Without a third argument the popup stays 3.5 seconds; a third argument must be a boxed
		// float or the cast throws.
		if (args.Length <= 2) {
			StartCoroutine(HideSelf (3.5f));
		} else {
			StartCoroutine (HideSelf ((float)args [2]));
		}
	}

	private void ShowRushUnLockSkin(int id){
		// The group appears only when getSelfGoods reports 0 for this id; the id is then set to 1
		// through setSelfGoods.
		if (welvabex.GameRank.getSelfGoods (NORNEREN_AppStart.norneren, id, 0) == 0) {
			m_rush.SetActive (true);
			m_rushSprite.spriteName = NORNEREN_MonoSingleton<GameControl>.GetInstance.GetRushSkinName (id);
			welvabex.GameRank.setSelfGoods (NORNEREN_AppStart.norneren, id, 1);
		}
	}
	private void ShowJumpUnLockSkin(int id){
		if (welvabex.GameRank.getSelfGoods (NORNEREN_AppStart.norneren, id, 0) == 0) {
			m_jump.SetActive (true);
			m_jumpSprite.spriteName = NORNEREN_MonoSingleton<GameControl>.GetInstance.GetJumpSkinName (id);
			welvabex.GameRank.setSelfGoods (NORNEREN_AppStart.norneren, id, 1);
		}
	}

	private IEnumerator HideSelf(float time){
		yield return new WaitForSeconds (time);
		NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.HideUI (UINameEnum.UnLockSkinPanel, null);
	}

	public override void UnInitialize() {

	}

	public override void UnRegistEvent() {

	}
}
