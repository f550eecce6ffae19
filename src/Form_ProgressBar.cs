/*
 * Shows progress as the width of Grid relative to the panel's own width, which OnFirstSequence
 * records before the base setup runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Form_ProgressBar : Form_Progress
{
   [SerializeField] private RectTransform Grid;

   private float SizeWidth;

   protected override void OnFirstSequence()
   {
      // Until this runs, SizeWidth is 0, and the ProgressSize getter divides by it.
      SizeWidth = UITransform.sizeDelta.x;
      base.OnFirstSequence();
   }

    // 0 ~ 1f
   public override float ProgressSize {
      get { return Grid.sizeDelta.x / SizeWidth; }
      set {
         Vector2 Size = Grid.sizeDelta;
         Size.x = value * SizeWidth;
         Grid.sizeDelta = Size;
         SetValueText(ProgressSize);
      }
   }
}
