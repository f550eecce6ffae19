/*
 * Holds one expedition table row. Set_Packet_Expedition copies the fields from a Packet_Expedition
 * and then derives DelayTicks from DelaySec.
 */
using System;
using PM_Data;

namespace ObviRo.DataClass
{ public class Data_Expedition
	{//DB등록변수
	   public DataKit.MaskInt IDX;

  public DataKit.MaskInt Key_Subject		;
  public DataKit.MaskInt Key_Desc		;
  public DataKit.MaskInt Key_ResultDesc;
  public string Tag_Res		;
  public DataKit.MaskInt DelaySec		;
  public E_CostType CostType		;
  public DataKit.MaskInt StartValue		;
  public DataKit.MaskInt EndValue		;
  public DataKit.MaskLong DelayTicks;
  public void Set_Packet_Expedition(Packet_Expedition Packet)
  {
	  // A null packet returns at once and leaves every field as it was.
	  if (Packet == null) return;

	  IDX		 = Packet.IDX		 ;
	  Key_Subject		 = Packet.Key_Subject		 ;
	  Key_Desc		 = Packet.Key_Desc		 ;
	  Key_ResultDesc = Packet.Key_ResultDesc;
			  Tag_Res		 = Packet.Tag_Res		 ;
	  DelaySec		 = Packet.DelaySec		 ;
			  CostType		 = Packet.CostType		 ;
	  StartValue		 = Packet.StartValue		 ;
	  EndValue		 = Packet.EndValue		 ;
	  // Converts the delay into TimeSpan ticks at 10,000,000 per second, so a DelaySec of 3 gives
	  // 30,000,000. It is recomputed only here.
	  DelayTicks = DelaySec*TimeSpan.TicksPerSecond;
  }

	}  /// ~com
} // ~for namespace
