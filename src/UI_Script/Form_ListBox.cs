/*
 * Shows a data list as a scrolling grid of panels cloned from OriginForm, each wrapped in a cell
 * object under GridBox. Work and the item methods keep FormList in data order, with IDX equal to
 * list position, and GridRelocation resizes the scroll content to fit the count. In manage mode
 * removed panels are destroyed; otherwise they wait in WaitPool for reuse. Scrolling calls
 * Set_ItemActives, which keeps only a window of VerticalCount lines active, starting two lines
 * before the scrolled offset. OnFirstSequence must run first, since it hooks the scroll view and
 * computes the line height.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>GridLayoutGroup 컴포넌트로 동작할 수 있는 ListBox, 권장 설정 Center / UpperLeft / LowerLeft</summary>
#pragma warning disable CS0108
namespace UI_Script
{
   public class Form_ListBox : UI_Form
   {
      [SerializeField]
      private ScrollRect _ScrollView;
      public ScrollRect ScrollView {
         get { return _ScrollView; }
      }

      [SerializeField]
      private GridLayoutGroup _GridBox;
      public GridLayoutGroup GridBox {
         get { return _GridBox; }
      }

      [SerializeField]
      private UI_Form _OriginForm;
      public UI_Form OriginForm {
         get { return _OriginForm; }
         set {
            // Changing the template recomputes the content width and destroys every panel, pooled
            // ones included.
            if(_OriginForm != value) {
               _OriginForm = value;
               Set_GridBoxInit();
               Clear();
            }
         }
      }

      [SerializeField]
      private RectTransform GridPool;

      /// <summary>
      /// FormList is in display order. WaitPool holds hidden panels for reuse when IsManageMode is
      /// false.
      /// </summary>
      private List<UI_Form> FormList = new List<UI_Form>();
      private Stack<UI_Form> WaitPool = new Stack<UI_Form>();
      public IList<UI_Form> GetFormList {
         get { return FormList; }
      }

      #region 유니티 퍼블릭 함수

      /// <summary>
      /// Passing Relocation false skips the content resize, so a caller adding many items can
      /// resize once at the end.
      /// </summary>
      public void Add_Item(object Data, bool Relocation = true)
      {
         UI_Form _Item = GetNewForm();
         _Item.Work(Data);
         Set_ItemActive( true, _Item );
         FormList.Add( _Item );
         _Item.IDX = FormList.Count - 1;
         if(Relocation) GridRelocation();
      }
      
      public void Insert_Item(int Index, object Data)
      {
         // An index at or past the end appends. A negative index inserts at the front.
         if(FormList.Count <= Index)
         {
            Add_Item( Data, false );
         }
         else
         {
            UI_Form _Item = GetNewForm();
            _Item.Work(Data);
            Set_ItemActive( true, _Item );
            if(Index < 0) Index = 0;
            FormList.Insert( Index, _Item );
            // The new panel's wrapper is the last child of GridBox, so re-stacking from Index
            // moves it into place and renumbers IDX.
            Set_ItemSort( Index );
         }
         GridRelocation();
      }

      public UI_Form Get_Item(int Index)
      {
         if((0 > Index) || (Index >= FormList.Count)) return null;  // 체크
         return FormList[Index];
      }

      public void Remove_Item(int Index, bool Relocation = true)
      {
         UI_Form _Item = Get_Item(Index);
         if(_Item == null) return;

         // Manage mode destroys the cell wrapper and the panel with it. Otherwise the panel is
         // hidden and kept for GetNewForm.
         if(IsManageMode)
         {
            Destroy(_Item.GetParentGameObject);
            FormList.RemoveAt( Index );
         }
         else
         {
            Set_ItemActive( false, _Item );
            WaitPool.Push( _Item );
            FormList.RemoveAt( Index );
         }
         // The items after it move up one place, so their IDX follows.
         for(int i = Index; i < FormList.Count; i++) FormList[i].IDX = i;
         
         if(Relocation) GridRelocation();
      }

      public void Remove_Item(params int[] Index)
      {
         // Indices apply one at a time to the shrinking list, so (1, 2) on [a, b, c, d] removes b
         // and then d.
         for(int i = 0; i < Index.Length; i++)
         {
            Remove_Item(Index[i], false);
         }
         GridRelocation();
      }

      public void Clean()
      {
         // Destroys every panel in use and in the pool through their wrappers, so the content ends
         // with size zero.
         for(int i = 0; i < FormList.Count; i++)
         {
            if(FormList[i] != null)
            {
               Destroy( FormList[i].GetParentGameObject );
            }
         }
         FormList.Clear();
         while(0 < WaitPool.Count)
         {
            UI_Form _Form = WaitPool.Pop();
            if(_Form != null)
            {
               Destroy( _Form.GetParentGameObject );
            }
         }
         WaitPool.Clear();

         GridRelocation();
      }

      public void Set_ItemActive(bool IsActive, int IDX)
      {
         Set_ItemActive(IsActive, Get_Item(IDX));
      }

      public void Set_ItemActive(bool IsActive, params int[] IDX)
      {
         for(int i = 0; i < IDX.Length; i++)
         {
            Set_ItemActive(IsActive, IDX[i]);
         }
      }

      /// <summary>
      /// After sorting, the panels are re-stacked and renumbered so the grid layout shows the new
      /// order.
      /// </summary>
      public void Sort(System.Comparison<UI_Form> SortWork)
      {
         FormList.Sort(SortWork);
         Set_ItemSort();
      }

      public void SetScrollPosition(float Vertical, float Horizontal = 0)
      {
         ScrollView.horizontalNormalizedPosition = Horizontal;
         ScrollView.verticalNormalizedPosition = Vertical;
      }

      public void SetFormTopPosition(int Index)
      {
         // Get_ScrollHeight measures from the top, while vertical position 1 is the top, so the
         // ratio is flipped here.
         ScrollView.verticalNormalizedPosition = 1 - Get_ScrollHeight(Index);
      }

      public void SetFormBottomPosition(int Index)
      {
         // The same ratio is used unflipped, counted from the bottom end at 0.
         ScrollView.verticalNormalizedPosition = Get_ScrollHeight(Index);
      }
      #endregion

      #region 로직 함수
      private void Set_ItemActive(bool IsActive, UI_Form _Item)
      {
         if(_Item == null) return;
         // Switches both the cell wrapper and the panel, unlike Set_ItemActives, which only
         // switches the panel.
         _Item.SetActiveParent( IsActive );
         _Item.SetActive( IsActive );
      }

      private float Get_ScrollHeight(int Index)
      {
         // Index counts from 1, so there are Index − 1 lines above it. With cell 100, spacing 10,
         // content 1100 and viewport 500, Index 3 gives 220 / 600 ≈ 0.367.
         if(Index <= FirstIndex) return 0;
         if(FormList.Count < Index) Index = FormList.Count;
         Index--;

         float ScrollContentSize = ScrollView.content.sizeDelta.y - ScrollView.viewport.rect.height;
         if(ScrollContentSize <= 0) return 0;  // 회피 코드

         return (Index * (GridBox.cellSize.y + GridBox.spacing.y)) / ScrollContentSize;
      }

      private float Get_ScrollWidth(int Index)
      {
         // Mirrors Get_ScrollHeight on the horizontal axis, using cell width, spacing and viewport
         // width.
         if(Index <= FirstIndex) return 0;
         if(FormList.Count < Index) Index = FormList.Count;
         Index--;

         float ScrollContentSize = ScrollView.content.sizeDelta.x - ScrollView.viewport.rect.width;
         if(ScrollContentSize <= 0) return 0;  // 회피 코드

         return (Index * (GridBox.cellSize.x + GridBox.spacing.x)) / ScrollContentSize;
      }
      #endregion

      #region 내부 로직 함수
      [SerializeField]
      private bool IsManageMode = true;

      /// <summary>
      /// Holds the content extent across the constrained axis, set by Set_GridBoxInit.
      /// </summary>
      private float ConstraintRange;
      /// <summary>
      /// Handed to Init of each panel created after Init is called. Existing panels are not
      /// re-initialised.
      /// </summary>
      private object InitObj;

      public int SyncCount;
      /// <summary>
      /// When false, Work returns after its checks without syncing panels.
      /// </summary>
      public bool IsSyncFomCreate = true;

      private IEnumerator MANAGE_FORM;

      /// <summary>
      /// Holds the number of lines kept active, copied from VerticalCount in OnFirstSequence.
      /// </summary>
      private int ActiveCount;
      private const int FirstIndex = 1;

      public int VerticalCount = 6;
      private float ItemHeight;
      /// <summary>
      /// Set to two line heights. The active window starts this far before the scrolled offset.
      /// </summary>
      private float Interval;
      /// <summary>
      /// Holds the first active line from the last window check. Work reads it to activate panels
      /// without waiting for a scroll.
      /// </summary>
      private int LastLineNumber;

      private float LastScrollPosY;
      private WaitForEndOfFrame _wfeof = new WaitForEndOfFrame();

      // A line holds one item, or a whole row with a fixed column count.
      private int LineItemCount {
         get { return (GridBox.constraint == GridLayoutGroup.Constraint.FixedColumnCount) ? GridBox.constraintCount : 1; }
      }
      #endregion

      #region 유니티 내부 로직 함수
      // ScrollEvent, 스크롤 업 / 다운 중 프레임을 줄이기 위해 현재 페이지에 대한 Active 체크 및 컨트롤
      private void Set_ItemActives(bool Refresh = false)
      {
         int LineNumber;
         if(GridBox.transform.localPosition.y < Interval) LineNumber = FirstIndex - 1;
         else
         {
            float Position = GridBox.transform.localPosition.y - Interval;
            // With line height 110, content moved up by 550 gives (550 − 220) / 110 = 3.
            LineNumber = (int)(Position / ItemHeight);
            if(LineNumber < FirstIndex - 1) LineNumber = FirstIndex - 1;
         }

         // Panels are toggled only when the first line changes or Refresh is set, not on every
         // scroll event.
         if((LastLineNumber != LineNumber) || Refresh)
         {
            LastLineNumber = LineNumber;
            for(int i = 0; i < FormList.Count; i++)
            {
               // Only the panel is toggled. Its cell wrapper stays active, so the grid keeps the
               // slot and the layout does not shift.
               if((LineNumber * LineItemCount <= i) && (i < (LineNumber + ActiveCount) * LineItemCount)) FormList[i].SetActive( true );
               else FormList[i].SetActive( false );
            }
         }
      }

      // 아이템 순서 변경, (삭제 / 추가 / 순서 변경) 시 순서 변경
      private void Set_ItemSort(int SortStart = 0)
      {
         // The layout group is off while children move and on again after, so it lays out only the
         // final order.
         GridBox.enabled = false;

         // The items from SortStart on go behind the earlier ones, in list order.
         for(int i = SortStart; i < FormList.Count; i++)
         {
            FormList[i].IDX = i;
            FormList[i].SetAsLastSiblingParent();
         }
         
         Set_ItemActives( true );

         GridBox.enabled = true;
      }
      #endregion

      protected override void OnFirstSequence()
      {
         // Without both references, setup stops here and the line height stays zero.
         if((ScrollView == null) || (GridBox == null)) return;
         ScrollView.gameObject.SetActive( true );
         // The grid itself becomes the scroll content, so GridRelocation sizes what the scroll
         // view moves.
         ScrollView.content = GetRectTransform( GridBox.transform );
         ScrollView.onValueChanged.AddListener( delegate(Vector2 vec2) {
            Set_ItemActives();
         });

         ActiveCount = VerticalCount;
         ItemHeight = GridBox.cellSize.y + GridBox.spacing.y;
         Interval = ItemHeight * 2;

         GridBox.gameObject.SetActive( true );
         Set_GridBoxInit();

         OnEnableEvent = delegate(object sender) {
            // 이벤트
         };

         OnDisableEvent = delegate(object sender) {
            // 이벤트
            StopCoroutine( ref MANAGE_FORM );
            LastScrollPosY = ScrollView.verticalNormalizedPosition;
         };
      }

      #region 인터페이스 오버라이딩

      public override void Init(object sender)
      {
         InitObj = sender;
      }

      public override void Init<Type>(Type sender)
      {
         InitObj = sender;
      }

      public override void Work<Type, Form>(IList<Type> sender)
      {
         // OriginForm must be of the Form type parameter. Otherwise, or without a grid, the call
         // does nothing.
         if(!TypeCheck<Form>( OriginForm )) return;
         if(GridBox == null) return;
         // IList 객체가 Null이나 존재하지 않을 경우 지워버림
         if(!ICollectionCheck<Type>( sender )) { Clear(); return; }

         if(IsSyncFomCreate)
         {
            // 즉시 동기화
            if(IsManageMode)
            {
               // Manage mode trims from the end by destroying panels and grows with fresh clones.
               // The panels are filled in the loop below.
               int Gap = Mathf.Abs(FormList.Count - sender.Count);

               if(sender.Count < FormList.Count)
               {
                  for(int i = 0; i < Gap; i++)
                  {
                     Remove_Item( FormList.Count - 1, false );
                  }
               }
               else if(sender.Count > FormList.Count)
               {
                  for(int i = 0; i < Gap; i++)
                  {
                     CreateForm();
                  }
               }
            }
            else
            {
               int Gap = Mathf.Abs(FormList.Count - sender.Count);

               if(sender.Count < FormList.Count)
               {
                  for(int i = 0; i < Gap; i++)
                  {
                     Remove_Item( FormList.Count - 1, false );
                  }
               }
               else if(sender.Count > FormList.Count)
               {
                  for(int i = 0; i < Gap; i++)
                  {
                     // Growth here reuses pooled panels first. They are not yet filled or active.
                     FormList.Add( GetNewForm() );
                  }
               }
            }
            
            if(LastLineNumber < 0) LastLineNumber = 0;
            for(int i = 0; i < FormList.Count; i++)
            {
               if(FormList[i] == null) continue;
               FormList[i].IDX = i;
               // Each panel gets the item at its own index, so FormList and sender must have equal
               // length by now.
               FormList[i].Work( sender[i] );
               FormList[i].SetActiveParent( true ); // Pool 에서 꺼냈을 때 부모가 꺼져있을 수도 있으니 부모도 설정

               if((LastLineNumber * LineItemCount <= i) && (i < (LastLineNumber + ActiveCount) * LineItemCount)) FormList[i].SetActive( true );
               else FormList[i].SetActive( false );
            }

            GridRelocation();
         }
      }

      public override void Clear()
      {
         Clean();
      }

      #endregion

      private void Set_GridBoxInit()
      {
         switch(GridBox.constraint)
         {
         case GridLayoutGroup.Constraint.FixedColumnCount: // 가로 Column Fix
            // With 3 columns, cell width 100 and spacing 10, the content is 330 wide.
            ConstraintRange = (GridBox.cellSize.x + GridBox.spacing.x) * GridBox.constraintCount;  
            break;
         case GridLayoutGroup.Constraint.FixedRowCount: // 세로 Row Fix
            ConstraintRange = (GridBox.cellSize.y + GridBox.spacing.y) * GridBox.constraintCount;
            break;
         case GridLayoutGroup.Constraint.Flexible:
            // Flexible is treated as a single column one cell wide.
            ConstraintRange = GridBox.cellSize.x + GridBox.spacing.x;  // 가로 Column Fix
            break;
         }
         // 기본 세로
      }

      private void GridRelocation()
      {
         if(FormList.Count == 0) ScrollView.content.sizeDelta = Vector2.zero;
         else
         {
            Vector2 SizeDelta = ScrollView.content.sizeDelta;
            int ListCount = FormList.Count;
            // Lines are rounded up: 7 items over 3 columns make 3 lines, each a cell plus spacing
            // tall.
            int ItemCount = ListCount / GridBox.constraintCount;
            int SubItemCount = ListCount % GridBox.constraintCount;
            if(0 < SubItemCount) ItemCount++;

            switch(GridBox.constraint)
            {
            case GridLayoutGroup.Constraint.FixedColumnCount: // 가로 Fix
               SizeDelta.x = ConstraintRange;
               SizeDelta.y = ItemCount * (GridBox.cellSize.y + GridBox.spacing.y);
               break;
            case GridLayoutGroup.Constraint.FixedRowCount: // 세로 Fix
               SizeDelta.x = ItemCount * (GridBox.cellSize.x + GridBox.spacing.x);
               SizeDelta.y = ConstraintRange;
               break;
            case GridLayoutGroup.Constraint.Flexible:
               SizeDelta.x = ConstraintRange;
               SizeDelta.y = ListCount * (GridBox.cellSize.y + GridBox.spacing.y);
               break;
            }

            ScrollView.content.sizeDelta = SizeDelta;
         }
      }


      private int Get_ActiveFormCount()
      {
         int Count = 0;
         for(int i = 0; i < FormList.Count; i++)
         {
            // Counts panels whose own object is active, so panels outside the scroll window are
            // not counted.
            if(FormList[i].gameObject.activeSelf)
            {
               Count++;
            }
         }
         return Count;
      }

      private void CreateForm()
      {
         FormList.Add(CreateFormWork());
      }

      private UI_Form CreateFormWork()
      {
         // 부모 Form 추가
         GameObject _ParantForm = new GameObject();
         // The wrapper is named after the index it will get when appended, since the caller adds
         // the panel afterwards.
         _ParantForm.name = "Form_ListItem" + FormList.Count;
         RectTransform _ParantRect = _ParantForm.AddComponent<RectTransform>();
         _ParantRect.sizeDelta = GridBox.cellSize;
         _ParantRect.SetParent( GridBox.transform, false );
         _ParantRect.localScale = Vector3.one;


         // CreateForm
         UI_Form _NewForm = InstantiateComponent<UI_Form>(OriginForm, OriginForm.name);
         _ParantRect.pivot = _NewForm.UITransform.pivot;
         _NewForm.IsParent = this;
         _NewForm.transform.SetParent(_ParantRect.transform, false);
         _NewForm.UITransform.sizeDelta = GridBox.cellSize;
         _NewForm.transform.localScale = Vector3.one;
         _ParantRect.anchoredPosition = _NewForm.UITransform.anchoredPosition = Vector2.zero;
         // The panel is anchored at the top centre of its wrapper with zero offset and takes the
         // cell size.
         _ParantRect.anchorMax = _NewForm.UITransform.anchorMax = _NewForm.UITransform.anchorMin = new Vector2(0.5f, 1);

         // New panels are initialised with the last Init value, or null before any Init call.
         _NewForm.Init( InitObj );
         return _NewForm;
      }

      /// <summary>새로운 폼 인터페이스 받아오기, 반환된 형식에 따라 사용해야 함</summary>
      /// <param name="NewForm">폼 인터페이스</param>
      /// <returns>참이면 인터페이스 받아온 것이고, 거짓이면 풀링 된 것임</returns>
      private bool GetNewForm(out UI_Form NewForm)
      {
         // Manage mode never reads the pool, so every call there builds a new clone.
         if(IsManageMode || WaitPool.Count < 1)
         {
            NewForm = CreateFormWork();
            return true;
         }
         NewForm = WaitPool.Pop();
         // A pooled panel keeps its old place among the siblings; it comes back at the end.
         NewForm.SetAsLastSiblingParent();
         return false;
      }

      private UI_Form GetNewForm()
      {
         UI_Form NewForm;
         GetNewForm(out NewForm);
         return NewForm;
      }

      /// <summary>Active 된 페이지의 폼을 관리하는 코루틴</summary>
      /// <param name="_SyncCount">
      /// 0 보다 작을 경우 : 1프레임당 1개씩
      /// 0일 경우 : 1프레임으로 끝
      /// 1보다 큰 경우 : 설정된 값 개수 만큼 프레임을 넘겨가며 최종 동기화
      /// </param>
      private IEnumerator CO_MANAGE_FORM<Type>(int _SyncCount, IList<Type> InfoList)
      {
         // Slots that exist on both sides are filled first. Growth or trimming follows.
         int _displayCount = (FormList.Count < InfoList.Count) ? (FormList.Count) : (InfoList.Count);
         int StartCount = FormList.Count;

         for(int i = 0; i < _displayCount; i++)
         {
            FormList[i].IDX = i;
            FormList[i].Work( InfoList[i] );
            FormList[i].SetActiveParent( true );
            // Items up to and including index _SyncCount are filled in one frame, then the
            // coroutine waits a frame per item. So _SyncCount 3 fills items 0 to 3 before the
            // first wait.
            if(_SyncCount <= i) yield return null;
         }

         if(IsManageMode)
         {
            int _workCount = Mathf.Abs( FormList.Count - InfoList.Count );

            // 폼 개수 줄이기
            if(InfoList.Count < FormList.Count)
            {
               for(int i = 0; i < _workCount; i++)
               {
                  Remove_Item( FormList.Count - 1, false );
               }
               GridRelocation();
            }
            // 폼 개수 늘리기
            else if(InfoList.Count > FormList.Count)
            {
               int RelocationCount = 0;
               for(int i = 0; i < _workCount; i++)
               {
                  CreateForm();
                  if(i < FormList.Count)
                  {
                     // When growing, _displayCount equals the starting panel count, so _index is
                     // the panel just created.
                     int _index = _displayCount + i;
                     FormList[_index].IDX = _index;
                     FormList[_index].Work( InfoList[_index] );
                     FormList[_index].SetActiveParent( true );
                  }
                  // Creation runs without waiting until the total nears _SyncCount. With 4 panels
                  // and _SyncCount 10, waits start at i = 6.
                  if((_SyncCount - StartCount) <= i)
                  {
                     // Integer division makes this change only when a full new line appears. With
                     // 3 columns, counts 3 to 5 give 2 and 6 gives 4, so content is resized once
                     // per line.
                     int NowRelocation = FormList.Count / GridBox.constraintCount * 2;
                     if(RelocationCount != NowRelocation) { GridRelocation(); RelocationCount = NowRelocation; }
                     yield return _wfeof;
                  }
               }

               GridRelocation();
            }
         }
         else
         {
            int _workCount = Mathf.Abs( FormList.Count - InfoList.Count );

            // 폼 개수 줄이기
            if(InfoList.Count < FormList.Count)
            {
               for(int i = 0; i < _workCount; i++)
               {
                  Remove_Item( FormList.Count - 1, false );
               }
               GridRelocation();
            }
            // 폼 개수 늘리기
            else if(InfoList.Count > FormList.Count)
            {
               int RelocationCount = 0;
               for(int i = 0; i < _workCount; i++)
               {
                  UI_Form NewForm;
                  bool IsNew = GetNewForm(out NewForm);
                  FormList.Add( NewForm );

                  if(i < FormList.Count)
                  {
                     int _index = _displayCount + i;
                     FormList[_index].IDX = _index;
                     FormList[_index].Work( InfoList[_index] );
                     FormList[_index].SetActiveParent( true );
                  }
                  if((_SyncCount - StartCount) <= i)
                  {
                     int NowRelocation = FormList.Count / GridBox.constraintCount * 2;
                     if(RelocationCount != NowRelocation) { GridRelocation(); RelocationCount = NowRelocation; }
                     // A freshly built panel waits for the end of frame. A pooled one waits only
                     // for the next frame.
                     yield return IsNew ? _wfeof : null;
                  }
               }

               GridRelocation();
            }
         }

         // Once syncing ends, the visible window is reapplied so panels outside it are hidden.
         Set_ItemActives( true );
      }
   }
}
