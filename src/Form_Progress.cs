/*
 * Drives a 0–1 progress value for subclasses, which supply ProgressSize. Work takes a float step
 * and handles it in one of two ways. Large steps in animated mode go to a UI_Animation component
 * added in OnFirstSequence, which calls back SetProgressValue. Other steps are added at once. The
 * result wraps into 0–1 by keeping only the fractional part.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public abstract class Form_Progress : UI_Script.UI_Form
{
   protected UI_Script.UI_Animation UI_Ani;
   
   [SerializeField] private Text Label_ProgressValue;
   
   public bool ProgresiveAnimate;

   [SerializeField] private float _AnimateTimeInterval = 0.05f;
   [SerializeField, Range(0.001f, 0.999f)] private float _AnimateValueInterval = 0.033f;

   private Coroutine NowCoroutine;

   private int Revision = 10000;  // n자리 까지 표시

   public virtual float ProgressSize { get; set; } // 0 ~ 1f

   public float AnimateTimeInterval {
      get { return _AnimateTimeInterval; }
      // Zero or negative becomes 0.1. Both intervals are copied to UI_Ani only in OnFirstSequence.
      set { _AnimateTimeInterval = ((value <= 0) ? (0.1f) : (value)); }
   }

   public float AnimateValueInterval {
      get { return _AnimateValueInterval; }
      set { _AnimateValueInterval = Mathf.Clamp(value, 0.001f, 0.999f); }
   }

   protected override void OnFirstSequence()
   {
      if(UI_Ani == null) UI_Ani = this.AddComponent<UI_Script.UI_Animation>();
      UI_Ani.SetActive( true );
      UI_Ani.AnimateValueInterval = AnimateValueInterval;
      UI_Ani.AnimateTimeInterval = AnimateTimeInterval;
   }

   public override void Work(object sender)
   {
      if(!TypeCheck<float>( sender )) return;
      float ProgressValue = (float)sender;
      
      if(ProgressValue == 0) return;

      if(ProgresiveAnimate && (AnimateValueInterval <= Mathf.Abs( ProgressValue )))
      {
         UI_Ani.StartCoroutineNow(ProgressValue, ProgressSize, SetProgressValue);
      }
      else
      {
         float Sum = ProgressValue + ProgressSize;
         // Keeps the fractional part: 0.8 + 0.5 = 1.3 gives 0.3, and 0.2 − 0.5 = −0.3 gives 0.7.
         ProgressSize = Sum - Mathf.Floor( Sum );
      }
   }

   protected void SetValueText(float value)
   {
      if(Label_ProgressValue != null)
      {
         Label_ProgressValue.text = value.ToString("0.0%");
      }
   }
   

   private void SetProgressValue(float AniValue, float StartValue, int Revision)
   {
      float AbsoluteValue = StartValue + AniValue;
      // Takes the fraction of the animated total, rounded to steps of 1/Revision. With Revision
      // 10000, 1.23456 gives 0.2346.
      ProgressSize = ((float)Mathf.RoundToInt( Mathf.Abs( AbsoluteValue - Mathf.Floor(AbsoluteValue) ) * Revision)) / Revision;
      SetValueText( ProgressSize );
   }
}
