using UnityEngine;
using welvabex;

/// <summary>
/// This panel has no behaviour; adding it to a scene does nothing.
/// </summary>
public class TestSignPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	

}
