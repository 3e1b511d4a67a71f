/*
 * Loads the AppStart scene only when LyGames.checkSignature returns true.
 */
using UnityEngine;
using welvabex;
using UnityEngine.SceneManagement;
public class ToAppStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (LyGames.checkSignature ()) {
			SceneManager.LoadScene ("AppStart");
		}
			
	}


}
