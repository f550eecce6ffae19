/*
 * Drives the selected manager character. It stores the choice in local options, loads the
 * character page asynchronously and runs three coroutines on it. CO_IDLE_TALK fires an Idle line
 * once enough time has passed since the last talk. CO_SPEECH_TALK types a line out character by
 * character with a looping sound. CO_RECORD_HAVE_TIME adds on-screen time to the manager info and
 * rechecks the desirability level every ten seconds. Lines are chosen by talk type and by
 * TalkLevel, which Set_DesirabilityLv derives from DesirabilityLv.
 */
using System.Collections;
using UnityEngine;
using PM_Data;
using UnityEngine.Events;
using System;

public class TalkManager : MonoSingleton<TalkManager>
{
    public PM_Data.Data_ManagerInfo ManagerInfo { get; private set; }
    private PM_Data.User_Info UserInfoData
    {
        get
        {
            return BriroDex.DataManager.UserData.UserInfo;
        }
    }

    public bool IsSpeeching { get; private set; }

    private PM_Data.F_TalkLevel TalkLevel;

    private Page_Characters PageCharacters;

    private IEnumerator CO_SPEECH;
    private IEnumerator CO_IDLE;

    private IEnumerator RECORD_HAVE_TIME;

    /// <summary>
    /// These cached waits are reused by every yield instead of being allocated each time. They give
    /// 10 s between idle checks and time records, 0.025 s per typed character, and 5 s for a
    /// finished line to stay up.
    /// </summary>
    WaitForSeconds _wfs = new WaitForSeconds(10f);
    WaitForSeconds _TalkSpeed = new WaitForSeconds(0.025f);
    WaitForSeconds _TalkWait = new WaitForSeconds(5f);

    /// <summary>
    /// LastTalkTime is the Time.time of the last SetTalk call. NextIdleInterval is the random 10 to
    /// 15 s gap after it before an idle line is due.
    /// </summary>
    private float LastTalkTime = 0f;
    private float NextIdleInterval = 0f;

    private float MinInterval = 10f;
    private float MaxInterval = 15f;

    /// <summary>
    /// Clears the speaking flag so it does not stay true while the object is disabled.
    /// </summary>
    void OnDisable()
    {
        this.IsSpeeching = false;
    }

    /// <summary>
    /// Saves the choice first (key 0 when ManagerInfo is null) and clears the current character,
    /// then loads the costume asynchronously. ManagerInfo is only set inside the load callback.
    /// SelectComplete reports false at once for null, or true after the load.
    /// </summary>
    public void SelectManager(PM_Data.Data_ManagerInfo ManagerInfo, bool IsLogin, UnityAction<bool> SelectComplete = null)
    {
        UserInfoData.LocalOptions.SelectManagerKey = (null == ManagerInfo ? 0 : (int)ManagerInfo.IDX);
        UserInfoData.LocalOptions.IsManagerSD = false;
        BriroDex.DataManager.UserData.Save_LocalOptions();

        this.Remove_Character();
        if (null == ManagerInfo)
        {
            this.ManagerInfo = null;
            if (null != SelectComplete) { SelectComplete(false); }
            return;
        }

        // The asset name is the costume tag, an underscore and the selected costume key padded to
        // two digits, so key 3 gives tag_03. The callback removes the character again because
        // another load may have finished in between.
        MonoSingleton<GameManager>.instance.CharacterPackage.Instantiate_Async(ManagerInfo.Tag_ResCostume + "_" + ManagerInfo.Key_SelectCostume.ToString().PadLeft(2, '0'), (Page_Characters _PageCharacter) =>{ 
            this.Remove_Character();

            this.ManagerInfo = ManagerInfo;

            PageCharacters = _PageCharacter;
            if (null != PageCharacters)
            {
                MonoSingleton<UI_Script.PageManager>.instance.Add_Page(PageCharacters.IsPageName, PageCharacters);
                PageCharacters.SetManager(this.ManagerInfo);

                StartCoroutine(ref RECORD_HAVE_TIME, CO_RECORD_HAVE_TIME(this.ManagerInfo));

                // Keeps the UI transform's x and z but places the character at y -10.
                Vector3 _Postion = PageCharacters.UITransform.localPosition;
                _Postion.y = -10;
                PageCharacters.transform.localPosition = _Postion;
            }

            // Passing true makes the talk table reload for the new character even when its level
            // equals the previous one.
            this.Set_DesirabilityLv(true);
            this.NextIdleInterval = UnityEngine.Random.Range(MinInterval, MaxInterval);
            StartCoroutine(ref CO_IDLE, CO_IDLE_TALK());

            if (false == BriroDex.DataManager.UserData.UserInfo.UserTutorial.Tut05_Clear)
            {
                Page_GameInterface _GameInterface = MonoSingleton<UI_Script.PageManager>.instance.Get_Page<Page_GameInterface>(UI_Script.E_PageName.Interface);
                _GameInterface.ButtonClean();
                MonoSingleton<GameManager>.instance.PageClean();

                MonoSingleton<UI_Script.PageManager>.instance.SetActive_Page(true, UI_Script.E_PageName.Tutorial_005);
            }
            // The first selection uses a greeting and clears IsFirst. After that, the line type
            // depends on IsLogin.
            if (true == this.ManagerInfo.IsFirst)
            {
                this.SetTalk(PM_Data.E_TalkType.Greeting);
                this.ManagerInfo.IsFirst = false;
            }
            else
            {
                if (IsLogin)
                {
                    this.SetTalk(PM_Data.E_TalkType.Login);
                }
                else
                {
                    this.SetTalk(PM_Data.E_TalkType.Birthday);
                }
            }

            if (null != SelectComplete) { SelectComplete(true); }

        }, null);
    }
    /// <summary>
    /// Does nothing when no character is loaded, so the coroutines are only stopped when a page
    /// exists. The talk loop sound is turned off here because a CO_SPEECH_TALK that gets cut off
    /// never reaches its own stop call.
    /// </summary>
    private void Remove_Character()
    {
        if (null == this.PageCharacters) { return; }


        StopCoroutine(ref RECORD_HAVE_TIME);

        StopCoroutine(ref CO_IDLE);
        StopCoroutine(ref CO_SPEECH);
        this.IsSpeeching = false;
        MonoSingleton<SoundManager>.instance.Set_AudioPlayLoopOff("SE", "se_talk_manager");

        MonoSingleton<UI_Script.PageManager>.instance.Remove_Page(this.PageCharacters.IsPageName);
        MonoSingleton<GameManager>.instance.CharacterPackage.UnloadItem(this.PageCharacters);

        this.PageCharacters = null;
    }




    /// <summary>
    /// Recomputes the level from DesirabilityLv and acts only when the level changed or
    /// IsNewCharacter is set. The costume flag is 1 shifted by the key minus one, because
    /// subtraction binds before the shift: key 3 gives 1 &lt;&lt; 2 = 4.
    /// </summary>
    public void Set_DesirabilityLv(bool IsNewCharacter = false)
    {
        if (null == ManagerInfo) { return; }

        PM_Data.F_TalkLevel _checklevel = this.Get_TalkLevel(this.ManagerInfo.DesirabilityLv);
        if (_checklevel != this.TalkLevel || IsNewCharacter)
        {
            this.TalkLevel = _checklevel;

            if (this.TalkLevel == PM_Data.F_TalkLevel.Trippy)
            {
                this.ManagerInfo.CheckHeart();
            }


            BriroDex.DataManager.TalkData.Set_TalkInfo((int)ManagerInfo.IDX, (F_CostumeType)(short)(1 << this.ManagerInfo.Key_SelectCostume - 1));
        }
    }
    public void LoadManagerInfo()
    {
        PM_Data.Data_Manager _manager = BriroDex.DataManager.ManagerData.Get_Manager(this.UserInfoData.LocalOptions.SelectManagerKey);
        if (null != _manager)
        {
            if (false == _manager.Unlock)
            {
                this.UserInfoData.LocalOptions.SelectManagerKey = 0;
                return;
            }
            SelectManager(_manager, true);
        }
        else
        {
            PM_Data.Data_GlobalManager _globalManager = BriroDex.DataManager.ManagerData.Get_GlobalManager(this.UserInfoData.LocalOptions.SelectManagerKey);
            if (null == _globalManager) { return; }
            if (false == _globalManager.Unlock)
            {
                this.UserInfoData.LocalOptions.SelectManagerKey = 0;
                return;
            }
            SelectManager(_globalManager, true);
        }
    }

    /// <summary>
    /// Picks a random line for the type at the current level and, when a character is shown,
    /// restarts the speech coroutine with it. LastTalkTime is updated even when no line or
    /// character exists, which also postpones the next idle line.
    /// </summary>
    public void SetTalk(PM_Data.E_TalkType TalkType)
    {
        PM_Data.Data_Talk _talk = BriroDex.DataManager.TalkData.Get_TalkRandom(TalkType, this.TalkLevel);
        if (null != _talk)
        {
            if (null != this.PageCharacters)
            {
                StopCoroutine(ref CO_SPEECH);
                this.PageCharacters.Set_Action(_talk.ActionType);
                this.PageCharacters.Set_Talk(_talk.TalkCondition);
                StartCoroutine(ref CO_SPEECH, CO_SPEECH_TALK((int)_talk.Key_TextTalkDesc));
            }
        }

        this.LastTalkTime = Time.time;
    }

    /// <summary>
    /// ORs in the flag of every range that contains DesirabilityLv. Overlapping ranges therefore
    /// yield several flags, and a value in no range yields 0.
    /// </summary>
    private PM_Data.F_TalkLevel Get_TalkLevel(int DesirabilityLv)
    {
        PM_Data.F_TalkLevel _level = (PM_Data.F_TalkLevel)0;

        if (TalkValue.NormalMin <= DesirabilityLv && DesirabilityLv <= TalkValue.NormalMax) { _level |= PM_Data.F_TalkLevel.Normal; }
        if (TalkValue.LittleGoodMin <= DesirabilityLv && DesirabilityLv <= TalkValue.LittleGoodMax) { _level |= PM_Data.F_TalkLevel.LittleGood; }
        if (TalkValue.FineMin <= DesirabilityLv && DesirabilityLv <= TalkValue.FineMax) { _level |= PM_Data.F_TalkLevel.Fine; }
        if (TalkValue.TrippyMin <= DesirabilityLv && DesirabilityLv <= TalkValue.TrippyMax) { _level |= PM_Data.F_TalkLevel.Trippy; }

        return _level;
    }

    /// <summary>
    /// Checks every 10 s, so an idle line comes at the first check after LastTalkTime plus the
    /// interval. With the last talk at 100 s and an interval of 12 s, the line is due at 112 s and
    /// is spoken at the next tick after that.
    /// </summary>
    IEnumerator CO_IDLE_TALK()
    {
        while (true)
        {
            if (this.LastTalkTime + this.NextIdleInterval <= Time.time)
            {
                this.SetTalk(PM_Data.E_TalkType.Idle);
                this.NextIdleInterval = UnityEngine.Random.Range(MinInterval, MaxInterval);
            }


            yield return _wfs;
        }
    }

    /// <summary>
    /// Typewriter effect. An empty or missing text ends the talk at once; otherwise the loop sound
    /// restarts at pitch 1.05 before typing begins.
    /// </summary>
    IEnumerator CO_SPEECH_TALK(int Key_Ment)
    {
        string _ment = BriroDex.DataManager.TextData.Get_Text(Key_Ment);
        if (string.IsNullOrEmpty(_ment))
        {
            this.IsSpeeching = false;
            this.PageCharacters.Set_EndTalk();
            yield break;
        }

        MonoSingleton<SoundManager>.instance.Set_AudioStop("SE", "se_talk_manager");
        MonoSingleton<SoundManager>.instance.Set_AudioPlayLoop("SE", "GameAudioPack", "se_talk_manager");
        MonoSingleton<SoundManager>.instance.Set_AudioPitch("SE", "se_talk_manager", 1.05f);
        this.IsSpeeching = true;

        this.PageCharacters.Set_Speech(string.Empty, false);
        yield return this._TalkSpeed;
        // Shows growing prefixes of the text, one every 0.025 s. A five-character line shows
        // lengths 1 to 4 here and then the full text below, so typing takes about 0.125 s before
        // the 5 s hold.
        for (int i = 1; i < _ment.Length; i++)
        {
            if (null != this.PageCharacters)
            {
                this.PageCharacters.Set_Speech(_ment.Substring(0, i), true);
            }
            yield return this._TalkSpeed;
        }

        // Stops the typing sound and shows the full text, then holds it for 5 s and ends the talk.
        MonoSingleton<SoundManager>.instance.Set_AudioPlayLoopOff("SE", "se_talk_manager");
        this.PageCharacters.Set_Speech(_ment, false);

        yield return this._TalkWait;

        this.IsSpeeching = false;
        this.PageCharacters.Set_EndTalk();
    }

    /// <summary>
    /// After each wait, adds the measured elapsed time (not a fixed 10) to TotalDisplayTime. It
    /// then rechecks the level through the singleton, so a level change reloads the talk table.
    /// </summary>
    IEnumerator CO_RECORD_HAVE_TIME(PM_Data.Data_ManagerInfo ManagerInfo)
    {
        float _lastTime = Time.time;
        float _nowTime = 0f;
        while (true)
        {
            yield return this._wfs;
            _nowTime = Time.time;
            ManagerInfo.TotalDisplayTime += (_nowTime - _lastTime);
            _lastTime = _nowTime;

            MonoSingleton<TalkManager>.instance.Set_DesirabilityLv();
        }
    }
}
