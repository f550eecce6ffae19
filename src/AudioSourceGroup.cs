/*
 * Pools a set of AudioSource components so callers can play clips on whichever source is idle and
 * apply one setting (pitch, mute, pause, stop or mixer group) to every source at once. Sources are
 * registered with Add_AudioSource and kept in SourceList. Both play methods take the first
 * non-playing entry found by Get_ReposeSource, and the bulk setters all go through
 * Set_AudioOption, which skips null entries. Setting IsWalkOut stops everything, and both play
 * methods refuse while it is set. The removal methods also destroy each source's GameObject, and
 * Set_RemoveAll destroys GroupObj too.
 */
using UnityEngine;

using System.Collections.Generic;

using System;

public class AudioSourceGroup
{
    public bool IsAutoManaged = false;

    /// <summary>
    /// Turning the flag on stops every source once. Turning it off only allows playback again and
    /// restarts nothing. Assigning the value it already has is ignored, so it causes no extra stop.
    /// </summary>
    public bool IsWalkOut
    {
        get
        {
            return _IsWalkOut;
        }
        set
        {
            if (_IsWalkOut == value) { return; }
            _IsWalkOut = value;

            if (_IsWalkOut)
            {
                this.Set_StopAll();
            }
        }
    }
    private bool _IsWalkOut;

    /// <summary>
    /// Sources are kept in insertion order, and that order decides which idle source is reused
    /// first. An entry can become null when its object is destroyed elsewhere, so every loop checks
    /// for that.
    /// </summary>
    public List<AudioSource> SourceList { get; private set; }

    public GameObject GroupObj;

    public AudioSourceGroup()
    {
        SourceList = new List<AudioSource>();
    }


    public void Set_ChannelMixer(UnityEngine.Audio.AudioMixerGroup ChannelMixer)
    {
        this.Set_AudioOption((AudioSource _Source) => {
            _Source.outputAudioMixerGroup = ChannelMixer;
        });
    }



    /// <summary>
    /// Plays Clip once on the first idle source and resets mute and pitch so earlier bulk settings
    /// do not carry over. Returns false when walked out or when every source is playing. A DelaySec
    /// of zero or less plays at once.
    /// </summary>
    public bool Set_AudioPlay(AudioClip Clip, float DelaySec = 0)
    {
        if (IsWalkOut) { return false; }
        AudioSource _Source = this.Get_PlayReadySource();
        if (null == _Source) { return false; }

        _Source.clip = Clip;
        _Source.loop = false;

        _Source.mute = false;
        _Source.pitch = 1.0f;

        if (0 < DelaySec)
        {
            _Source.PlayDelayed(DelaySec);
        }
        else
        {
            _Source.Play();
        }
        return true;
    }
    /// <summary>
    /// Works like Set_AudioPlay, but the clip repeats until it is stopped, for example by
    /// Set_StopAll or Set_ClipClear.
    /// </summary>
    public bool Set_AudioPlayLoop(AudioClip Clip, float DelaySec = 0)
    {
        if (IsWalkOut) { return false; }
        AudioSource _Source = this.Get_PlayReadySource();
        if (null == _Source) { return false; }

        _Source.clip = Clip;
        _Source.loop = true;

        _Source.mute = false;
        _Source.pitch = 1.0f;

        if (0 < DelaySec)
        {
            _Source.PlayDelayed(DelaySec);
        }
        else
        {
            _Source.Play();
        }
        return true;
    }

    public void Set_PitchAll(float Value)
    {
        this.Set_AudioOption((AudioSource _Source) => {
            _Source.pitch = Value;
        });
    }
    public void Set_MuteAll(bool IsMute)
    {
        this.Set_AudioOption((AudioSource _Source) => {
            _Source.mute = IsMute;
        });
    }
    public void Set_PauseAll(bool IsPause)
    {
        this.Set_AudioOption((AudioSource _Source) => {
            if (IsPause)
            {
                _Source.Pause();
            }
            else
            {
                _Source.UnPause();
            }
        });
    }
    public void Set_StopAll()
    {
        this.Set_AudioOption((AudioSource _Source) => {
            _Source.Stop();
        });
    }
    
    /// <summary>
    /// Returns null for a negative index or for one at or past Count; for example, index 3 in a
    /// list of 3 gives null.
    /// </summary>
    public AudioSource Get_AudioSource(int Index)
    {
        if (0 > Index) { return null; }
        if (Index < SourceList.Count)
        {
            return SourceList[Index];
        }

        return null;
    }
    /// <summary>
    /// Ignores null and any source already in the list, so each source appears at most once.
    /// </summary>
    public void Add_AudioSource(AudioSource Source)
    {
        if (null == Source) { return; }
        if (SourceList.Contains(Source)) { return; }

        SourceList.Add(Source);
    }

    /// <summary>
    /// Stops the source, unbinds its clip and destroys its whole GameObject, then removes the
    /// index. Later entries shift down by one.
    /// </summary>
    public void Set_Remove(int Index)
    {
        AudioSource _Source = this.Get_AudioSource(Index);
        if (null == _Source) { return; }

        _Source.Stop();
        _Source.clip = null;
        GameObject.DestroyObject(_Source.gameObject);
        SourceList.RemoveAt(Index);
    }
    public void Set_Remove(AudioSource Source)
    {
        if(null == Source){ return; }
        if (SourceList.Contains(Source))
        {
            Source.Stop();
            Source.clip = null;
            GameObject.DestroyObject(Source.gameObject);
            SourceList.Remove(Source);
        }
    }
    /// <summary>
    /// Destroys the GameObject of each source and GroupObj, and leaves SourceList null afterwards.
    /// </summary>
    public void Set_RemoveAll()
    {
        AudioSource _Source;
        for (int i = 0; i < SourceList.Count; i++) 
        {
            _Source = SourceList[i];
            if (null == _Source) { continue; }
            _Source.Stop();
            _Source.clip = null;
            GameObject.DestroyObject(_Source.gameObject);
        }
        SourceList.Clear();
        SourceList = null;
        if (null != GroupObj) { GameObject.DestroyObject(GroupObj); }
        GroupObj = null;
    }

    /// <summary>
    /// Scans in list order and returns the first non-null source that is not playing, or null when
    /// all are busy.
    /// </summary>
    public AudioSource Get_ReposeSource()
    {
        AudioSource _Source;
        for (int i = 0; i < SourceList.Count; i++)
        {
            _Source = SourceList[i];
            if (null == _Source) { continue; }
            if (_Source.isPlaying) { continue; }

            return _Source;
        }
        return null;
    }
    /// <summary>
    /// Used by both play methods. Returns the same source Get_ReposeSource finds, or null when
    /// every source is playing.
    /// </summary>
    public AudioSource Get_PlayReadySource()
    {
        AudioSource _Source = this.Get_ReposeSource();
        if (null != _Source) { return _Source; }

        return null;
    }


    public void Set_AudioOption(Action<AudioSource> Set_AudioEvent)
    {
        if (null == Set_AudioEvent) { return; }

        AudioSource _Source;
        for (int i = 0; i < SourceList.Count; i++)
        {
            _Source = SourceList[i];
            if (null == _Source) { continue; }
            Set_AudioEvent(_Source);
        }
    }

    /// <summary>
    /// Applies the action only to sources whose current clip name equals ClipName exactly. Sources
    /// with no clip are skipped, and Set_ClipClear matches the same way.
    /// </summary>
    public void Set_AudioOption(string ClipName, Action<AudioSource> Set_AudioEvent)
    {
        if (null == Set_AudioEvent) { return; }
        AudioSource _Source;
        for (int i = 0; i < SourceList.Count; i++)
        {
            _Source = SourceList[i];
            if (null == _Source) { continue; }
            if (null == _Source.clip) { continue; }
            if (_Source.clip.name != ClipName) { continue; }

            Set_AudioEvent(_Source);
        }
    }
    /// <summary>
    /// Stops each source and unbinds its clip, which leaves all of them idle for Get_ReposeSource.
    /// </summary>
    public void Set_ClipClearAll()
    {
        AudioSource _Source;
        for (int i = 0; i < SourceList.Count; i++)
        {
            _Source = SourceList[i];
            if (null == _Source) { continue; }

            _Source.Stop();
            _Source.clip = null;
        }
    }
    public void Set_ClipClear(string ClipName)
    {
        AudioSource _Source;
        for (int i = 0; i < SourceList.Count; i++)
        {
            _Source = SourceList[i];
            if (null == _Source) { continue; }
            if (null == _Source.clip) { continue; }
            if (_Source.clip.name != ClipName) { continue; }

            _Source.Stop();
            _Source.clip = null;
        }
    }
}
