/*
 * Lays out child panels as a stack, sizing its own rect to enclose them. With OtherSideMaxCount 1
 * it forms one line; otherwise it forms lines of at most that many panels. AddForm places each new
 * panel from the current size without moving earlier ones. GridRelocation recomputes every
 * position and the size from scratch. Vertical stacking runs along negative y and horizontal along
 * positive x, and the inverse flags flip those signs. Removing a panel does not reposition the
 * others; GridRelocation does that when called.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI_Script
{
   // 삭제시 메모리 릭 주의!!! 주의!!!
   // 인스펙터에서 Pivot 및 Anchor 설정까지만 하고 갖다 쓸 것.
   public class Form_StackPanel : UI_Form
   {
      #region 설정 속성
      [SerializeField]
      private bool _HorizentalInverse;
      public bool HorizentalInverse {
         get { return _HorizentalInverse; }
         set { _HorizentalInverse = value; }
      }

      [SerializeField]
      private bool _VerticalInverse;
      public bool VerticalInverse {
         get { return _VerticalInverse; }
         set { _VerticalInverse = value; }
      }

      [SerializeField]
      private Direction _UseDirection = Direction.Vertical;
      public Direction UseDirection {
         get { return _UseDirection; }
         set { _UseDirection = value; }
      }

      [SerializeField]
      private int _OtherSideMaxCount = 1;  // 최소 1
      public int OtherSideMaxCount {
         get { return _OtherSideMaxCount; }
         // Zero or less becomes 1, which selects the single-line layout.
         set { _OtherSideMaxCount = ((value <= 0) ? (1) : (value)); }
      }

      [SerializeField]
      private Vector2 _FormMargin = new Vector2();
      public Vector2 FormMargin {
         get { return _FormMargin; }
         set { _FormMargin = value; }
      }
      #endregion

      /// <summary>
      /// Holds the panels in placement order, which the positions follow.
      /// </summary>
      private List<UI_Form> _NowForm = new List<UI_Form>();
      public List<UI_Form> NowForm {
         get { return _NowForm; }
      }
      public int NowFormCount {
         get { return NowForm.Count; }
      }

      #region 유니티 전용 함수
      protected override void OnFirstSequence()
      {
         // 아직 data set 된게 없으니 처리할 내용이 없음
      }
      #endregion

      #region 사용자 정의 함수
      private void SetSingleColumn()
      {
         Vector2 SizeDelta = Vector2.zero;

         if(UseDirection == Direction.Horizental)
         {
            for(int i = 0; i < NowForm.Count; i++)
            {
               Vector2 VectorSize = Vector2.zero;
               VectorSize.x = (HorizentalInverse) ? (-SizeDelta.x) : (SizeDelta.x);
               VectorSize.y = 0;
               // Each panel sits at the running length. Widths 100 and 50 with margin 10 go to x 0
               // and 110, and the stack ends 160 wide once the trailing margin is removed.
               NowForm[i].UITransform.localPosition = VectorSize;

               VectorSize = NowForm[i].UITransform.sizeDelta;
               SizeDelta.x += VectorSize.x + FormMargin.x;
               if(SizeDelta.y < VectorSize.y) SizeDelta.y = VectorSize.y;
            }
            SizeDelta.x -= FormMargin.x;
         }
         else
         {
            for(int i = 0; i < NowForm.Count; i++)
            {
               Vector2 VectorSize = Vector2.zero;
               VectorSize.x = 0;
               // Stacks downward by default: heights 40 and 60 with margin 5 put the panels at y 0
               // and −45.
               VectorSize.y = (VerticalInverse) ? (SizeDelta.y) : (-SizeDelta.y);
               NowForm[i].UITransform.localPosition = VectorSize;

               VectorSize = NowForm[i].UITransform.sizeDelta;
               if(SizeDelta.x < VectorSize.x) SizeDelta.x = VectorSize.x;
               SizeDelta.y += VectorSize.y + FormMargin.y;
            }
            // GridRelocation returns early on an empty list, so this subtraction always follows at
            // least one panel.
            SizeDelta.y -= FormMargin.y;
         }
         UITransform.sizeDelta = SizeDelta;
      }


      private void SetMultiColumn()
      {
         Vector2 SizeDelta = Vector2.zero;
         
         int Index = 0;
         // Lines are rounded up: 5 panels with at most 2 per line make 3 lines.
         int TotalColumnCount = NowFormCount / OtherSideMaxCount;
         if(0 < NowFormCount % OtherSideMaxCount) TotalColumnCount++;

         if(UseDirection == Direction.Horizental)
         {
            for(int i = 0; i < TotalColumnCount; i++)    // Column
            {
               Vector2 InitSize = Vector2.zero;
               // In horizontal mode, each column stacks up to OtherSideMaxCount panels vertically
               // and takes its widest panel's width.
               for(int j = 0; j < OtherSideMaxCount; j++)  // Row
               {
                  // The last column may be short.
                  if(NowForm.Count <= Index) break;

                  Vector2 VectorSize = Vector2.zero;
                  VectorSize.x = (HorizentalInverse) ? (-SizeDelta.x) : (SizeDelta.x );
                  VectorSize.y = (VerticalInverse) ? (InitSize.y) : (-InitSize.y);
                  NowForm[Index].UITransform.localPosition = VectorSize;

                  VectorSize = NowForm[Index].UITransform.sizeDelta;
                  if(InitSize.x < VectorSize.x) InitSize.x = VectorSize.x;
                  InitSize.y += VectorSize.y + FormMargin.y;
                  Index++;
               }

               SizeDelta.x += InitSize.x + FormMargin.x;
               if(SizeDelta.y < InitSize.y) SizeDelta.y = InitSize.y;
            }
            // Both totals carry a trailing margin, which is removed here on each axis.
            SizeDelta -= FormMargin;
         }
         else
         {
            for(int i = 0; i < TotalColumnCount; i++)    // Column
            {
               Vector2 InitSize = Vector2.zero;
               // In vertical mode, each row lays up to OtherSideMaxCount panels side by side, and
               // rows stack by their tallest panel.
               for(int j = 0; j < OtherSideMaxCount; j++)  // Row
               {
                  if(NowForm.Count <= Index) break;

                  Vector2 VectorSize = Vector2.zero;
                  VectorSize.x = (HorizentalInverse) ? (-InitSize.x) : (InitSize.x);
                  VectorSize.y = (VerticalInverse) ? (SizeDelta.y) : (-SizeDelta.y);
                  NowForm[Index].UITransform.localPosition = VectorSize;

                  VectorSize = NowForm[Index].UITransform.sizeDelta;
                  if(InitSize.y < VectorSize.y) InitSize.y = VectorSize.y;
                  InitSize.x += VectorSize.x + FormMargin.x;
                  Index++;
               }

               SizeDelta.y += InitSize.y + FormMargin.y;
               if(SizeDelta.x < InitSize.x) SizeDelta.x = InitSize.x;
            }
            SizeDelta -= FormMargin;
         }
         UITransform.sizeDelta = SizeDelta;
      }
      
      /// <summary>
      /// Places one new panel after the current size, with no full relayout; positions depend on
      /// the panel size set by earlier calls, which has no trailing margin (as after a relayout).
      /// </summary>
      private void AddSingleColumn(UI_Form AddForm)
      {
         Vector2 AddSize = AddForm.UITransform.sizeDelta;
         Vector2 RootSize = UITransform.sizeDelta;
         Vector2 VectorSize = Vector2.zero;

         if(UseDirection == Direction.Horizental)
         {
            // NowFormCount still excludes the new panel, so a margin is added only when a panel
            // comes before it.
            if(0 < NowFormCount) RootSize.x += FormMargin.x;
            VectorSize.x = (HorizentalInverse) ? (-RootSize.x) : (RootSize.x);
            VectorSize.y = 0;
            RootSize.x += AddSize.x;
            if(RootSize.y < AddSize.y) RootSize.y = AddSize.y;
         }
         else
         {
            if(0 < NowFormCount) RootSize.y += FormMargin.y;
            VectorSize.x = 0;
            VectorSize.y = (VerticalInverse) ? (RootSize.y) : (-RootSize.y);
            if(RootSize.x < AddSize.x) RootSize.x = AddSize.x;
            RootSize.y += AddSize.y;
         }

         AddForm.UITransform.localPosition = VectorSize;

         UITransform.sizeDelta = RootSize;
      }

      private void AddMultiColum(UI_Form AddForm)
      {
         Vector2 AddSize = AddForm.UITransform.sizeDelta;
         Vector2 RootSize = UITransform.sizeDelta;
         Vector2 VectorSize = Vector2.zero;
         // Counts the panels already in the last, unfilled line. A count of 0 means the new panel
         // opens a new line.
         int SubItemCount = NowFormCount % OtherSideMaxCount;

         if(UseDirection == Direction.Horizental)
         {
            if(0 < SubItemCount)
            {
               // The stored position already carries the inverse sign.
               VectorSize.x = NowForm[NowFormCount - 1].UITransform.anchoredPosition.x;
               
               // The new panel goes past the panels already in this column, offset by their
               // heights plus margins, upward when VerticalInverse is set.
               for(int i = (NowFormCount - SubItemCount); i < NowFormCount; i++)
               {
                  VectorSize.y -= (VerticalInverse) ?
                     (-(NowForm[i].UITransform.sizeDelta.y + FormMargin.y)) :
                     ( NowForm[i].UITransform.sizeDelta.y + FormMargin.y);
               }

               // The panel's own size grows only if the new panel reaches past its current edge.
               float Height = Mathf.Abs(VectorSize.y) + AddSize.y;
               if(RootSize.y < Height) RootSize.y = Height;
               float Width = Mathf.Abs(VectorSize.x) + AddSize.x;
               if(RootSize.x < Width) RootSize.x = Width;
            }
            else
            {
               // A new column starts one margin after the current width, at y 0.
               if(0 < NowFormCount) RootSize.x += FormMargin.x;
               VectorSize.x = (HorizentalInverse) ? (-RootSize.x) : (RootSize.x);
               VectorSize.y = 0;
               RootSize.x += AddSize.x;
               if(RootSize.y < AddSize.y) RootSize.y = AddSize.y;
            }
         }
         else
         {
            if(0 < SubItemCount)
            {
               // The new panel goes beside the panels in this row, offset by their widths plus
               // margins, leftward when HorizentalInverse is set.
               for(int i = (NowFormCount - SubItemCount); i < NowFormCount; i++)
               {
                  VectorSize.x += (HorizentalInverse) ?
                     (-(NowForm[i].UITransform.sizeDelta.x + FormMargin.x)) :
                     ( NowForm[i].UITransform.sizeDelta.x + FormMargin.x);
               }
               VectorSize.y = NowForm[NowFormCount - 1].UITransform.anchoredPosition.y;

               float Width = Mathf.Abs(VectorSize.x) + AddSize.x;
               if(RootSize.x < Width) RootSize.x = Width;
               float Height = Mathf.Abs(VectorSize.y) + AddSize.y;
               if(RootSize.y < Height) RootSize.y = Height;
            }
            else
            {
               // A new row starts one margin past the current height, at x 0.
               if(0 < NowFormCount) RootSize.y += FormMargin.y;
               VectorSize.x = 0;
               VectorSize.y = (VerticalInverse) ? (RootSize.y) : (-RootSize.y);
               if(RootSize.x < AddSize.x) RootSize.x = AddSize.x;
               RootSize.y += AddSize.y;
            }
         }

         AddForm.UITransform.localPosition = VectorSize;
         UITransform.sizeDelta = RootSize;
      }

      /// <summary>
      /// NewForm 넣기
      /// </summary>
      /// <param name="AddForm">넣고싶은 폼</param>
      /// <param name="SetParant">넣고싶은 폼에 IsParent를 가져다 쓰겠냐</param>
      public void AddForm(UI_Form AddForm, bool SetParant = true)
      {
         // A panel already in the stack is ignored, so it is never placed twice.
         if(NowForm.Contains( AddForm )) return;
         AddForm.transform.SetParent( transform );
         AddForm.transform.localScale = Vector3.one;  // 로컬 스케일 포맷 (Pool에서 넣어주는 경우를 대비)
         // The panel takes this stack's IsParent rather than the stack itself.
         if(SetParant) AddForm.IsParent = this.IsParent;

         // Placing must come before adding to NowForm, since the Add methods count only panels
         // already present.
         if(OtherSideMaxCount == 1) AddSingleColumn( AddForm );
         else AddMultiColum( AddForm );

         AddForm.SetActive( true );
         NowForm.Add( AddForm );
      }

      public void RemoveForm(UI_Form RemoveForm)
      {
         if(!NowForm.Contains( RemoveForm )) return;
         // The remaining panels keep their positions, and the size is unchanged until
         // GridRelocation runs.
         Destroy( RemoveForm.gameObject );
         NowForm.Remove( RemoveForm );
      }

      public void RemoveForm_DontDestroy(UI_Form RemoveForm)
      {
         // The panel stays in the hierarchy under this stack and keeps its position.
         if(!NowForm.Contains( RemoveForm )) return;
         NowForm.Remove( RemoveForm );
      }

      public void RemoveLastForm()
      {
         // Needs at least one panel. Removes the last one added without changing the size.
         Destroy( NowForm[NowForm.Count - 1].gameObject );
         NowForm.RemoveAt( NowForm.Count - 1 );
      }

      public void RemoveAll()
      {
         ChildClear<UI_Form>( NowForm );
      }

      public void GridRelocation()
      {
         // An empty stack keeps its current size.
         if(NowForm.Count == 0) return;

         if(OtherSideMaxCount == 1) SetSingleColumn();
         else SetMultiColumn();
      }
      #endregion

      #region 인터페이스 오버라이딩
      public override void Init<Type>(Type sender)
      {
         for(int i = 0; i < NowForm.Count; i++)
         {
            // Forwards the value to each current panel. Panels added later are not initialised
            // here.
            NowForm[i].Init<Type>(sender);
         }
      }
      
      public override void Work<Type, Form>(IList<Type> sender)
      {
         if(!ICollectionCheck<Type>( sender )) return;
         // Panels and items pair by index up to the shorter count, and extra panels keep their old
         // data.
         int MinCount = NowForm.Count < sender.Count ? NowForm.Count : sender.Count;
         for(int i = 0; i < MinCount; i++)
         {
            NowForm[i].Work(sender[i]);
         }
      }

      public override void Clear()
      {
         // Each panel clears itself but stays in the stack.
         for(int i = 0; i < NowForm.Count; i++)
         {
            NowForm[i].Clear();
         }
      }
      #endregion
   }
}
