using UnityEngine;

/// <summary>
/// Holds margins for a screen safe area; no behaviour is defined here.
/// </summary>
public class OutFitSafeArea : MonoBehaviour {
	/// <summary>
	/// 自己RectTransform
	/// </summary>
	private RectTransform _selfRect;
	// Use this for initialization
	void Start () {
	}

	struct SafeArea
	{
		public int left;   //左边距
		public int top;   //上边距
		public int right;  //右边距
		public int bottom;  //下边距
	}
}
