/*
 * Shows progress as the handle size of a Scrollbar, whose size holds the 0–1 value directly.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI_Script
{
   public class Form_ProgressSlider : Form_Progress
   {
      [SerializeField] private Scrollbar ScrollBar;
      public override float ProgressSize {
         get { return ScrollBar.size; }
         set { ScrollBar.size = value; }
      }
   }
}
