/*
 * Handles the player's trigger contacts. A barrier either ends the game or, with auto change on,
 * switches lanes the way a click would. A diamond plays a sound, spawns a short effect, passes the
 * diamond object to NORNEREN_DiamondControl, records goods through GameRank and broadcasts a UI
 * event.
 */
using UnityEngine;

public class NORNEREN_PlayerDetection : MonoBehaviour {

    public bool m_AutoChangeDir;
    public GameObject m_eatDiamondEffect;
   
    private void Awake()
    {
        // This overwrites any inspector value, so the effect always comes from this Resources
        // path.
        m_eatDiamondEffect = Resources.Load("NORNEREN/Prefabs/Road/eatEffect") as GameObject;
    }

    void OnTriggerEnter (Collider other) {
        if (other.tag == "Barrier")
        {
            if(!m_AutoChangeDir)
            {
                NORNEREN_RushGameControl.inistace.GameOver();     
             }             
            else
            {
                // This goes through OnClickDir, so it is also skipped while the game is not ready.
                NORNEREN_RushGameControl.inistace.m_playerControl.OnClickDir();
            }            
        }
        if(other.tag=="diamond")
        {
            NORNEREN_Music.m_instance.PlayZS();
            GameObject eff = GameObject.Instantiate(m_eatDiamondEffect);
            eff.transform.position = other.transform.position;            
            // The collider sits two levels below the diamond object that gets deactivated.
            GameObject diamondObj = other.transform.parent.parent.gameObject;
            NORNEREN_DiamondControl.Instance.SetUnActivity(diamondObj);
            welvabex.GameRank.addSelfGoods(NORNEREN_AppStart.norneren, 1001, 1, 0);
            NORNEREN_EventCenter.Broadcast(EGameEvent.UIMAIN_GETMONRY);
            Destroy(eff, 1f);
        }
    }


    void OnTriggerStay(Collider other)
    {
    }

    void OnTriggerExit(Collider other)
    {
    }
}
