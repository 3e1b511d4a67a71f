/*
 * Holds an upgrade button field and a coroutine that waits for the player object and keeps the
 * PlayerHoleCtrl from its first child.
 */
using BlackHole.Player;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DebugUI : MonoBehaviour
{
    public Button upgradeButton;

    private PlayerHoleCtrl playerHoleCtrl;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // 使用协程来查找Player上的PlayerHoleCtrl脚本
    private IEnumerator FindPlayerHoleScript()
    {
        GameObject player = null;

        // 循环直到找到Player
        while (player == null)
        {
            player = GameObject.Find("Player");
            // Polls ten times a second; the wait also runs once more after the player is found.
            yield return new WaitForSeconds(0.1f);
        }

        // 使用GetComponent找到脚本
        playerHoleCtrl = player.transform.GetChild(0).GetComponent<PlayerHoleCtrl>();
    }

}
