/// <summary>
/// Scene singleton for the ads; the reward logic lives in DataManager (IAD) and Page_PopGift.
/// </summary>
public class ADManager : MonoSingleton<ADManager>
{
}
