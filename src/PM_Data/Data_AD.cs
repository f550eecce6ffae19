/*
 * Holds one ad table row, copied field by field from a Packet_AD by Set_Packet_AD.
 */
namespace PM_Data
{ public class Data_AD
	{//DB등록변수
  public DataKit.MaskInt IDX;

  public DataKit.MaskInt Key_Galaxy		;
  public E_GoodsType GoodsType		;
  public string Tag_Res		;
  public DataKit.MaskInt Key_Desc		;
  public DataKit.MaskInt GoodsValueMin		;
  public DataKit.MaskInt GoodsValueMax		;
  public DataKit.MaskFloat StartPercent		;
  public DataKit.MaskFloat EndPercent		;
  /// <summary>
  /// There is no null check, so a null packet throws on the first field read. Min/Max and Start/End
  /// pairs are copied as given, with no ordering enforced.
  /// </summary>
  public void Set_Packet_AD(Packet_AD Packet)
  {
	  IDX		 = Packet.IDX		 ;
	  Key_Galaxy		 = Packet.Key_Galaxy		 ;
			  GoodsType		 = Packet.GoodsType		 ;
			  Tag_Res		 = Packet.Tag_Res		 ;
	  Key_Desc		 = Packet.Key_Desc		 ;
	  GoodsValueMin		 = Packet.GoodsValueMin		 ;
	  GoodsValueMax		 = Packet.GoodsValueMax		 ;
	  StartPercent		 = Packet.StartPercent		 ;
	  EndPercent		 = Packet.EndPercent		 ;
  }

	}  /// ~com
} // ~for namespace
