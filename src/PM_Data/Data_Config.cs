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
   public string GasMileage;

   public DataKit.MaskFloat ADIntervalSec;
			public DataKit.MaskInt	 ADMaxCount;
			public DataKit.MaskInt	 ADClearCube;

  /// <summary>
  /// Copies the config row. The second and percent fields are narrowed to float, while GasMileage
  /// stays a string. A null packet throws.
  /// </summary>
  public void Set_Packet_Config(Packet_Config Packet)
   {
      GameVersion = Packet.GameVersion;
      BtnDelaySec = (float)Packet.BtnDelaySec;
      BtnIntervalSec = (float)Packet.BtnIntervalSec;

      CargoSpeed = (float)Packet.CargoSpeed;
      TranslucentSec = (float)Packet.TranslucentSec;
      BlackOutSec = (float)Packet.BlackOutSec;
      GasMileage = Packet.GasMileage;

      ADIntervalSec = (float)Packet.ADIntervalSec;
			 ADMaxCount    = Packet.ADMaxCount;
			 ADClearCube   = Packet.ADClearCube;
  }
	}  /// ~com
} // ~for namespace
