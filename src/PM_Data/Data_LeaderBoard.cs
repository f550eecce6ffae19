/*
 * Holds one leaderboard table row, with per-platform tags for Google Play and Game Center, copied
 * from a Packet_LeaderBoard. A null packet throws.
 */
namespace PM_Data
{ public class Data_LeaderBoard
	{//DB등록변수
  public DataKit.MaskInt IDX;

  public E_BoardType BoardType		;
  public DataKit.MaskInt Key_Target		;
  public string Tag_GooglePlay		;
  public string Tag_GameCenter		;

  public void Set_Packet_LeaderBoard(Packet_LeaderBoard Packet)
  {
	  IDX		 = Packet.IDX		 ;
			  BoardType		 = Packet.BoardType		 ;
	  Key_Target		 = Packet.Key_Target		 ;
			  Tag_GooglePlay		 = Packet.Tag_GooglePlay		 ;
			  Tag_GameCenter		 = Packet.Tag_GameCenter		 ;
  }

  } // ~com
} // ~for namespace
