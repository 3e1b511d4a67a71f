/*
 * Snaps a level-select scroll view to one of ten pages of 15 levels. Page positions on the
 * scrollbar are spaced about 1/9 apart, from 0 for page 1 to 1 for page 10. RefreshPanel,
 * OnPointerUp and the arrow buttons each set a target value and raise mNeedMove. Update then eases
 * the scrollbar toward the target with SmoothDamp until it is within 0.01. The page label shows
 * currentPage over KSPS_Data.GetLvPages.
 */
using UnityEngine;
using UnityEngine.UI;

public class KXPS_SliderControl : MonoBehaviour
{
	//UnityEngine.UI.Scrollbar
	public Scrollbar m_Scrollbar;

	//UnityEngine.UI.ScrollRect
	public ScrollRect m_ScrollRect;
	public Text txtPages;

	/// <summary>
	/// This flag is static, so clearing it from any instance stops the current glide. OnPointerDown
	/// clears it so the animation does not fight a drag.
	/// </summary>
	public static bool mNeedMove = false;
	private float mTargetValue = 0.0f;
	private const float MOVE_SPEED = 1.0f;
	private const float SMOOTH_TIME = 0.2f;
	/// <summary>
	/// Velocity carried between SmoothDamp calls by ref. OnPointerUp resets it to 0 so a snap after
	/// release starts from rest.
	/// </summary>
	private float mMoveSpeed;
	KSPS_Data data;

	int currentPage;
	public GameObject lvPanel;

	GameObject[] items;
	CanvasGroup canvasGroup;
	Rigidbody rig;
	bool isSleep = true;

	bool isActive = true;
	public void OnPointerDown()//压中鼠标进入事件
	{
		mNeedMove = false;
	}
	public void OnV2Change()//快速滑动
	{
	}
	// Start is called before the first frame update
	void Start()
	{
		items = GameObject.FindGameObjectsWithTag("LvItem");
		rig = transform.GetChild(0).GetChild(0).GetComponent<Rigidbody>();
		canvasGroup = lvPanel.GetComponent<CanvasGroup>();
		data = KXPS_DataManager.GetInstance().GameData;
		RefreshPanel();
	}
	private void OnEnable()
	{
	}
	public void RefreshPanel()
	{
		// Finds the page holding the furthest level passed: maxPassLv 15 gives page 1, and 16
		// gives page 2.
		if (data.maxPassLv % 15 == 0)
		{
			currentPage = data.maxPassLv / 15;
		}
		else
		{
			currentPage = data.maxPassLv / 15 + 1;
		}
		MoveToPage(currentPage);
		txtPages.text = currentPage + "/" + data.GetLvPages();
	}
	void ActivePage(int currentPage)
	{
		OnPointerUp();
		txtPages.text = currentPage + "/" + data.GetLvPages();
	}
	public void OnPointerUp()//离开鼠标事件
	{
		isSleep = true;
		// Rounds the release position to the nearest page. Each threshold lies midway between two
		// page positions, so 0.3 falls in (0.275, 0.385] and snaps to 0.333, which is page 4.
		if (m_Scrollbar.value <= 0.055f)
		{
			mTargetValue = 0;
			currentPage = 1;
		}
		else if (m_Scrollbar.value <= 0.165f)
		{
			mTargetValue = 0.111f;
			currentPage = 2;
		}
		else if (m_Scrollbar.value <= 0.275f)
		{
			mTargetValue = 0.222f;
			currentPage = 3;
		}
		else if (m_Scrollbar.value <= 0.385f)
		{
			mTargetValue = 0.333f;
			currentPage = 4;
		}
		else if (m_Scrollbar.value <= 0.495f)
		{
			mTargetValue = 0.444F;
			currentPage = 5;
		}
		else if (m_Scrollbar.value <= 0.605f)
		{
			mTargetValue = 0.555f;
			currentPage = 6;
		}
		else if (m_Scrollbar.value <= 0.715f)
		{
			mTargetValue = 0.666f;
			currentPage = 7;
		}
		else if (m_Scrollbar.value <= 0.825f)
		{
			mTargetValue = 0.777f;
			currentPage = 8;
		}
		else if (m_Scrollbar.value <= 0.935f)
		{
			mTargetValue = 0.888f;
			currentPage = 9;
		}
		else
		{
			mTargetValue = 1f;
			currentPage = 10;
		}
		mNeedMove = true;
		print("抬起");
		mMoveSpeed = 0f;
		txtPages.text = currentPage + "/" + data.GetLvPages();
	}
	/// <summary>
	/// A page outside 1..10 only logs an error. mNeedMove is still set, so the scroll glides to
	/// whatever target was set before.
	/// </summary>
	void MoveToPage(int page)
	{
		switch (page)
		{
			case 1:
				mTargetValue = 0;
				break;
			case 2:
				mTargetValue = 0.1111f;
				break;
			case 3:
				mTargetValue = 0.2222f;
				break;
			case 4:
				mTargetValue = 0.3333f;
				break;
			case 5:
				mTargetValue = 0.4444f;
				break;
			case 6:
				mTargetValue = 0.5555F;
				break;
			case 7:
				mTargetValue = 0.6666F;
				break;
			case 8:
				mTargetValue = 0.7777f;
				break;
			case 9:
				mTargetValue = 0.8888f;
				break;
			case 10:
				mTargetValue = 1f;
				break;
			default:
				Debug.LogError("!!!!!");
				break;
		}
		mNeedMove = true;
	}
	public void OnLeftButtonClick(bool isLeft)
	{
		isSleep = true;
		// Clamps the page to 1..10. Pressing left on page 1 keeps page 1 and still restarts the
		// glide toward 0.
		if (isLeft)
		{
			currentPage--;
			if (currentPage<1)
			{
				currentPage = 1;
			}
		}
		else
		{
			currentPage++;
			if (currentPage > 10)
			{
				currentPage = 10;
			}
		}
		txtPages.text = currentPage + "/" + data.GetLvPages();
		switch (currentPage)
		{
			case 1:
				mTargetValue = 0;
				break;
			case 2:
				mTargetValue = 0.11f;
				break;
			case 3:
				mTargetValue = 0.22f;
				break;
			case 4:
				mTargetValue = 0.33f;
				break;
			case 5:
				mTargetValue = 0.44F;
				break;
			case 6:
				mTargetValue = 0.55f;
				break;
			case 7:
				mTargetValue = 0.66F;
				break;
			case 8:
				mTargetValue = 0.77f;
				break;
			case 9:
				mTargetValue = 0.88f;
				break;
			case 10:
				mTargetValue = 1f;
				break;
			default:
				Debug.LogError("!!!!!");
				break;
		}
		mNeedMove = true;
	}
	// Update is called once per frame
	void Update()
	{
		if (mNeedMove)
		{
			// Once within 0.01, the scrollbar jumps to the exact target and stops, because
			// SmoothDamp only closes in on the target gradually.
			if (Mathf.Abs(m_Scrollbar.value - mTargetValue) < 0.01f)
			{
				m_Scrollbar.value = mTargetValue;
				mNeedMove = false;
				return;
			}
			m_Scrollbar.value = Mathf.SmoothDamp(m_Scrollbar.value, mTargetValue, ref mMoveSpeed, SMOOTH_TIME);
		}
	}
}
