using System.Collections.Generic;
using UnityEngine;

namespace UI_Script
{
    /// <summary>
    /// 다국어 텍스트 철 관리해주는 스크립트
    /// 
    /// 사용법
    ///     - MonoSingleton<LabelManager>.instance.시스템당 딱 한 번만 등록 해주면 된다.
    /// </summary>
    public class LabelManager : MonoSingleton<LabelManager>
    {
        /// <summary>
        /// Enum과 Text를 등록해준다.
        /// </summary>
        [SerializeField] private TextInfo[] LocalTexts;

        /// <summary>
        /// 국가 코드
        /// </summary>
        private E_CountryCode _CountryCode;

        /// <summary>
        /// 로컬 문구 리스트 
        /// </summary>
        private SortedList<E_CountryCode, SortedList<int, string>> DicLocalTexts = new SortedList<E_CountryCode, SortedList<int, string>>();

        /// <summary>
        /// 글로벌 라벨 관리 
        /// </summary>
        private SortedList<int, UI_LabelListener> DicGlobalLabel = new SortedList<int, UI_LabelListener>();

        /// <summary>
        /// 라벨 관리
        /// </summary>
        private SortedList<int, UI_LabelListener> DicLabel = new SortedList<int, UI_LabelListener>();

        /// <summary>
        /// 후처리
        /// </summary>
        public GetTextHandler<int, E_CountryCode, string> Get_TextEvent;

        /// <summary>
		/// OnInit 오버라이딩
		/// </summary>
		/// <param name="Argument"> 변수 </param>
        protected override void OnInit(object Argument)
        {
            //전역형 언어 체크
            if (this.TypeCheck<E_CountryCode>(Argument))
            {
                // The language is taken only when the init argument is an E_CountryCode; otherwise
                // the field keeps its default value.
                _CountryCode = (E_CountryCode)Argument;
            }

            //로컬 텍스트
            Set_LocalText();
        }

        /// <summary>
        /// 로컬 텍스트를 설정한다.
        /// </summary>
        private void Set_LocalText()
        {
            // Builds a language -> (label number -> text) table from the inspector data, skipping
            // null entries and empty texts.
            if (this.ICollectionCheck(LocalTexts))
            {
                for (int i = 0; i < LocalTexts.Length; i++)
                {
                    TextInfo Info = LocalTexts[i];
                    if (Info == null)
                    {
                        continue;
                    }

                    if (!this.ICollectionCheck(Info.TextArray))
                    {
                        continue;
                    }

                    for (int j = 0; j < Info.TextArray.Length; j++)
                    {
                        CountryTextInfo LocalText = Info.TextArray[j];
                        if (LocalText == null)
                        {
                            continue;
                        }

                        if (string.IsNullOrEmpty(LocalText.Text))
                        {
                            continue;
                        }

                        // Creates the per-language table the first time that language appears.
                        SortedList<int, string> DicLocal = this.GetData_NE(DicLocalTexts, LocalText.Language);
                        if (DicLocal == null)
                        {
                            DicLocal = new SortedList<int, string>();
                            DicLocalTexts.Add(LocalText.Language, DicLocal);
                        }

                        // On a repeated label number within one language the first text wins and
                        // later ones are dropped silently.
                        if (!DicLocal.ContainsKey(Info.Number))
                        {
                            DicLocal.Add(Info.Number, LocalText.Text);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 라벨을 추가
        /// </summary>
        /// <param name="HashCode"> HashKey </param>
        /// <param name="LabelListener"> 등록시킬 인스턴스 </param>
        public bool Add_Label(int HashCode, UI_LabelListener LabelListener)
        {
            // Null listeners are refused and report false.
            if (LabelListener == null)
            {
                return false;
            }

            // Global and normal labels live in separate tables, so the same HashCode can be
            // registered once in each.
            SortedList<int, UI_LabelListener> Dics = LabelListener.IsGlobal ? DicGlobalLabel : DicLabel;
            // A second listener with a HashCode already present is not added, and false is
            // returned.
            if (!Dics.ContainsKey(HashCode))
            {
                Dics.Add(HashCode, LabelListener);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 라벨을 제거 
        /// </summary>
        /// <param name="HashCode"> HashKey </param>
        ///<param name="IsGlobal"> Global인지 </param>
        public void Remove_Label(int HashCode, bool IsGlobal = false)
        {
            // IsGlobal must match the value used when the label was added, or the entry stays
            // registered.
            SortedList<int, UI_LabelListener> Dics = IsGlobal ? DicGlobalLabel : DicLabel;
            if (Dics.ContainsKey(HashCode))
            {
                Dics.Remove(HashCode);
            }
        }

        /// <summary>
        /// 라벨 문구 모두 제거
        /// </summary>
        public void Remove_All()
        {
            // Only normal labels are cleared; global labels survive until RemoveGlobal_All is
            // called.
            DicLabel.Clear();
        }

        /// <summary>
        /// Global 라벨 문구 모두 제거
        /// </summary>
        public void RemoveGlobal_All()
        {
            DicGlobalLabel.Clear();
        }

        /// <summary>
        /// 등록시킨 라벨의 문구를 업데이트 시킨다.
        /// </summary>
        public void Set_UpdateLabel()
        {
            //글로벌 라벨
            for (int i = 0; i < DicGlobalLabel.Count; i++)
            {
                // Global labels are refreshed before normal ones.
                if (DicGlobalLabel.Values[i] == null)
                {
                    continue;
                }
                DicGlobalLabel.Values[i].Set_Update();
            }

            //라벨
            for (int i = 0; i < DicLabel.Count; i++)
            {
                if (DicLabel.Values[i] == null)
                {
                    continue;
                }
                DicLabel.Values[i].Set_Update();
            }
        }

        /// <summary>
        /// 문자 호출 - TextEvent 관련
        /// </summary>
        /// <param name="Key">숫자</param>
        /// <returns></returns>
        public string Get_Text(int Key)
        {
            // Without a Get_TextEvent handler every lookup returns an empty string.
            return Get_TextEvent == null ? string.Empty : Get_TextEvent(Key, CountryCode);
        }

        /// <summary>
        /// 국가 코드
        /// </summary>
        public E_CountryCode CountryCode
        {
            get { return _CountryCode; }
            set
            {
                // Setting the same code again skips the refresh of all labels.
                if (_CountryCode == value)
                {
                    return;
                }

                _CountryCode = value;
                Set_UpdateLabel();
            }
        }

        /// <summary>
        /// 로컬 문구 호출
        /// </summary>
        /// <param name="Key"></param>
        /// <returns></returns>
        public string Get_LocalText(int Key)
        {
            // Uses the device system language, not CountryCode, so the player's chosen language
            // does not affect local texts.
            E_CountryCode CurrCountryCode = G_Language.Get_CountryCode(Application.systemLanguage);
            string Str = string.Empty;
            if (Get_LocalText(Key, CurrCountryCode, out Str))
            {
                return Str;
            }
            else
            {
                // Falls back to International text when the system language has no entry for this
                // key; empty string if neither has it.
                if (CurrCountryCode != E_CountryCode.International && Get_LocalText(Key, E_CountryCode.International, out Str))
                {
                    return Str;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 로컬 문구 호출
        /// </summary>
        /// <param name="IDX">Key</param>
        /// <param name="CountryCode">국가</param>
        /// <param name="Text">문구</param>
        /// <returns></returns>
        private bool Get_LocalText(int IDX, E_CountryCode CountryCode, out string Text)
        {
            Text = string.Empty;
            SortedList<int, string> DicLocal = this.GetData_NE(DicLocalTexts, CountryCode);
            if (DicLocal == null)
            {
                return false;
            }

            if (DicLocal.ContainsKey(IDX))
            {
                // International entries are read with GetData and other languages with GetData_NE;
                // the key is already known to exist here.
                Text = (CountryCode == E_CountryCode.International) ? this.GetData(DicLocal, IDX) : this.GetData_NE(DicLocal, IDX);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 텍스트 Handler
        /// </summary>
        /// <typeparam name="TKey">KeyPos Type</typeparam>
        /// <typeparam name="TKeySecond">SecondKeyPos Type</typeparam>
        /// <typeparam name="TValue">Return Type</typeparam>
        /// <param name="Key">KeyPos</param>
        /// <param name="KeySecond">SecondKeyPos</param>
        /// <returns></returns>
        public delegate TValue GetTextHandler<TKey, TKeySecond, TValue>(TKey Key, TKeySecond KeySecond) where TValue : class;
    }

    /// <summary>
    /// 텍스트 정보
    /// </summary>
    [System.Serializable]
    public class TextInfo
    {
        [SerializeField] private string TextDesc;
        [SerializeField] private int _Number;
        public CountryTextInfo[] TextArray;

        /// <summary>
        /// 라벨 번호
        /// </summary>
        public int Number
        {
            get { return _Number; }
        }
    }

    /// <summary>
    /// 국가별 텍스트 정보
    /// </summary>
    [System.Serializable]
    public class CountryTextInfo
    {
        [SerializeField] private E_CountryCode CountryCode;
        [SerializeField] private string _Text;

        /// <summary>
        /// 언어 
        /// </summary>
        public E_CountryCode Language { get { return CountryCode; } }

        /// <summary>
        /// 문구
        /// </summary>
        public string Text { get { return _Text.Replace("\\r", "\r").Replace("\\n", "\n"); } }
    }
}
