/*
 * Singleton store of components held under keys from OnGetKey, whose values the store can start
 * and destroy. OnInit sets up the SortedList from Comparer and Capacity, clears it, and registers
 * the serialized InitItem list through InitWorks. Additions go through InitWork or InitWorks with
 * OnGetKey, Load pulls a missing item from Resources and starts it, and removal destroys an item
 * before dropping its key. OnDestroy destroys every stored item.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Mono 데이터를 저장하고 검색하기 좋도록 도와주는 역할
/// ex) public class MapPackage:PackageManager<MapPackage, T - TValue, Mono = int일 경우 InitArgement>
/// </summary>
public abstract class PackageManager<TInstance, TKey, TValue> : MonoSingleton<TInstance>
    where TValue : Object, IComponentInit, IDestroy
    where TInstance : PackageManager<TInstance, TKey, TValue>
{
    [SerializeField]
    private List<TValue> InitItem;
    [SerializeField]
    private SortedList<TKey, TValue> DicItem = new SortedList<TKey, TValue>();

    /// <summary>
    /// Read only in Set_DicOption during OnInit, so a subclass must set these before initialization
    /// for them to take effect.
    /// </summary>
    protected System.Collections.Generic.IComparer<TKey> Comparer;
    protected int Capacity;

    public int Count { get { return DicItem.Count; } }
    public ElementHandler OnDestroyEvent { get; set; }

    protected abstract bool OnGetKey(TValue Item, out TKey Key);
    protected abstract bool OnCompareKey(TKey TargetKey, TKey CompareKey);

    //==========================================================================
    protected override void OnInit(object Argument)
    {
        Set_DicOption();

        // Cleared before Set_Item, so a repeated init starts again from the serialized list only.
        DicItem.Clear();
        Set_Item();
    }

    //==========================================================================
    private void Set_DicOption()
    {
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
    private void Set_Item(object InitParmas = null)
    {
        this.InitWorks(InitItem, DicItem, OnGetKey, InitParmas);
    }

    //==========================================================================
    /// <summary>
    /// 아이템 추가
    /// </summary>
    public TValue Add(TValue Item)
    {
        // Returns the item only when InitWork reports it was registered, otherwise null.
        return this.InitWork(Item, DicItem, OnGetKey) ? Item : null;
    }

    //==========================================================================
    public void Add(IList<TValue> Item)
    {
        this.InitWorks(Item, DicItem, OnGetKey);
    }

    //==========================================================================
    public void Add(params TValue[] Item)
    {
        // The params array is passed on as an IList, so Add(a, b) registers both items the same
        // way a list would.
        Add((IList<TValue>)Item);
    }

    //==========================================================================
    public void Remove(TKey Key)
    {
        // Destroy runs before the key is removed; for an absent key no item is found and
        // SortedList.Remove simply returns false.
        TValue Item = Get(Key);

        if (Item != null)
            Item.Destroy();

        DicItem.Remove(Key);
    }

    //==========================================================================
    public void Remove_All()
    {
        for (int i = 0; i < DicItem.Count; ++i)
        {
            // Values are visited by index in key order, and the list is cleared only after every
            // item has been destroyed.
            TValue Item = DicItem.Values[i];

            if (Item != null)
                Item.Destroy();
        }

        DicItem.Clear();
    }

    //==========================================================================
    protected override void OnDestroy()
    {
        // Stored items are destroyed together with the manager, before the base teardown.
        Remove_All();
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
    public TValue Get(TKey Key)
    {
        return this.GetData_NE(DicItem, Key);
    }

    //==========================================================================
    public IList<TValue> GetList()
    {
        return DicItem.Values;
    }

    //==========================================================================
    public TValue Load(TKey Key, string Path)
    {
        TValue Item = Get(Key);

        if (Item == null)
        {
            // StartInit(true) runs only for an item this call added; an item already stored is
            // returned as it is, and a failed load or a rejected key yields null.
            Item = Add(Resources.Load<TValue>(Path));
            if (Item != null)
            {
                Item.StartInit(true);
            }
        }

        return Item;
    }

    //==========================================================================
    /// <summary>
    /// Item이 등록되어있는지 체크
    /// </summary>
    public bool Exists(TKey Key, string Path)
    {
        if (Key == null)
            return false;

        if (DicItem.ContainsKey(Key))
            return true;

        // The loaded asset is used only to read its key and is not stored.
        TValue Item = Resources.Load<TValue>(Path);

        if (Item == null)
            return false;

        TKey Check = default(TKey);

        if (!OnGetKey(Item, out Check))
            return false;

        return OnCompareKey(Key, Check);
    }
}
