/*
 * Holds one talk row for a manager, copied field by field from a Packet_Talk.
 */
namespace PM_Data
{ public class Data_Talk
	{//DB등록변수
	   public DataKit.MaskInt IDX;

  public DataKit.MaskInt Key_Manager		;
  public E_TalkType TalkType		;
  public E_TalkCondition TalkCondition		;
  public F_TalkLevel TalkLevel		;

  public F_CostumeType CostumeType		;
  public E_ActionType ActionType		;
  public DataKit.MaskInt Key_TextTalkDesc		;
  public DataKit.MaskInt Key_NextTalk		;

  /// <summary>
  /// Fields are copied with no conversion or validation, so the row mirrors the packet. A null
  /// packet throws on the first field read.
  /// </summary>
  public void Set_Packet_Talk(Packet_Talk Packet)
  {
	  IDX		 = Packet.IDX		 ;
	  Key_Manager		 = Packet.Key_Manager		 ;
			  TalkType		 = Packet.TalkType		 ;
			  TalkCondition		 = Packet.TalkCondition		 ;
			  TalkLevel		 = Packet.TalkLevel		 ;
			  CostumeType		 = Packet.CostumeType		 ;
			  ActionType		 = Packet.ActionType		 ;
	  Key_TextTalkDesc		 = Packet.Key_TextTalkDesc		 ;
	  Key_NextTalk		 = Packet.Key_NextTalk		 ;
  }

	}  /// ~com
} // ~for namespace
