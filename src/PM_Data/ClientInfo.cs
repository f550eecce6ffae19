/*
 * Plain holder for a client's platform, versions and a URL, with no behaviour.
 */
namespace PM_Data
{
public class ClientInfo
{
  public SR_Packet.E_Platform Platform;
  public string ClientVersion;
  public long TableVersion;
  public string Url;
}
}
