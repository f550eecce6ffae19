/*
 * Shows one tutorial step page, identified by TutorialNumber, and blocks closing for WaitSec
 * seconds after each enable. When the wait ends, the next mark is shown and closing is allowed, or
 * the step closes itself if IsAutoNext is set. Closing hides the page, opens NextPage if one is
 * set, marks the step as cleared in user data and saves it. The disable handler then removes the
 * page and clears GameManager's tutorial flag.
 */
using System.Collections;
using UI_Script;
using UnityEngine;
using BriroDex;

public class Page_Tutorial : UI_Page
{
    // --------------------------------------------------------------------------------
    #region UI Element
    [SerializeField] private int            TutorialNumber;
    [SerializeField] private E_PageName     NextPage;
    [SerializeField] private bool           IsAutoNext;
    [SerializeField] private RectTransform  Obj_NextMark;

    [SerializeField] private UI_EventListener          Btn_Close;
    [SerializeField] private UI_EventListener          Btn_Close_Back;
    #endregion

    // --------------------------------------------------------------------------------
    #region Component

    #endregion

    // --------------------------------------------------------------------------------
    #region Property
    #endregion

    // --------------------------------------------------------------------------------

    private IEnumerator  WAIT;
    /// <summary>
    /// Seconds before closing is allowed: 3 unless set in the inspector, with the timer restarting
    /// on each enable.
    /// </summary>
    [SerializeField] private float WaitSec = 3.0f;
    private bool         IsCanClose;

    // --------------------------------------------------------------------------------

    protected override void OnFirstSequence()
    {
        // Either close control is optional; both go to CloseFunc, which ignores clicks made during
        // the wait.
        if (Btn_Close)
            Btn_Close.AddTriggerEvent((UnityEngine.EventSystems.EventTriggerType.PointerClick), CloseFunc);

        if (Btn_Close_Back != null)
            Btn_Close_Back.AddTriggerEvent((UnityEngine.EventSystems.EventTriggerType.PointerClick), CloseFunc);

        OnEnableEvent   = (sender) =>
        {
            // Step ten closes at once if another tutorial is already showing, so it never stacks
            // on top of one; the flag its disable clears stays set for the one showing.
            if (TutorialNumber == 10 && MonoSingleton<GameManager>.instance.OnTutorial)
            {
                SetActive(false);
                MonoSingleton<GameManager>.instance.OnTutorial = true;
                return;
            }

            MonoSingleton<GameManager>.instance.OnTutorial  = true;
            // Reset on every enable so a reopened step waits the full WaitSec again.
            IsCanClose              = false;

            if (Obj_NextMark != null)
                Obj_NextMark.gameObject.SetActive(false);

            StartCoroutine(ref WAIT, CO_WAIT());
        };

        OnDisableEvent  = (sender) =>
        {
            // Stopping the wait means a step hidden before its timer ends reopens locked and
            // starts its wait over.
            StopCoroutine(ref WAIT);
            // Closing removes the page and clears the tutorial flag, even if the step was never
            // cleared; hidden with its parent (the screen saver, the quit) the step stays open.
            if (gameObject.activeSelf)
                return;
            MonoSingleton<PageManager>.instance.Remove_Page(IsPageName);
            MonoSingleton<GameManager>.instance.OnTutorial = false;
        };
    }

    // --------------------------------------------------------------------------------
    #region Get
    #endregion

    // --------------------------------------------------------------------------------
    #region Set
    private void CloseFunc(UnityEngine.EventSystems.BaseEventData Event)
    {
        // Clicks before CO_WAIT finishes are dropped.
        if (!IsCanClose)
            return;

        SetActive(false);

        // The next page is opened after this one closes, so the tutorial flag it sets is not
        // cleared by this page's disable.
        if (NextPage != E_PageName.None)
            MonoSingleton<PageManager>.instance.SetActive_Page(true, NextPage);

        // Steps 0 through 12 each set their own cleared flag and save; any other number returns
        // before Save_Tutorial, so nothing is saved for it.
        switch (TutorialNumber)
        {
            case 0: DataManager.UserData.UserInfo.UserTutorial.Tut00_Clear = true; break;
            case 1: DataManager.UserData.UserInfo.UserTutorial.Tut01_Clear = true; break;
            case 2: DataManager.UserData.UserInfo.UserTutorial.Tut02_Clear = true; break;
            case 3: DataManager.UserData.UserInfo.UserTutorial.Tut03_Clear = true; break;
            case 4: DataManager.UserData.UserInfo.UserTutorial.Tut04_Clear = true; break;
            case 5: DataManager.UserData.UserInfo.UserTutorial.Tut05_Clear = true; break;
            case 6: DataManager.UserData.UserInfo.UserTutorial.Tut06_Clear = true; break;
            case 7: DataManager.UserData.UserInfo.UserTutorial.Tut07_Clear = true; break;
            case 8: DataManager.UserData.UserInfo.UserTutorial.Tut08_Clear = true; break;
            case 9: DataManager.UserData.UserInfo.UserTutorial.Tut09_Clear = true; break;
            case 10: DataManager.UserData.UserInfo.UserTutorial.Tut10_Clear = true; break;
            case 11: DataManager.UserData.UserInfo.UserTutorial.Tut11_Clear = true; break;
            case 12: DataManager.UserData.UserInfo.UserTutorial.Tut12_Clear = true; break;
            default: return;
        }

        DataManager.UserData.Save_Tutorial();
    }
    #endregion

    private IEnumerator CO_WAIT()
    {
        yield return new WaitForSeconds(WaitSec);

        if (Obj_NextMark != null)
            Obj_NextMark.gameObject.SetActive(true);

        // Set only after the mark is shown, so the mark is visible whenever clicks are accepted.
        IsCanClose = true;

        // Auto next calls CloseFunc directly with a null event, which CloseFunc never reads, so
        // the step advances as if clicked as soon as the wait ends.
        if (IsAutoNext)
            CloseFunc(null);
    }
}
