using welvabex;
using UnityEngine;
using UnityEngine.UI;

public class KXPS_MainManager : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{
		// Starts the looping background music when the scene loads.
		MonoSingleton<KXPS_MusicMgr>.Instance.PlayBg(KXPS_MusicType.BgMusic.bgMusic, true);
	}

	// Update is called once per frame
	void Update()
	{
	}
}
