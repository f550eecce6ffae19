/*
 * Shows the manager character on a page, either as a full figure with a face and touch zones or as
 * a small SD figure with a button, and keeps one of two speech bubbles matched to that mode.
 * Outside callers drive it through SetManager, Set_Talk, Set_Speech, Set_EndTalk and Set_Action.
 * Face changes pass through a brief closed-eyes sprite, and a blink loop runs while the page is
 * enabled. OnFirstSequence must run first: it builds the cached waits, wires every touch handler,
 * fetches the user info, and then hides the page. SDMode and Last_TalkCondition are the state
 * shared between the talk calls and the coroutines.
 */
using PM_Data;
using System;
using System.Collections;
using System.Collections.Generic;
using UI_Script;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Page_Characters : UI_Page
{
    [Header("메니저 이미지")]
    [SerializeField]
    private Image IMG_Body;
    [SerializeField]
    private Image IMG_Breast;
    [SerializeField]
    private Image IMG_Face;

    /// <summary>
    /// Face sprites, chosen in Set_Face by talk condition.
    /// </summary>
    [SerializeField]
    private Sprite Sprite_Face_Angry;
    [SerializeField]
    private Sprite Sprite_Face_Basic;
    [SerializeField]
    private Sprite Sprite_Face_Happy;
    [SerializeField]
    private Sprite Sprite_Face_Sad;
    [SerializeField]
    private Sprite Sprite_Face_Shy;
    [SerializeField]
    private Sprite Sprite_Face_Face999;
    [SerializeField]
    private Sprite Sprite_Face_CloseEyes;

    [SerializeField]
    private Animator Anima_Body;
    [SerializeField]
    private Animator Anima_Breast;

    [Header("터치영역")]
    [SerializeField]
    private UI_EventListener[] Btn_TouchBody;
    [SerializeField]
    private UI_EventListener[] Btn_TouchLowerBody;
    [SerializeField]
    private UI_EventListener[] Btn_TouchBreast;
    [SerializeField]
    private UI_EventListener[] Btn_TouchHead;
    [SerializeField]
    private UI_EventListener[] Btn_TouchFace;
    [SerializeField]
    private Image[] Debug_ColorOff;

    /// <summary>
    /// Seconds the closed-eyes sprite stays up before each condition's face appears. They are read
    /// only once, in OnFirstSequence, so changing them after the first sequence has no effect.
    /// </summary>
    [Header("표정 변화 시간")]
    [SerializeField]
    private float DefaultTime = 0.1f;
    [SerializeField]
    private float BasicTime = 0.1f;
    [SerializeField]
    private float ShyTime = 0.1f;
    [SerializeField]
    private float HappyTime = 0.1f;
    [SerializeField]
    private float AngryTime = 0.1f;
    [SerializeField]
    private float SadTime = 0.1f;
    /// <summary>
    /// Bounds in seconds for the random wait between blink attempts in CO_BLINKED; with 40 and 60,
    /// each wait falls somewhere from 40 to 60 seconds.
    /// </summary>
    [SerializeField]
    private float Min_Blinked = 40;
    [SerializeField]
    private float Max_Blinked = 60;

    [Header("대화상자")]
    [SerializeField]
    private RectTransform Panel_TalkBox;
    [SerializeField]
    private Image IMG_TalkBox;
    [SerializeField]
    private Text Label_Talk;
    [SerializeField]
    private Animator Anima_TalkBox;

    [SerializeField]
    private RectTransform Panel_TalkBox_SD;
    [SerializeField]
    private Image IMG_TalkBox_SD;
    [SerializeField]
    private Text Label_Talk_SD;
    [SerializeField]
    private Animator Anima_TalkBox_SD;

    [Header("메니져 버튼")]
    [SerializeField]
    private Image IMG_SDManager;
    [SerializeField]
    private UI_EventListener Btn_SDManager;
    [SerializeField]
    private Animator Anima_SDManager;

    /// <summary>
    /// Assigned near the end of OnFirstSequence; SetManager reads it for any non-null manager, so
    /// that call must come after the first sequence.
    /// </summary>
    private User_Info UserInfoData;
    private bool CharacterReady = false;
    private bool SDCharacterReady = false;
    /// <summary>
    /// Gates Set_Talk. It turns true only when SetManager receives a non-null manager.
    /// </summary>
    private bool TalkBoxReady = false;
    /// <summary>
    /// True while the small SD figure is shown. Only Set_ActiveCharacter sets it, and Set_Talk uses
    /// it to choose which bubble to open.
    /// </summary>
    private bool SDMode = false;
    /// <summary>
    /// Built once from the time fields so each expression change and blink reuses the same wait
    /// object instead of allocating one.
    /// </summary>
    private WaitForSeconds WFS_Default;
    private WaitForSeconds WFS_Basic;
    private WaitForSeconds WFS_Shy;
    private WaitForSeconds WFS_Happy;
    private WaitForSeconds WFS_Angry;
    private WaitForSeconds WFS_Sad;
    /// <summary>
    /// Coroutine handles passed by ref to the page's StartCoroutine and StopCoroutine overloads, so
    /// the disable handler can stop the same coroutines that the enable handler and
    /// Set_ExpressionChange started.
    /// </summary>
    IEnumerator BLINKED;
    IEnumerator EXPRESSION_CHANGE;
    /// <summary>
    /// Last requested condition. Set_ExpressionChange ignores repeats of it, and CO_BLINKED blinks
    /// only while it is Basic.
    /// </summary>
    E_TalkCondition Last_TalkCondition;

    /// <summary>
    /// A null manager hides the whole page; otherwise the page shows the figure the saved option
    /// asks for (full once SelectManager has cleared it) and talk becomes allowed. Both bubbles are
    /// hidden first in either case.
    /// </summary>
    public void SetManager(Data_ManagerInfo ManagerInfo)
    {
        Panel_TalkBox.gameObject.SetActive(false);
        Panel_TalkBox_SD.gameObject.SetActive(false);

        if (ManagerInfo == null)
        {
            SetActive(false);
            return;
        }
        else
        {
            SetActive(true);
            Set_ActiveCharacter(!UserInfoData.LocalOptions.IsManagerSD);
            TalkBoxReady = true;
        }
    }

    /// <summary>
    /// Plays a named state on the body animator; action types without a case do nothing.
    /// </summary>
    public void Set_Action(E_ActionType ActionType)
    {
        switch (ActionType)
        {
            case E_ActionType.ZoomIn:
                Anima_Body.Play("Char_ZoomIn");
                break;
            case E_ActionType.ZoomOut:
                Anima_Body.Play("Char_ZoomOut");
                break;
            case E_ActionType.Shake:
                Anima_Body.Play("Char_Shake");
                break;
        }
    }

    /// <summary>
    /// Opens only the bubble that matches the current mode and hides the other, then changes the
    /// face. It does nothing until SetManager has set a manager.
    /// </summary>
    public void Set_Talk(E_TalkCondition TalkCondition)
    {
        if (TalkBoxReady == false)
            return;

        Panel_TalkBox.gameObject.SetActive(!SDMode);
        Panel_TalkBox_SD.gameObject.SetActive(SDMode);
        Set_ExpressionChange(TalkCondition);
    }

    /// <summary>
    /// With Switching, only labels whose own GameObject is active get the text, so a hidden bubble
    /// keeps its old text; without it, both labels get the same text. Both panels are resized on
    /// every call, shown or not. The 60 is added after the height fit so the fit cannot overwrite
    /// it.
    /// </summary>
    public void Set_Speech(string Speech, bool Switching = true)
    {
        if (Switching)
        {
            if (Label_Talk_SD.gameObject.activeSelf)
                Label_Talk_SD.text = Speech;
            if (Label_Talk.gameObject.activeSelf)
                Label_Talk.text = Speech;
        }
        else
        {
            Label_Talk_SD.text = Label_Talk.text = Speech;
        }

        SetAutoSize(Panel_TalkBox, Label_Talk, MonoWorker.E_ResizeMode.Height);
        SetAutoSize(Panel_TalkBox_SD, Label_Talk_SD, MonoWorker.E_ResizeMode.Height);
        SetAddSize(Panel_TalkBox, 0, 60);
        SetAddSize(Panel_TalkBox_SD, 0, 60);
    }

    /// <summary>
    /// Only triggers the off animation on bubbles whose animators are active and enabled; the
    /// panels themselves stay active. Returning the face to Basic lets CO_BLINKED blink again.
    /// </summary>
    public void Set_EndTalk()
    {
        if (Anima_TalkBox.isActiveAndEnabled)
            Anima_TalkBox.SetBool("Go_BoxOff", true);
        if (Anima_TalkBox_SD.isActiveAndEnabled)
            Anima_TalkBox_SD.SetBool("Go_BoxOff", true);
        Set_ExpressionChange(E_TalkCondition.Basic);
    }

    public void Set_OffTalkBox()
    {
        Panel_TalkBox.gameObject.SetActive(false);
        Panel_TalkBox_SD.gameObject.SetActive(false);
    }

    /// <summary>
    /// True shows the full figure and false shows the SD one. The bubble for the new mode reopens
    /// only while TalkManager reports a speech in progress, so switching mode mid-speech moves the
    /// bubble across. Touch zones follow the full figure; IMG_Breast is not toggled here.
    /// </summary>
    private void Set_ActiveCharacter(bool Value)
    {
        SDMode = !Value;
        IMG_Body.gameObject.SetActive(Value);
        IMG_Face.gameObject.SetActive(Value);
        if (Value && MonoSingleton<TalkManager>.instance.IsSpeeching)
            Panel_TalkBox.gameObject.SetActive(true);
        else
            Panel_TalkBox.gameObject.SetActive(false);
        if (!Value && MonoSingleton<TalkManager>.instance.IsSpeeching)
            Panel_TalkBox_SD.gameObject.SetActive(true);
        else
            Panel_TalkBox_SD.gameObject.SetActive(false);

        Set_TouchActive(Btn_TouchBody, Value);
        Set_TouchActive(Btn_TouchLowerBody, Value);
        Set_TouchActive(Btn_TouchBreast, Value);
        Set_TouchActive(Btn_TouchFace, Value);
        Set_TouchActive(Btn_TouchHead, Value);
    }

    /// <summary>
    /// Leaves the array alone when ICollectionCheck rejects it, and skips null entries.
    /// </summary>
    private void Set_TouchActive(UI_EventListener[] TouchArray, bool Value)
    {
        if (this.ICollectionCheck(TouchArray) == false)
            return;

        for (int i = 0; i < TouchArray.Length; i++)
        {
            if (TouchArray[i] == null)
                continue;
            TouchArray[i].gameObject.SetActive(Value);
        }
    }

    private void Set_Pivot(Image SetImage, E_Position Position)
    {
        Vector2 a_Vector = SetImage.rectTransform.anchorMin;
        Vector2 b_Vector = SetImage.rectTransform.anchorMax;
        a_Vector.x = b_Vector.x = (Position == E_Position.Left) ? 0 : 1;
        a_Vector.y = b_Vector.y = 0f;
        SetImage.rectTransform.anchorMin = a_Vector;
        SetImage.rectTransform.anchorMax = b_Vector;
    }

    private void Set_Pivot(RectTransform UITransform, E_Position Position)
    {
        Vector2 a_Vector = UITransform.pivot;
        Vector2 b_Vector = UITransform.anchorMin;
        Vector2 c_Vector = UITransform.anchorMax;
        a_Vector.x = b_Vector.x = c_Vector.x = (Position == E_Position.Left) ? 0 : 1;
        a_Vector.y = b_Vector.y = c_Vector.y = 0f;
        UITransform.pivot = a_Vector;
        UITransform.anchorMin = b_Vector;
        UITransform.anchorMax = c_Vector;
    }

    private void Set_Size(Image SetImage, int Width, int Height, bool IsNativeSize)
    {
        if (IsNativeSize)
        {
            SetImage.SetNativeSize();
            return;
        }

        SetSize(SetImage.rectTransform, Width, Height, MonoWorker.E_ResizeMode.Both);
    }

    private void Set_Size(RectTransform UITransform, int Width, int Height)
    {
        SetSize(UITransform, Width, Height, MonoWorker.E_ResizeMode.Both);
    }

    private void Set_Postion(Image SetImage, int PosX, int PosY, E_Position Position)
    {
        Vector2 a_Vector = SetImage.rectTransform.anchoredPosition;
        a_Vector.x = (Position == E_Position.Left) ? -PosX : PosX;
        a_Vector.y = PosY;
        SetImage.rectTransform.anchoredPosition = a_Vector;
    }

    private void Set_Postion(RectTransform UITransform, int PosX, int PosY, E_Position Position)
    {
        Vector2 a_Vector = UITransform.anchoredPosition;
        a_Vector.x = (Position == E_Position.Left) ? -PosX : PosX;
        a_Vector.y = PosY;
        UITransform.anchoredPosition = a_Vector;
    }

    /// <summary>
    /// Repeating the current condition does nothing, so a running change is not restarted.
    /// CloseEyes is set at once; any other condition goes through CO_EXPRESSION_CHANGE with that
    /// condition's delay.
    /// </summary>
    private void Set_ExpressionChange(E_TalkCondition TalkCondition)
    {
        if (Last_TalkCondition == TalkCondition)
            return;

        Last_TalkCondition = TalkCondition;
        if (TalkCondition != E_TalkCondition.CloseEyes)
            StartCoroutine(ref EXPRESSION_CHANGE, CO_EXPRESSION_CHANGE(Last_TalkCondition, Get_ExpressionChangeTime(Last_TalkCondition)), false);
        else
            Set_Face(Last_TalkCondition);
    }

    /// <summary>
    /// Face999, CloseEyes and any condition without a case use WFS_Default.
    /// </summary>
    private WaitForSeconds Get_ExpressionChangeTime(E_TalkCondition TalkCondition)
    {
        switch (TalkCondition)
        {
            case E_TalkCondition.Basic:
                return WFS_Basic;
            case E_TalkCondition.Shy:
                return WFS_Shy;
            case E_TalkCondition.Happy:
                return WFS_Happy;
            case E_TalkCondition.Angry:
                return WFS_Angry;
            case E_TalkCondition.Sad:
                return WFS_Sad;
            default:
                return WFS_Default;
        }
    }

    /// <summary>
    /// A condition without a case leaves the current sprite in place.
    /// </summary>
    private void Set_Face(E_TalkCondition TalkCondition)
    {
        switch (TalkCondition)
        {
            case E_TalkCondition.Basic:
                IMG_Face.sprite = Sprite_Face_Basic;
                break;
            case E_TalkCondition.Shy:
                IMG_Face.sprite = Sprite_Face_Shy;
                break;
            case E_TalkCondition.Happy:
                IMG_Face.sprite = Sprite_Face_Happy;
                break;
            case E_TalkCondition.Angry:
                IMG_Face.sprite = Sprite_Face_Angry;
                break;
            case E_TalkCondition.Sad:
                IMG_Face.sprite = Sprite_Face_Sad;
                break;
            case E_TalkCondition.Face999:
                IMG_Face.sprite = Sprite_Face_Face999;
                break;
            case E_TalkCondition.CloseEyes:
                IMG_Face.sprite = Sprite_Face_CloseEyes;
                break;
        }
    }

    /// <summary>
    /// Closes the eyes, waits, then shows the target face. With HappyTime at 0.1, a change to Happy
    /// shows closed eyes for 0.1 seconds and then the happy sprite.
    /// </summary>
    IEnumerator CO_EXPRESSION_CHANGE(E_TalkCondition Condition, WaitForSeconds WaitTime)
    {
        Set_Face(E_TalkCondition.CloseEyes);
        yield return WaitTime;
        Set_Face(Condition);
    }

    /// <summary>
    /// Runs until it is stopped on disable. After each random wait it blinks for BasicTime only if
    /// the last condition is still Basic, which it checks after the wait, so a change made during
    /// the wait is respected.
    /// </summary>
    IEnumerator CO_BLINKED()
    {
        while (true)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(Min_Blinked, Max_Blinked));
            if (Last_TalkCondition == E_TalkCondition.Basic)
            {
                Set_Face(E_TalkCondition.CloseEyes);
                yield return WFS_Basic;
                Set_Face(E_TalkCondition.Basic);
            }
        }
    }

    /// <summary>
    /// The waits are built before the enable handler can start any coroutine, and handlers are
    /// added with += so they join any others. SetManager(null) runs last, hiding the page and both
    /// bubbles until a real manager is set.
    /// </summary>
    protected override void OnFirstSequence()
    {
        Set_TalkBoxClear();
        WFS_Default = new WaitForSeconds(DefaultTime);
        WFS_Basic = new WaitForSeconds(BasicTime);
        WFS_Shy = new WaitForSeconds(ShyTime);
        WFS_Happy = new WaitForSeconds(HappyTime);
        WFS_Angry = new WaitForSeconds(AngryTime);
        WFS_Sad = new WaitForSeconds(SadTime);

        // With the debug display off, the touch-area images are made transparent.
        if (MonoSingleton<GameManager>.instance.IsDebugDisplay == false)
            Set_DebugAreaColor(Debug_ColorOff);

        // Each enable resets both bubbles to the placeholder and restarts blinking; each disable
        // stops blinking and any expression change in progress.
        OnEnableEvent += delegate
        {
            Set_TalkBoxClear();
            StartCoroutine(ref BLINKED, CO_BLINKED(), false);
        };
        OnDisableEvent += delegate
        {
            StopCoroutine(ref BLINKED);
            StopCoroutine(ref EXPRESSION_CHANGE);
        };

        Set_AddTouchEvent(Btn_TouchBody, delegate
        {
            MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_touch_manager", 0f);
            MonoSingleton<TalkManager>.instance.SetTalk(E_TalkType.Touch);
            BriroDex.DataManager.ManagerData.Set_BodyTouch();
        });
        Set_AddTouchEvent(Btn_TouchLowerBody, delegate
        {
            MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_touch_manager", 0f);
            MonoSingleton<TalkManager>.instance.SetTalk(E_TalkType.TouchBust);
            BriroDex.DataManager.ManagerData.Set_BreastTouch();
        });
        // Breast touches report the TouchBust talk type and the same counter as lower-body
        // touches. Only the breast animation is specific to it.
        Set_AddTouchEvent(Btn_TouchBreast, delegate
        {
            MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_touch_manager", 0f);
            MonoSingleton<TalkManager>.instance.SetTalk(E_TalkType.TouchBust);
            BriroDex.DataManager.ManagerData.Set_BreastTouch();
            Anima_Breast.Play("Breast_Touch");
        });
        Set_AddTouchEvent(Btn_TouchFace, delegate
        {
            MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_touch_manager", 0f);
            MonoSingleton<TalkManager>.instance.SetTalk(E_TalkType.TouchFace);
            BriroDex.DataManager.ManagerData.Set_FaceTouch();
        });
        Set_AddTouchEvent(Btn_TouchHead, delegate
        {
            MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_touch_manager", 0f);
            MonoSingleton<TalkManager>.instance.SetTalk(E_TalkType.TouchHead);
            BriroDex.DataManager.ManagerData.Set_HeadTouch();
        });
        // IsBody is true when the full figure is showing, so a click saves IsManagerSD as true and
        // switches to the SD figure, and a click on the SD figure does the reverse. The option is
        // saved before the switch, and SetManager reads it to restore the same mode later.
        Btn_SDManager.AddTriggerEvent(EventTriggerType.PointerClick, delegate
        {
            MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_touch_manager", 0f);
            Anima_SDManager.Play("SD_Touch");
            bool IsBody = IMG_Body.gameObject.activeSelf;
            UserInfoData.LocalOptions.IsManagerSD = IsBody;
            BriroDex.DataManager.UserData.Save_LocalOptions();
            Set_ActiveCharacter(!IsBody);
        });

        UserInfoData = BriroDex.DataManager.UserData.UserInfo;
        SetManager(null);
    }

    /// <summary>
    /// Every reference is checked for null because this runs from the first sequence and from every
    /// enable.
    /// </summary>
    private void Set_TalkBoxClear()
    {
        if (Label_Talk != null)
            Label_Talk.text = "...";
        if (Label_Talk_SD != null)
            Label_Talk_SD.text = "...";
        if (Panel_TalkBox != null)
            Panel_TalkBox.gameObject.SetActive(false);
        if (Panel_TalkBox_SD != null)
            Panel_TalkBox_SD.gameObject.SetActive(false);
    }

    /// <summary>
    /// Skips the array when ICollectionCheck rejects it, and skips null images.
    /// </summary>
    private void Set_DebugAreaColor(Image[] ImageArray)
    {
        if (this.ICollectionCheck(ImageArray) == false)
            return;

        for (int i = 0; i < ImageArray.Length; i++)
        {
            if (ImageArray[i] == null)
                continue;
            ImageArray[i].color = G_Common.Col_Transparent;
        }
    }

    /// <summary>
    /// Adds the same click callback to every non-null listener; an array that ICollectionCheck
    /// rejects gets none.
    /// </summary>
    private void Set_AddTouchEvent(UI_EventListener[] TouchArray, UnityEngine.Events.UnityAction<BaseEventData> CallBack)
    {
        if (this.ICollectionCheck(TouchArray) == false)
            return;

        for (int i = 0; i < TouchArray.Length; i++)
        {
            if (TouchArray[i] == null)
                continue;
            TouchArray[i].AddTriggerEvent(EventTriggerType.PointerClick, CallBack);
        }
    }
}
