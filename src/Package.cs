/*
 * Keeps Unity assets in a SortedList under a key that each subclass derives from the asset through
 * OnGetKey, and loads missing assets from Resources on demand. OnInit builds the list from
 * Comparer and Capacity, then moves the serialized InitItem entries into it. Load and Load_Async
 * return a stored asset when the key is present; otherwise they load it by path and store it
 * through Add, which rejects null assets, null keys and keys already taken. Destroy lets the
 * subclass unregister, notifies OnDestroyEvent, then runs the base teardown.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

/// <summary>
/// Resource Item을 쉽게 사용할 수 있도록 도와주는 Object
/// 주로 UI Package에서 사용
/// </summary>
public abstract class Package<TKey, TValue> : MonoWorker, IDestroy where TValue : UnityEngine.Object
{
    /// <summary>
    /// A destroyed GameObject converts to false, so this yields an empty string instead of
    /// throwing.
    /// </summary>
    public string PackageName { get { return gameObject ? gameObject.name : string.Empty; } }

    [SerializeField]
    private List<TValue> InitItem;
    [SerializeField]
    private SortedList<TKey, TValue> DicItem = new SortedList<TKey, TValue>();

    /// <summary>
    /// Comparer and Capacity are read only in SetDicOption during OnInit, so a subclass must set
    /// them before that; setting them later does not change the list.
    /// </summary>
    protected System.Collections.Generic.IComparer<TKey> Comparer;
    protected int Capacity;
    public string ResDefaultPath = string.Empty;

    public int Count { get { return DicItem.Count; } }
    public ElementHandler OnDestroyEvent { get; set; }

    protected virtual void OnCheckInitItem(List<TValue> Item) { }
    protected abstract void OnRemoveRegister();
    protected abstract bool OnGetKey(TValue Item, out TKey Key);
    protected abstract bool OnCompareKey(TKey TargetKey, TKey CompareKey);

    //==========================================================================
    protected override void OnInit(object Argument)
    {
        SetDicOption();

        DicItem.Clear();

        if (this.ICollectionCheck(InitItem))
        {
            SetItem();
        }
    }

    //==========================================================================
    /// <summary>
    /// 딕셔너리 옵션 세팅
    /// </summary>
    private void SetDicOption()
    {
        // With neither option set, the list from the field initializer is kept and ordered by the
        // default comparer of TKey.
        if (Comparer != null && 0 < Capacity)
        {
            DicItem = new SortedList<TKey, TValue>(Capacity, Comparer);
        }
        else if (Comparer != null)
        {
            DicItem = new SortedList<TKey, TValue>(Comparer);
        }
        else if (0 < Capacity)
        {
            DicItem = new SortedList<TKey, TValue>(Capacity);
        }
    }

    //==========================================================================
    private void SetItem()
    {
        OnCheckInitItem(InitItem);
        // OnCheckInitItem sees the serialized list before it is moved, so a subclass can adjust it
        // there.
        this.MoveWorks(InitItem, DicItem, OnGetKey);
    }

    //==========================================================================
    public void Destroy()
    {
        OnRemoveRegister();

        if (OnDestroyEvent != null)
        {
            OnDestroyEvent(this);
        }

        base.OnDestroy();
    }

    //==========================================================================
    public bool ContainsKey(TKey Key)
    {
        return DicItem.ContainsKey(Key);
    }

    //==========================================================================
    public bool ContainsValue(TValue Item)
    {
        return DicItem.ContainsValue(Item);
    }

    //==========================================================================
    /// <summary>
    /// 해당 데이터가 유니티에서 로드된 상태에서만 체크
    /// 로드되지 않은 Lazy 상태에서는 체크되지 않고
    /// 실패로 넘어감
    /// </summary>
    public bool TypeCheck<T>(TKey Key)
    {
        TValue Value = this.GetData_NE(DicItem, Key);

        return base.TypeCheck<T>(Value);
    }

    //==========================================================================
    public TValue Get(TKey Key)
    {
        return this.GetData_NE(DicItem, Key);
    }

    //==========================================================================
    public TValue Get<T>(TKey Key)
    {
        TValue Value = this.GetData_NE(DicItem, Key);

        // Yields null when the stored value fails the type check, and also when the key is absent.
        return base.TypeCheck<T>(Value) ? Value : null;
    }

    //==========================================================================
    public IList<TValue> GetList()
    {
        // SortedList.Values is a read-only live view in key order; it reflects later adds and
        // removes, and changing it through IList throws NotSupportedException.
        return DicItem.Values;
    }

    //==========================================================================
    public TValue Load(TKey Key, string Path)
    {
        if (string.IsNullOrEmpty(Path))
            return null;

        TValue Value = Get(Key);

        if (Value != null)
            return Value;

        // Key is used only for the lookup, while Add stores the asset under the key OnGetKey
        // returns; if that key is already taken this returns null.
        return Add(Resources.Load<TValue>(Path));
    }

    //==========================================================================
    public void Load_Async(TKey Key, string Path, UnityAction<TValue> LoadResult)
    {
        // Without a callback nothing is loaded at all.
        if (LoadResult == null)
            return;

        TValue Value = Get(Key);

        if (Value != null)
        {
            LoadResult.Invoke(Value);
        }
        else
        {
            AsyncManager.instance.AsyncLoad<TValue>(Path, Item =>
            {
                if (Item != null)
                {
                    Add(Item);
                }

                // The callback receives the loaded item even when Add rejected it, and receives
                // null when the load failed.
                LoadResult.Invoke(Item);
            });
        }
    }

    //==========================================================================
    public bool Exists(TKey Key, string Path)
    {
        if (Key == null)
            return false;

        if (DicItem.ContainsKey(Key))
            return true;

        // The asset is loaded only to read its key and is not stored, so a later Load still goes
        // through Resources.
        TValue Value = Resources.Load<TValue>(Path);

        if (Value == null)
            return false;

        TKey Check = default(TKey);

        if (!OnGetKey(Value, out Check))
            return false;

        return OnCompareKey(Key, Check);
    }

    /// <summary>
    /// 저장소에서 해당 아이템만 삭제
    /// </summary>
    public void UnloadItem(TValue Value)
    {
        if (!DicItem.ContainsValue(Value))
            return;

        // IndexOfValue scans linearly for the first match, so when the same asset is stored under
        // two keys only one entry is removed.
        DicItem.RemoveAt(DicItem.IndexOfValue(Value));
        // Asks Unity to unload assets that nothing refers to any more; the removed asset is freed
        // only if no other object still holds it.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// 저장소에서 아이템 삭제 - 키 값활용
    /// </summary>
    public void UnloadItem(TKey Key)
    {
        if (!DicItem.ContainsKey(Key))
            return;

        DicItem.Remove(Key);
        Resources.UnloadUnusedAssets();
    }

    //==========================================================================
    private TValue Add(TValue Item)
    {
        if (Item == null)
            return null;

        TKey Key = default(TKey);

        if (!OnGetKey(Item, out Key))
            return null;

        // Checked after OnGetKey because a subclass may report success with a null key, which
        // SortedList.Add would reject with an exception.
        if (Key == null)
            return null;

        if (!DicItem.ContainsKey(Key))
        {
            DicItem.Add(Key, Item);
            return Item;
        }

        return null;
    }
}
