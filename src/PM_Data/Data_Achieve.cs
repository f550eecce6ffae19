/*
 * Holds one achievement table row, with separate Google Play and Game Center tags, loaded from a
 * Packet_Achieve.
 */
namespace PM_Data
{ public class Data_Achieve
	{//DB등록변수
  public DataKit.MaskInt IDX;

  public E_AchieveType AchieveType		;
  public DataKit.MaskInt Key_Target		;
  public DataKit.MaskShort CubeCount		;
  public string Tag_GooglePlay		;
  public string Tag_GameCenter		;
  /// <summary>
  /// A null packet throws on the first field read.
  /// </summary>
  public void Set_Packet_Achieve(Packet_Achieve Packet)
  {
	  IDX		 = Packet.IDX		 ;
			  AchieveType		 = Packet.AchieveType		 ;
	  Key_Target		 = Packet.Key_Target		 ;
	  CubeCount		 = Packet.CubeCount		 ;
			  Tag_GooglePlay		 = Packet.Tag_GooglePlay		 ;
			  Tag_GameCenter		 = Packet.Tag_GameCenter		 ;
  }

	} // ~com
} // ~for namespace
