/*
 * Shows a feedback dialog whose submit button shows a confirmation toast and whose close button
 * closes the window through UIManager by type.
 */
using DalneNor.Base;
using welvabex;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FeedBackPanel : UIWindowBase
{

    private Button submitBtn;
    private Button closeBtn;

    private void Start()
    {
        // The buttons are wired in Unity's Start rather than in OnInit, and the empty OnOpen and
        // OnClose leave them attached.
        submitBtn = transform.Find("bg/submitBtn").GetComponent<Button>();
        closeBtn = transform.Find("bg/closeBtn").GetComponent<Button>();
        submitBtn.onClick.AddListener(__Submit);
        closeBtn.onClick.AddListener(__OnExit);

    }

    private void __Submit()
    {
        LyGames.showToast("提交成功");
    }

    private void __OnExit()
    {
        UIManager.Instance.CloseUIWindow<FeedBackPanel>();
    }

    public override void OnOpen()
    {

    }

    public override void OnClose()
    {

    }
}
