/*
 * Maps one country code to a text key and a resource tag, copied from a Packet_Language.
 */
namespace PM_Data
{ public class Data_Language
	{
  public E_CountryCode CountryCode;
  public DataKit.MaskInt Key_TextLang;
  public string Tag_ResLang;
  public void Set_Packet(Packet_Language Language)
  {
	  CountryCode = Language.CountryCode;
	  Key_TextLang = Language.Key_TextLang;
	  Tag_ResLang = Language.Tag_ResLang;
  }

	} // ~com
} // ~for namespace
