using UnityEngine;
using DG.Tweening;

public class NORNEREN_loading : MonoBehaviour
{
	public UITexture m_test;

	// Use this for initialization
	void Start ()
	{
		// The splash removes itself once its alpha tween finishes, so it needs a TweenAlpha on
		// m_test.
		TweenAlpha fade = m_test.GetComponent<TweenAlpha> ();
		fade.AddOnFinished (delegate() {
			Destroy(gameObject);
		});
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
