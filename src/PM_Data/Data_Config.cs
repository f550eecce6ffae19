/*
 * Holds one row of client configuration copied from a Packet_Config in a single call. Numeric
 * values are stored in DataKit mask wrappers, while GasMileage is kept as a string.
 */
using PM_Data;

namespace PM_Data
{ public class Data_Config
	{//DB등록변수
	   public DataKit.MaskLong GameVersion;
   public DataKit.MaskFloat BtnDelaySec;
   public DataKit.MaskFloat BtnIntervalSec;

   public DataKit.MaskFloat CargoSpeed;
   public DataKit.MaskFloat TranslucentSec;
   public DataKit.MaskFloat BlackOutSec;
   /// <summary>
   /// GasMileage is copied as the raw packet string and is not parsed here.
   /// </summary>
   public string GasMileage;

   public DataKit.MaskFloat ADIntervalSec;
			public DataKit.MaskInt	 ADMaxCount;
			public DataKit.MaskInt	 ADClearCube;

  /// <summary>
  /// Copies the config row. A null packet throws.
  /// </summary>
  public void Set_Packet_Config(Packet_Config Packet)
   {
      // These are plain fields with no setter logic, so the copy order carries no dependency.
      GameVersion = Packet.GameVersion;
      BtnDelaySec = Packet.BtnDelaySec;
      BtnIntervalSec = Packet.BtnIntervalSec;

      CargoSpeed = Packet.CargoSpeed;
      TranslucentSec = Packet.TranslucentSec;
      BlackOutSec = Packet.BlackOutSec;
      GasMileage = Packet.GasMileage;

      ADIntervalSec = Packet.ADIntervalSec;
			 ADMaxCount    = Packet.ADMaxCount;
			 ADClearCube   = Packet.ADClearCube;
  }
	}  /// ~com
} // ~for namespace
