using System.Collections.Generic;

namespace PM_Data
{
    /// <summary>
    /// 그룹 핸들링
    /// </summary>
    /// <typeparam name="Item">some</typeparam>
    public class Group<Item>
    {
        //Key
        public int GroupKey;
        //데이터
        public SortedList<int, Item> SortedGroup = new SortedList<int, Item>();
    }

    /// <summary>
    /// 그룹 핸들링
    /// </summary>
    /// <typeparam name="Item">some</typeparam>
    /// <typeparam name="Key">key</typeparam>
    public class Group<Key, Item>
    {
        //Key
        public Key GroupKey;
        //데이터
        public SortedList<Key, Item> SortedGroup = new SortedList<Key, Item>();
    }
    /// <summary>
    /// 그룹 핸들링
    /// </summary>
    /// <typeparam name="Item">some</typeparam>
    /// <typeparam name="GKey">Group Key</typeparam>
    /// <typeparam name="DKey">Data Key</typeparam>
    public class Group<GKey, DKey, Item>
    {
        //Key
        public GKey GroupKey;
        //데이터
        public SortedList<DKey, Item> SortedGroup = new SortedList<DKey, Item>();
    }
}
