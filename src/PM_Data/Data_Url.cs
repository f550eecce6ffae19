/*
 * Pairs a URL string with its E_UrlType, filled from a Packet_Url.
 */
namespace PM_Data
{ public class Data_Url
	{
  public E_UrlType UrlType		;
  public string Url		;

  public void Set_Packet_Url(Packet_Url Packet)
  {
			  UrlType = Packet.UrlType		 ;
			  Url = Packet.Url		 ;
  }
	}  /// ~com
} // ~for namespace
