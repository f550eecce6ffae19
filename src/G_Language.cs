using UnityEngine;

public static class G_Language
{
    /// <summary>
    /// The country code of the engine's language; a language without its own texts is
    /// International.
    /// </summary>
    public static E_CountryCode Get_CountryCode(SystemLanguage Language)
    {
        switch (Language)
        {
            case SystemLanguage.Korean: return E_CountryCode.KOR;
            default: return E_CountryCode.International;
        }
    }
}
