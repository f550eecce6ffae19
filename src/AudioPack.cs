using System;
using UnityEngine;

/// <summary>
/// Clip cache keyed by each clip's asset name.
/// </summary>
public class AudioPack : Package<string, AudioClip>
{
    /// <summary>
	/// OnInit 오버라이딩
	/// </summary>
	/// <param name="Argument"> 변수 </param>
    protected override void OnInit(object Argument)
    {
        //초기화 전에 Comparer 설정
        Comparer = StringComparer.OrdinalIgnoreCase;

        // Comparer must be set before base.OnInit so the store built there uses case-insensitive
        // keys, making "Click" and "click" the same clip.
        base.OnInit(Argument);
    }

    /// <summary>
    /// AudioClip에서 Key를 Get
    /// </summary>
    /// <param name="Item"> Element </param>
    /// <param name="Key"> 등록 시켜줄 Key </param>
    /// <returns></returns>
    protected override bool OnGetKey(AudioClip Item, out string Key)
    {
        Key = Item.name;

        // Clips with an empty name are rejected because they cannot be looked up by key.
        return !string.IsNullOrEmpty(Key);
    }

    /// <summary>
    /// Key를 비교
    /// </summary>
    /// <param name="TargetKey"> 비교될 Key </param>
    /// <param name="CompareKey"> 비교대상 Key </param>
    /// <returns></returns>
    protected override bool OnCompareKey(string TargetKey, string CompareKey)
    {
        return TargetKey == CompareKey;
    }

    protected override void OnRemoveRegister()
    {
        if (MonoSingleton<AudioPackManager>.BeInstanced)
        {
            // Checks BeInstanced first so removal during shutdown does not create a new manager
            // just to unregister.
            MonoSingleton<AudioPackManager>.instance.Remove(PackageName);
        }
    }

    /// <summary>
    /// 내부에 클립 호출
    /// 리소스의 Package폴더 안에 있어야 한다.
    /// </summary>
    /// <param name="Key"> 클립 이름 </param>
    /// <returns></returns>
    public AudioClip Load(string Key)
    {
        // Path is ResDefaultPath followed by the clip name, e.g. "Sound/" + "Click" gives
        // "Sound/Click".
        return Load(Key, ResDefaultPath + Key);
    }
}
