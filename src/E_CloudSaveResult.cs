/// <summary>
/// Result codes of the cloud save requests; Load is the success code (1) of the slot request
/// G_GameData.
/// </summary>
public enum E_CloudSaveResult
{
    Load = 1,
}
