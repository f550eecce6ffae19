/*
 * Plays audio through named channels. Each channel is an AudioSourceGroup whose pooled
 * AudioSources are parented under this object and routed into an AudioMixer group of the same
 * name. Clips are cached per package name; on a miss they are fetched through the
 * Get_AudioClipEvent delegate and added to the cache. All tables compare keys ignoring case.
 * Volume and pitch go through exposed mixer parameters named "<channel>_volume" and
 * "<channel>_pitch" in lower case. Fades run as coroutines that step such a parameter 25 times per
 * second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class SoundManager : MonoSingleton<SoundManager>
{
    /// <summary>
    /// The mixer whose groups are read. Assign it through MasterMixer so the group table is
    /// rebuilt.
    /// </summary>
    [SerializeField] private AudioMixer _MasterMixer;
    public AudioMixer MasterMixer
    {
        get { return _MasterMixer; }
        // A null value is ignored and the current mixer is kept. Otherwise DicMixerGroup is
        // rebuilt from the groups found with an empty search path, and every existing channel
        // whose name equals a group name is rerouted to that group.
        set
        {
            if (value == null)
                return;

            _MasterMixer = value;

            DicMixerGroup.Clear();
            var TryList = _MasterMixer.FindMatchingGroups(string.Empty);
            if (TryList == null)
                return;

            for (int i = 0; i < TryList.Length; i++)
            {
                var TryMixerGroup = TryList[i];
                if (TryMixerGroup == null)
                    continue;

                // Lowercased, although the tables already compare keys ignoring case.
                var GroupName = TryMixerGroup.name.ToLower();

                this.SetAddChange(DicMixerGroup, GroupName, TryMixerGroup);
                var OutChannel = this.GetData_NE(DicChannelSource, GroupName);
                if (OutChannel == null)
                    continue;

                OutChannel.Set_ChannelMixer(TryMixerGroup);
            }
        }
    }

    /// <summary>
    /// Mixer groups by group name; only the MasterMixer setter fills this table.
    /// </summary>
    private readonly SortedList<string, AudioMixerGroup> DicMixerGroup = new SortedList<string, AudioMixerGroup>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Channels by name. Set_ChannelAudio creates entries here, and Add_ChannelAudio registers
    /// groups built elsewhere.
    /// </summary>
    private readonly SortedList<string, AudioSourceGroup> DicChannelSource = new SortedList<string, AudioSourceGroup>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Clip cache: package name to a table that maps clip name to clip.
    /// </summary>
    private readonly SortedList<string, SortedList<string, AudioClip>> DicAudioClip = new SortedList<string, SortedList<string, AudioClip>>(StringComparer.OrdinalIgnoreCase);
    public delegate AudioClip GetAudioClipHandler(string PackageName, string ClipName);
    /// <summary>
    /// Fallback loader that Get_Audio calls for clips missing from the cache. Any non-null result
    /// is cached under the requested package and clip names.
    /// </summary>
    public GetAudioClipHandler Get_AudioClipEvent = null;

    /// <summary>
    /// An AudioMixer argument replaces the serialized mixer. Otherwise the serialized mixer is
    /// assigned again so the group table still gets built.
    /// </summary>
    protected override void OnInit(object Argument)
    {
        if (Argument is AudioMixer)
            MasterMixer = Argument as AudioMixer;
        else
            MasterMixer = _MasterMixer;
    }

    /// <summary>
    /// Its name becomes the suffix of the mixer parameter name: Volume maps to "_volume" and Pitch
    /// to "_pitch".
    /// </summary>
    public enum E_AudioWorkType
    {
        None,

        Volume,
        Pitch
    }

    #region 사운드 클립 컨트롤
    /// <summary>
    /// Stores the clip under its own Clip.name and creates the package table on first use. Null
    /// clips and empty package names are ignored.
    /// </summary>
    public void Add_AudioClip(string PackageName, AudioClip Clip)
    {
        if (Clip == null)
            return;

        if (string.IsNullOrEmpty(PackageName))
            return;

        var TryDic = this.GetData_NE(DicAudioClip, PackageName);
        if (TryDic == null)
        {
            TryDic = new SortedList<string, AudioClip>(StringComparer.OrdinalIgnoreCase);
            DicAudioClip.Add(PackageName, TryDic);
        }

        this.SetAdd(TryDic, Clip.name, Clip);
    }
    /// <summary>
    /// Checks the cache first. On a miss it asks Get_AudioClipEvent and caches the result under the
    /// requested ClipName, which may differ from the clip's own name.
    /// </summary>
    public AudioClip Get_Audio(string PackageName, string ClipName)
    {
        AudioClip TryClip = null;

        var TryDic = this.GetData_NE(DicAudioClip, PackageName);
        if (TryDic != null)
        {
            TryClip = this.GetData_NE(TryDic, ClipName);
            if (TryClip != null)
                return TryClip;
        }

        if (Get_AudioClipEvent != null)
            TryClip = Get_AudioClipEvent(PackageName, ClipName);

        //정상적으로 추출할 경우 리스트에 넣는다
        if (TryClip != null)
        {
            //해당 패키지명이 없다면 새로 생성
            if (TryDic == null)
            {
                TryDic = new SortedList<string, AudioClip>(StringComparer.OrdinalIgnoreCase);
                DicAudioClip.Add(PackageName, TryDic);
            }

            TryDic.Add(ClipName, TryClip);
        }

        return TryClip;
    }
    /// <summary>
    /// Every channel is asked to clear ClipName, whichever package the clip came from, before the
    /// cache entry is removed.
    /// </summary>
    public void Remove_Audio(string PackageName, string ClipName)
    {
        for (int i = 0; i < DicChannelSource.Count; i++)
        {
            var TryChannel = DicChannelSource.Values[i];
            TryChannel.Set_ClipClear(ClipName);
        }

        var TryDic = this.GetData_NE(DicAudioClip, PackageName);
        if (TryDic != null)
            TryDic.Remove(ClipName);
    }
    #endregion
    #region 사운드 채널 컨트롤
    /// <summary>
    /// If the name is already registered, the existing group is kept and the new one is dropped.
    /// The group is not routed to a mixer group here.
    /// </summary>
    public void Add_ChannelAudio(string ChannelName, AudioSourceGroup ChannelGroup)
    {
        if (string.IsNullOrEmpty(ChannelName))
            return;

        if (DicChannelSource.ContainsKey(ChannelName) == true)
            return;

        DicChannelSource.Add(ChannelName, ChannelGroup);
    }
    public AudioSourceGroup Get_ChannelAudio(string ChannelName)
    {
        return this.GetData(DicChannelSource, ChannelName);
    }
    /// <summary>
    /// Creates the channel on first use as an empty child object, then grows or shrinks its source
    /// pool to exactly ChannelCount.
    /// </summary>
    public void Set_ChannelAudio(string ChannelName, int ChannelCount, bool IsAutoManaged)
    {
        if (string.IsNullOrEmpty(ChannelName))
            return;

        var TryChannel = this.GetData_NE(DicChannelSource, ChannelName);
        if (TryChannel == null)
        {
            TryChannel = new AudioSourceGroup();
            TryChannel.GroupObj = new GameObject(ChannelName);
            TryChannel.GroupObj.SetActive(true);

            TryChannel.GroupObj.transform.SetParent(transform);
            TryChannel.GroupObj.transform.localPosition = Vector3.zero;
            TryChannel.GroupObj.transform.localScale = Vector3.one;

            DicChannelSource.Add(ChannelName, TryChannel);
        }

        TryChannel.IsAutoManaged = IsAutoManaged;

        //숫자가 같다면 처리하지 않는다.
        if (TryChannel.SourceList.Count == ChannelCount)
            return;

        //빼야하는 사운드 소스가 있을 경우
        if (ChannelCount < TryChannel.SourceList.Count)
        {
            // Sources are removed from the end, so the lowest indices survive; shrinking from 5 to
            // 3 destroys index 4, then index 3.
            int ChangeCount = TryChannel.SourceList.Count - ChannelCount;
            for (int i = 0; i < ChangeCount; i++)
            {
                var TryOtherSource = TryChannel.SourceList[TryChannel.SourceList.Count - 1];
                TryChannel.SourceList.RemoveAt(TryChannel.SourceList.Count - 1);
                if (TryOtherSource == null)
                    continue;

                TryOtherSource.Stop();
                TryOtherSource.clip = null;
                TryOtherSource.gameObject.SetActive(false);

                UnityEngine.Object.DestroyObject(TryOtherSource.gameObject);
            }
        }
        //추가해야하는 사운드 소스가 있을 경우
        else
        {
            // New sources continue the numbering: growing "sfx" from 2 to 4 sources adds "sfx_2"
            // and "sfx_3".
            int ChangeCount = ChannelCount - TryChannel.SourceList.Count;
            int TryLastCount = TryChannel.SourceList.Count;
            for (int i = 0; i < ChangeCount; i++)
            {
                //사운드 소스 만들기
                GameObject TryOtherSource = new GameObject(ChannelName + '_' + (TryLastCount + i));
                AudioSource TryOtherAudio = TryOtherSource.AddComponent<AudioSource>();
                // Looked up by channel name only when the source is created. A later mixer change
                // reaches the channel through the MasterMixer setter.
                TryOtherAudio.outputAudioMixerGroup = this.GetData(DicMixerGroup, ChannelName);

                TryOtherSource.gameObject.SetActive(true);
                TryOtherSource.transform.SetParent(TryChannel.GroupObj.transform);
                TryOtherSource.transform.localPosition = Vector3.zero;
                TryOtherSource.transform.localScale = Vector3.one;

                //사운드 소스 추가
                TryChannel.SourceList.Add(TryOtherAudio);
            }
        }
    }
    /// <summary>
    /// Asks the group to remove everything before the channel is forgotten; an unknown name leaves
    /// nothing to remove.
    /// </summary>
    public void Remove_ChannelAudio(string ChannelName)
    {
        var TryChannel = this.GetData_NE(DicChannelSource, ChannelName);
        if (TryChannel != null)
            TryChannel.Set_RemoveAll();

        DicChannelSource.Remove(ChannelName);
    }
    /// <summary>
    /// Fades "&lt;name&gt;_volume" from -80 dB to 0 dB after WaitSec. A non-positive duration does
    /// nothing.
    /// </summary>
    public void Set_ChannelFadeIn(string ChannelName, float FadeSec, float WaitSec = 0)
    {
        if (FadeSec <= 0.0f)
            return;

        Set_ChannelFadeWork(ChannelName + "_volume", -80.0f, 0.0f, FadeSec, WaitSec);
    }
    public void Set_ChannelFadeOut(string ChannelName, float FadeSec, float WaitSec = 0)
    {
        if (FadeSec <= 0.0f)
            return;

        Set_ChannelFadeWork(ChannelName + "_volume", 0.0f, -80.0f, FadeSec, WaitSec);
    }
    /// <summary>
    /// The start and end levels are 0..1 values converted with Get_VolumeToDB; for example, 1 to
    /// 0.5 fades from 0 dB to about -7.6 dB.
    /// </summary>
    public void Set_ChannelFadeVolume(string ChannelName, float StartVolume, float EndVolume, float FadeSec, float WaitSec = 0)
    {
        if (FadeSec <= 0.0f)
            return;

        Set_ChannelFadeWork(ChannelName + "_volume", Get_VolumeToDB(StartVolume), Get_VolumeToDB(EndVolume), FadeSec, WaitSec);
    }
    /// <summary>
    /// For example, Volume on "BGM" reads "bgm_volume". A volume comes back in dB, which
    /// Get_DBToVolume turns into a 0..1 level.
    /// </summary>
    public float Get_ChannelValue(E_AudioWorkType WorkType, string ChannelName)
    {
        float TryValue = 0.0f;
        MasterMixer.GetFloat((ChannelName + '_' + WorkType).ToLower(), out TryValue);
        return TryValue;
    }
    /// <summary>
    /// Volume is given as 0..1 and converted to dB, Pitch is written as given, and None writes
    /// nothing.
    /// </summary>
    public void Set_ChannelValue(E_AudioWorkType WorkType, string ChannelName, float Value)
    {
        string ChannelWroks = (ChannelName + '_' + WorkType).ToLower();
        switch (WorkType)
        {
            //Value = Volume(0~1)
            case E_AudioWorkType.Volume:
                MasterMixer.SetFloat(ChannelWroks, Get_VolumeToDB(Value));
                break;

            //Value = Pitch(1~3)
            case E_AudioWorkType.Pitch:
                MasterMixer.SetFloat(ChannelWroks, Value);
                break;
        }
    }
    public void Set_ChannelOption(string ChannelName, Action<AudioSource> Set_AudioEvent)
    {
        if (Set_AudioEvent == null)
            return;

        var TryChannel = Get_ChannelAudio(ChannelName);
        if (TryChannel != null)
            TryChannel.Set_AudioOption(Set_AudioEvent);
    }
    /// <summary>
    /// The argument is used, lowercased, as the full parameter name; no suffix is added to it.
    /// </summary>
    public void Set_ChannelClear(string ChannelName)
    {
        MasterMixer.ClearFloat(ChannelName.ToLower());
    }
    /// <summary>
    /// Mute writes -80 dB and unmute writes 0 dB, replacing any earlier volume level.
    /// </summary>
    public void Set_ChannelMute(string ChannelName, bool IsMute)
    {
        MasterMixer.SetFloat((ChannelName + "_volume").ToLower(), IsMute ? -80 : 0);
    }
    public void Set_ChannelPause(string ChannelName, bool IsPause)
    {
        Set_ChannelOption(ChannelName,
            (AudioSource _Source) =>
            {
                if (IsPause == true)
                    _Source.Pause();
                else
                    _Source.UnPause();
            }
        );
    }
    public void Set_ChannelStop(string ChannelName)
    {
        Set_ChannelOption(ChannelName,
            (AudioSource _Source) =>
            {
                _Source.Stop();
            }
        );
    }
    /// <summary>
    /// A walked-out channel refuses new plays in Set_AudioPlay and Set_AudioPlayLoop, but nothing
    /// here stops what is already playing.
    /// </summary>
    public void Set_ChannelWalkOut(string ChannelName, bool WalkOut)
    {
        var TryChannel = this.GetData_NE(DicChannelSource, ChannelName);
        if (TryChannel != null)
            TryChannel.IsWalkOut = WalkOut;
    }
    /// <summary>
    /// Returns false when the channel is unknown, the channel is walked out, or the clip cannot be
    /// found or loaded; otherwise returns the group's own result.
    /// </summary>
    public bool Set_AudioPlay(string ChannelName, string PackageName, string ClipName, float DelaySec = 0)
    {
        AudioSourceGroup TryChannel = this.GetData_NE(DicChannelSource, ChannelName);
        if (TryChannel == null)
            return false;

        if (TryChannel.IsWalkOut == true)
            return false;

        AudioClip TryClip = Get_Audio(PackageName, ClipName);
        if (TryClip == null)
            return false;

        return TryChannel.Set_AudioPlay(TryClip, DelaySec);
    }
    public bool Set_AudioPlayLoop(string ChannelName, string PackageName, string ClipName, float DelaySec = 0)
    {
        AudioSourceGroup TryChannel = this.GetData_NE(DicChannelSource, ChannelName);
        if (TryChannel == null)
            return false;

        if (TryChannel.IsWalkOut == true)
            return false;

        AudioClip TryClip = Get_Audio(PackageName, ClipName);
        if (TryClip == null)
            return false;

        return TryChannel.Set_AudioPlayLoop(TryClip, DelaySec);
    }
    /// <summary>
    /// With loop off, the current pass plays to its end and then stops instead of repeating.
    /// </summary>
    public void Set_AudioPlayLoopOff(string ChannelName, string ClipName)
    {
        Set_AudioOption(ChannelName, ClipName, 
            (AudioSource _Source) =>
            {
                _Source.loop = false;
            }
        );
    }
    /// <summary>
    /// The group decides which of its sources ClipName selects and applies the action to them.
    /// </summary>
    public void Set_AudioOption(string ChannelName, string ClipName, Action<AudioSource> Get_AudioSource)
    {
        if (Get_AudioSource == null)
            return;

        var TryChannel = this.GetData_NE(DicChannelSource, ChannelName);
        if (TryChannel != null)
            TryChannel.Set_AudioOption(ClipName, Get_AudioSource);
    }
    public void Set_AudioMute(string ChannelName, string ClipName, bool IsMute)
    {
        Set_AudioOption(ChannelName, ClipName,
            (AudioSource _Source) =>
            {
                _Source.mute = IsMute;
            }
        );
    }
    public void Set_AudioPause(string ChannelName, string ClipName, bool IsPause)
    {
        Set_AudioOption(ChannelName, ClipName,
            (AudioSource _Source) =>
            {
                if (IsPause == true)
                    _Source.Pause();
                else
                    _Source.UnPause();
            }
        );
    }
    public void Set_AudioPitch(string ChannelName, string ClipName, float Value)
    {
        Set_AudioOption(ChannelName, ClipName,
            (AudioSource _Source) =>
            {
                _Source.pitch = Value;
            }
        );
    }
    public void Set_AudioStop(string ChannelName, string ClipName)
    {
        Set_AudioOption(ChannelName, ClipName,
            (AudioSource _Source) =>
            {
                _Source.Stop();
            }
        );
    }
    private AudioSource Get_PlayReadySource(string ChannelName)
    {
        AudioSourceGroup TryChannel = this.GetData_NE(DicChannelSource, ChannelName);
        if (TryChannel == null)
            return null;

        return TryChannel.Get_PlayReadySource();
    }
    #endregion
    #region 작업
    #region 코루틴 작업
    /// <summary>
    /// Pause between fade steps; _wfs holds the same 0.04 s so a single wait object is reused.
    /// </summary>
    private readonly float WorkIntervalSec = 0.04f; //작업 간격 : 초당 25번 작업
    #region 볼륨 조작 함수
    /// <summary>
    /// 볼륨 조작(Volume: 0~1)
    /// </summary>
    private void Set_ChannelFadeWork(string WorkName, float StartValue, float EndValue, float FadeSec, float WaitSec = 0)
    {
        // Equal endpoints or a non-positive duration start no coroutine.
        if (StartValue == EndValue || FadeSec <= 0.0f)
            return;

        StartCoroutine(CO_FADE_WORK(WorkName, FadeSec, WaitSec, StartValue, EndValue));
    }
    private const int WorkCountSec = 25; //초당 작업 횟수
    private readonly WaitForSeconds _wfs = new WaitForSeconds(0.04f);
    /// <summary>
    /// 볼륨 조작 코루틴(Volume: 0~1)
    /// </summary>
    private System.Collections.IEnumerator CO_FADE_WORK(string SetWorkName, float FadeSec, float WaitSec, float StartValue, float EndValue)
    {
        if (WaitSec > 0.0f)
            yield return new WaitForSeconds(WaitSec);

        SetWorkName = SetWorkName.ToLower();

        // For example, a fade-in over 1 s gives WorkCount 25 and a step of -3.2. The steps then
        // write -76.8, -73.6 and so on down to -3.2 dB, then exactly 0 dB.
        int WorkCount = (int)Mathf.Round(WorkCountSec * FadeSec);
        float OneFadeValue = (StartValue - EndValue) / WorkCount;

        // Starts at 1, so the first write is already one step past StartValue. When WorkCount is 0
        // or 1 the loop is skipped and only the end value is written.
        for (int i = 1; i < WorkCount; i++)
        {
            MasterMixer.SetFloat(SetWorkName, StartValue - (OneFadeValue * i));
            yield return _wfs;
        }

        // The last write uses EndValue itself, so rounding in the steps cannot leave the parameter
        // short of it.
        MasterMixer.SetFloat(SetWorkName, EndValue);
    }
    #endregion
    #endregion
    #region 계산 함수
    /// <summary>
    /// Sin 그래프 기반 볼륨 증감치
    /// Volume(최소화 -80db 최대 +20db)으로 작업
    /// </summary>
    public float Get_VolumeToDB(float Volume)
    {
        // Volume 1 gives 0 dB and 0.5 gives about -7.6 dB (sin 45° ≈ 0.707); volume 0 gives -26 dB
        // before the check below.
        float TryDB = (1 - Mathf.Sin(Volume * 90 * Mathf.Deg2Rad)) * -26;
        // Any value below -25 dB becomes -80 dB, the silence level used by mute and the fades;
        // volume 0 therefore ends at -80.
        return TryDB < -25 ? -80 : TryDB;
    }
    /// <summary>
    /// Sin 그래프 기반 볼륨 증감치(역수)
    /// Volume(최소화 -80db 최대 +20db)에서 추출
    /// </summary>
    public float Get_DBToVolume(float DB)
    {
        // Inverse of Get_VolumeToDB: 0 dB gives 1 and about -7.6 dB gives 0.5. Anything at or
        // below -26 dB, including -80, clamps to 0.
        return Mathf.Asin(Mathf.Clamp(1 + DB / 26, 0, 1)) * Mathf.Rad2Deg / 90;
    }
    #endregion
    #endregion
}
