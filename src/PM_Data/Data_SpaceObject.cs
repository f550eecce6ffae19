namespace PM_Data
{ public class Data_SpaceObject
	{//DB등록변수
   public DataKit.MaskInt Key_Model;
   public DataKit.MaskShort Key_Galaxy;
   public DataKit.MaskShort ObjLevel;
   public DataKit.MaskInt Key_Subject;
   public DataKit.MaskInt Key_Desc;
   public string Tag_Touch;
   public string Tag_End;
   public DataKit.MaskFloat Scale;
   public DataKit.MaskShort HP;
   public DataKit.MaskInt Speed;
   public E_GoodsType GoodsType;
   public DataKit.MaskInt GoodsValue;
   public DataKit.MaskFloat StartSec;
   public DataKit.MaskFloat EndSec;
   public DataKit.MaskFloat StartPercent;
   public DataKit.MaskFloat EndPercent;
   public DataKit.MaskFloat AppearPercent;
   /// <summary>
   /// Copies a space object row. Key_Galaxy and HP are narrowed to short, so out-of-range packet
   /// values would wrap. Several numeric fields are narrowed to float. A null packet throws.
   /// </summary>
   public void Set_Packet_SpaceObject(Packet_SpaceObject Packet)
   {
      Key_Model = Packet.Key_Model;
      Key_Subject = Packet.Key_Subject;
      Key_Desc = Packet.Key_Desc;
      Key_Galaxy = (short)Packet.Key_Galaxy;
      Tag_Touch = Packet.Tag_Touch;
      Tag_End = Packet.Tag_End;
      Scale = (float)Packet.Scale;
      HP = (short)Packet.HP;
      Speed = Packet.Speed;
      GoodsType = Packet.GoodsType;
      GoodsValue = Packet.GoodsValue;
      StartSec = (float)Packet.StartSec;
      EndSec = (float)Packet.EndSec;
      StartPercent = (float)Packet.StartPercent;
      EndPercent = (float)Packet.EndPercent;
      AppearPercent = (float)Packet.AppearPercent;
   }
  }

} // ~for namespace
