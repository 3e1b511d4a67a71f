/*
 * Shows short-lived in-game pop-ups: level titles, floating "+score" labels, a kill-record box,
 * kill-streak titles and skin-unlock icons, each hidden again when a DOTween tween completes.
 * OnInit registers one command per name constant on the AppFacade. The nested command classes
 * fetch the ShowTextMediator by its type name and pass the notification body to it, and the
 * mediator calls the matching Show method here. The mediator is registered only in OnOpen, so a
 * command sent before the window opens finds no mediator. OnClose removes all five commands and
 * the mediator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using welvabex;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using DalneNor.Base;

public class ShowText : UIWindowBase
{
    /// <summary>
    /// Notification names used both to register the commands in OnInit and to remove them in
    /// OnClose; a sender must use exactly the same string.
    /// </summary>
    public const string SHOWHOLELEVELTITLE = "SHOWHOLELEVELTITLE";
    public const string SHOWADDSCORE = "SHOWADDSCORE";
    public const string SHOWKILLRECORD = "SHOWKILLRECORD";
    public const string SHOWKILLSTREAKTITLE = "SHOWKILLSTREAKTITLE";
    public const string SHOWSKINUNLOCK = "SHOWSKINUNLOCK";


    /// <summary>
    /// Created in OnInit with this window as its view, but registered with the facade only in
    /// OnOpen.
    /// </summary>
    private ShowTextMediator m_ShowTextMediator;
    /// <summary>
    /// Template for the floating score labels; ShowAddScore clones it under this window.
    /// </summary>
    public GameObject Text;

    public GameObject bear_icon;
    public GameObject bigeye_icon;
    public GameObject cat_icon;
    public GameObject felix_icon;
    public GameObject frog_icon;


    public GameObject skillCase;

    public GameObject One;
    public GameObject Two;
    public GameObject Three;
    public GameObject Four;
    public GameObject Five;
    public GameObject Six;

    public GameObject super;
    public GameObject deep;
    public GameObject noend;
    public GameObject king;
    /// <summary>
    /// Pool of cloned score labels. A label is free for reuse while it is inactive, which it
    /// becomes when its rise tween completes.
    /// </summary>
    List<GameObject> scoreLabels = new List<GameObject>();

    public override void OnInit()
    {
        // Named by its type name, the same key the commands and OnClose use to find or remove it.
        m_ShowTextMediator = new ShowTextMediator(typeof(ShowTextMediator).Name, this);
        // Each factory returns a fresh command instance per notification, so the commands keep no
        // state between calls.
        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(SHOWHOLELEVELTITLE, () =>
        {
            return new ShowHoleLevelTitleCommand();
        });

        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(SHOWADDSCORE, () =>
        {
            return new ShowAddScoreCommand();
        });

        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(SHOWKILLRECORD, () =>
        {
            return new ShowKillRecordCommand();
        });

        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(SHOWKILLSTREAKTITLE, () =>
        {
            return new ShowKillStreakTitleCommand();
        });

        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(SHOWSKINUNLOCK, () =>
        {
            return new ShowSkinUnLockCommand();
        });
    }
    UnityAction m_CurExcuteEvent;
    Queue<UnityAction> ShowTopQueue = new Queue<UnityAction>();
    private void Update()
    {
        if (m_CurExcuteEvent == null)
        {
            if (ShowTopQueue.Count > 0)
            {
                m_CurExcuteEvent = ShowTopQueue.Dequeue();
                m_CurExcuteEvent();
            }
        }
    }
    public override void OnOpen()
    {
        GarvedexGameKernel.Get<AppFacade>().RegisterMediator(m_ShowTextMediator);
    }

    /// <summary>
    /// Only values 5 to 8 map to a title, and any other value shows nothing. The scale tween is
    /// used only as a 0.5 s timer before hiding; a title shown again restarts it. If the title is
    /// already at scale 1, it stays fixed and just vanishes.
    /// </summary>
    public void ShowHoleLevelTitle(int value)
    {
        GameObject title = null;
        switch (value)
        {
            case 5:
                title = super;
                break;
            case 6:
                title = deep;
                break;
            case 7:
                title = noend;
                break;
            case 8:
                title = king;
                break;
            default:
                break;
        }

        if (title != null)
        {
            // Activated before the tween starts so the title stays visible for the whole 0.5 s.
            title.SetActive(true);
            title.transform.DOKill();
            title.transform.DOScale(1, 0.5f).OnComplete(() =>
                 {
                     title.SetActive(false);
                 });
        }
    }

    /// <summary>
    /// Reuses the first inactive label in the pool, or clones the Text template when every label is
    /// still rising, so the pool grows only when several scores overlap. For value 15 the label
    /// reads "+15", starts at local y 200, rises to y 600 in 0.5 s, then turns inactive and becomes
    /// free again.
    /// </summary>
    public void ShowAddScore(int value)
    {
        GameObject label = null;
        if (scoreLabels.Count > 0)
        {
            for (int i = 0; i < scoreLabels.Count; i++)
            {
                if (!scoreLabels[i].activeSelf)
                {
                    label = scoreLabels[i];
                    break;
                }
            }
        }

        if (label != null)
        {
            label.SetActive(true);
        }
        else
        {
            label = UITools.CreateGameObject(Text, this.gameObject);
            label.SetActive(true);
            scoreLabels.Add(label);
        }
        // The template must carry a UI Text component, or txt is null and the next line throws.
        Text txt = label.GetComponent<Text>();
        txt.text = "+" + value + string.Empty;

        label.transform.localPosition = new Vector3(0, 200, 0);
        // Position and scale are reset because a reused label still has the transform its last
        // tween left, at y 600.
        label.transform.localScale = Vector3.one;
        label.transform.DOLocalMoveY(600, 0.5f).OnComplete(() =>
        {
            label.SetActive(false);
        });

    }

    /// <summary>
    /// Expects the kill-record box to have a child named "Text" holding a UI Text; the string is
    /// shown exactly as given.
    /// </summary>
    public void ShowKillRecord(string value)
    {
        skillCase.transform.Find("Text").GetComponent<Text>().text = value;
        skillCase.gameObject.SetActive(true);
        // A 2 s display timer. Calling again while it is showing replaces the text and restarts
        // the timer.
        skillCase.transform.DOKill();
        skillCase.transform.DOScale(1.0f, 2f).OnComplete(() =>
         {
             skillCase.gameObject.SetActive(false);
         });
    }

    /// <summary>
    /// Values 1 to 6 pick a title, and any other value shows nothing. EntryptInt's explicit cast
    /// turns the value into an int. The 0.5 s scale tween only times the display before the title
    /// is hidden.
    /// </summary>
    public void ShowKillStreakTitle(EntryptInt value)
    {
        GameObject title = null;
        switch ((int)value)
        {
            case 1:
                title = One;
                break;
            case 2:
                title = Two;
                break;
            case 3:
                title = Three;
                break;
            case 4:
                title = Four;
                break;
            case 5:
                title = Five;
                break;
            case 6:
                title = Six;
                break;
            default:
                break;
        }

        if (title != null)
        {
            title.SetActive(true);
            title.transform.DOScale(1, 0.5f).OnComplete(() =>
            {
                title.SetActive(false);
            });
        }
    }

    /// <summary>
    /// Matches the icon name exactly, with "big-eye_icon" going to bigeye_icon; any other name
    /// shows nothing. The icon stays up for the 2 s scale tween and is then hidden.
    /// </summary>
    public void ShowSkinUnLock(string value)
    {
        GameObject icon = null;
        switch (value)
        {
            case "felix_icon":
                icon = felix_icon;
                break;
            case "frog_icon":
                icon = frog_icon;
                break;
            case "cat_icon":
                icon = cat_icon;
                break;
            case "bear_icon":
                icon = bear_icon;
                break;
            case "big-eye_icon":
                icon = bigeye_icon;
                break;
            default:
                break;
        }

        if (icon != null)
        {
            icon.SetActive(true);
            icon.transform.DOScale(1, 2f).OnComplete(() =>
            {
                icon.SetActive(false);
            });
        }
    }

    /// <summary>
    /// Removes every command and the mediator, so notifications sent after closing no longer reach
    /// this window.
    /// </summary>
    public override void OnClose()
    {
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(SHOWHOLELEVELTITLE);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(SHOWADDSCORE);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(SHOWKILLRECORD);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(SHOWKILLSTREAKTITLE);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(SHOWSKINUNLOCK);
        GarvedexGameKernel.Get<AppFacade>().RemoveMediator(typeof(ShowTextMediator).Name);
    }
    /// <summary>
    /// The five nested commands share one shape: look up the mediator by its type name, cast the
    /// body and pass it on. The body must be of the cast type, here an int, or the unboxing cast
    /// throws. The mediator must also be registered, because the as-cast gives null when it is not
    /// found.
    /// </summary>
    public class ShowHoleLevelTitleCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            ShowTextMediator mediator = GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(typeof(ShowTextMediator).Name) as ShowTextMediator;
            mediator.ShowHoleLevelTitle((int)Notification.Body);
        }
    }

    public class ShowAddScoreCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            ShowTextMediator mediator = GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(typeof(ShowTextMediator).Name) as ShowTextMediator;
            mediator.ShowAddScore((int)Notification.Body);
        }
    }

    public class ShowKillRecordCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            ShowTextMediator mediator = GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(typeof(ShowTextMediator).Name) as ShowTextMediator;
            mediator.ShowKillRecord((string)Notification.Body);
        }
    }

    public class ShowKillStreakTitleCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            ShowTextMediator mediator = GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(typeof(ShowTextMediator).Name) as ShowTextMediator;
            // The body must hold an EntryptInt; any other type makes this cast throw.
            mediator.ShowKillStreakTitle((EntryptInt)Notification.Body);
        }
    }

    public class ShowSkinUnLockCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            ShowTextMediator mediator = GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(typeof(ShowTextMediator).Name) as ShowTextMediator;
            mediator.ShowSkinUnLock((string)Notification.Body);
        }
    }
}
