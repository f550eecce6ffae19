using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registry of AudioPacks keyed by PackageName; every query returns null or false when the pack is
/// not registered.
/// </summary>
public class AudioPackManager : PackageManager<AudioPackManager, string, AudioPack>
{
    /// <summary>
	/// OnInit 오버라이딩
	/// </summary>
	/// <param name="Argument"> 변수 </param>
    protected override void OnInit(object Argument)
    {
        //초기화 전에 Comparer 설정
        Comparer = StringComparer.OrdinalIgnoreCase;

        // Comparer is set before base.OnInit so pack names are matched case-insensitively.
        base.OnInit(Argument);
    }

    /// <summary>
    /// AudioPack에서 Key를 Get
    /// </summary>
    /// <param name="Item"> Element </param>
    /// <param name="Key"> 등록 시켜줄 Key </param>
    /// <returns></returns>
    protected override bool OnGetKey(AudioPack Item, out string Key)
    {
        Key = Item.PackageName;

        // Packs without a name cannot be registered.
        return !string.IsNullOrEmpty(Key);
    }

    protected override bool OnCompareKey(string TargetKey, string CompareKey)
    {
        return TargetKey == CompareKey;
    }

    /// <summary>
    /// 포함 여부 호출
    /// </summary>
    /// <param name="ItemName"> 등록된 이름 </param>
    /// <returns></returns>
    public bool ContainsKeyItem(string PackageName, string ItemName)
    {
        // Unlike SpritePackManager, these lookups never load a missing pack; the pack must already
        // be registered.
        AudioPack Pack = Get(PackageName);
        return Pack == null ? false : Pack.ContainsKey(ItemName);
    }

    /// <summary>
    /// 포함 여부 호출
    /// </summary>
    /// <param name="Item"> 등록된 Item </param>
    /// <returns></returns>
    public bool ContainsValueItem(string PackageName, AudioClip Item)
    {
        AudioPack Pack = Get(PackageName);
        return Pack == null ? false : Pack.ContainsValue(Item);
    }

    /// <summary>
    /// 이름으로 Item를 리턴해준다.
    /// </summary>
    /// <param name="ItemName"> 이름 </param>
    /// <returns></returns>
    public AudioClip GetItem(string PackageName, string ItemName)
    {
        AudioPack Pack = Get(PackageName);
        // A missing pack and a missing clip both give null, so callers cannot tell them apart.
        return Pack == null ? null : Pack.Get(ItemName);
    }

    /// <summary>
    /// 리스트를 리턴해준다.
    /// </summary>
    /// <param name="PackageName"></param>
    /// <returns></returns>
    public IList<AudioClip> GetItemList(string PackageName)
    {
        AudioPack Pack = Get(PackageName);
        return Pack == null ? null : Pack.GetList();
    }

    /// <summary>
    /// Load(리소스 폴더) 한 후 클립을 호출
    /// </summary>
    /// <param name="PackageName">Package[폴더]</param>
    /// <param name="ClipName">Clip</param>
    /// <returns></returns>
    public AudioClip Load(string PackageName, string ClipName)
    {
        AudioPack Pack = Get(PackageName);
        // Loads the clip into an already registered pack; an unknown PackageName returns null
        // without loading anything.
        return Pack == null ? null : Pack.Load(ClipName);
    }
}
