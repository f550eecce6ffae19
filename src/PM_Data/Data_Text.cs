namespace PM_Data
{ public class Data_Text
	{//DataBase 컬럼에싱크될 변수
	// Data Based Variables
   public DataKit.MaskInt IDX;
   public DataKit.MaskInt KeyGroup_Text;
   public E_CountryCode CountryCode;
   public string LabelText;
   /// <summary>
   /// Copies a text row. A null packet throws.
   /// </summary>
   public void Set_Packet_Text(Packet_Text Packet)
   {
      IDX = Packet.IDX;
      KeyGroup_Text = Packet.KeyGroup_Text;
			  CountryCode = Packet.CountryCode;
			  LabelText = Packet.LabelText;
   }
  } // ~com
} // ~for namespace
