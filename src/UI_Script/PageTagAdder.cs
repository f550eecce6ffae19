using System.Collections.Generic;
using UnityEngine;

namespace UI_Script
{
    /// <summary>
    /// 태그 데이터
    /// </summary>
    [System.Serializable]
    public class TagData
    {
        /// <summary>
        /// 태그 이름
        /// </summary>
        public string TagName;

        /// <summary>
        /// 숫자 값
        /// </summary>
        public int Value;

        /// <summary>
        /// 설명
        /// </summary>
        public string Comment;
    }

    /// <summary>
    /// PageUI 태그 - 라이브러리에서 생성할 때 특정 타입으로 데이터를 추가해줌
    /// </summary>
    public class PageTagAdder : MonoBehaviour
    {
        /// <summary>
        /// Tag list read while the page is generated; the object destroys itself in Awake, so the
        /// data is not available at runtime.
        /// </summary>
        public List<TagData> PageTagInfos = new List<TagData>();

        public void Awake()
        {
            Destroy(gameObject);
        }
    }
}
