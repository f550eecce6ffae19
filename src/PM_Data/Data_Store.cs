/*
 * Holds one store item row loaded from a Packet_Store. Set_Packet_Store copies the fields and
 * looks up a purchase tag through the supplied delegate, but only when Key_Purchase is positive.
 * It then parses the string cost into a BigInteger.
 */
using Mono.Math;

namespace PM_Data
{ public class Data_Store
	{//DB등록변수
  public DataKit.MaskInt IDX;

  public DataKit.MaskInt Key_TextName		  ;
  public DataKit.MaskInt Key_TextItemDesc		  ;
  public DataKit.MaskInt Key_Purchase		  ;
  public string          Tag_ResStore		  ;
  public string          Tag_ResDC		  ;
  public DataKit.MaskBool IsDC		  ;
  public E_CostType CostType		  ;
  public  string          _Cost		  ;
  public BigInteger       Cost = 0;
  public E_ItemType ItemType		  ;
  public DataKit.MaskInt ItemCount		  ;
  public DataKit.MaskInt Key_Target		  ;
  public  string          TagPurchase;

  public void Set_Packet_Store(
	  Packet_Store Packet
  , KeyWorker<int, string> Set_TagPurchase
		 )
  {
	  IDX		 = Packet.IDX		 ;
	  Key_TextName		 = Packet.Key_TextName		 ;
	  Key_TextItemDesc		 = Packet.Key_TextItemDesc		 ;
	  Key_Purchase		 = Packet.Key_Purchase		 ;
			  Tag_ResStore		 = Packet.Tag_ResStore		 ;
			  Tag_ResDC		 = Packet.Tag_ResDC		 ;
	  IsDC		 = Packet.IsDC		 ;
			  CostType		 = Packet.CostType		 ;
			  _Cost		 = Packet.Cost		 ;
			  ItemType		 = Packet.ItemType		 ;
	  Key_Target		 = Packet.Key_Target		 ;
	  ItemCount		 = Packet.ItemCount		 ;

	  // If Key_Purchase is zero or negative, the delegate is not called and TagPurchase keeps its
	  // previous value, which is null on a new object.
	  if (0 < Key_Purchase)
	  TagPurchase = Set_TagPurchase(Key_Purchase);
		
	  // Cost starts at 0 and gets its value only here, parsed from the _Cost string kept beside
	  // it.
	  Cost = BigInteger.Parse(_Cost);
  }
  }
}
