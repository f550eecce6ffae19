/*
 * Holds one space object table row: keys, tags, scale, HP, speed, a reward goods type and value,
 * and timing and percent windows. All of these are filled from a Packet_SpaceObject in one call.
 */
namespace PM_Data
{ public class Data_SpaceObject
	{//DB등록변수
   public DataKit.MaskInt Key_Model;
   /// <summary>
   /// Key_Galaxy is a MaskShort here, unlike the MaskInt keys beside it, so the matching packet
   /// field must convert to that type.
   /// </summary>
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
   /// Copies a space object row. A null packet throws.
   /// </summary>
   public void Set_Packet_SpaceObject(Packet_SpaceObject Packet)
   {
      // Values are assigned straight from the packet with no conversion or range check, so they
      // pass through exactly as sent.
      Key_Model = Packet.Key_Model;
      Key_Subject = Packet.Key_Subject;
      Key_Desc = Packet.Key_Desc;
      Key_Galaxy = Packet.Key_Galaxy;
      Tag_Touch = Packet.Tag_Touch;
      Tag_End = Packet.Tag_End;
      Scale = Packet.Scale;
      HP = Packet.HP;
      Speed = Packet.Speed;
      GoodsType = Packet.GoodsType;
      GoodsValue = Packet.GoodsValue;
      StartSec = Packet.StartSec;
      EndSec = Packet.EndSec;
      StartPercent = Packet.StartPercent;
      EndPercent = Packet.EndPercent;
      AppearPercent = Packet.AppearPercent;
   }
  }

} // ~for namespace
