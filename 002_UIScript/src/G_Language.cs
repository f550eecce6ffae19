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
            case SystemLanguage.English: return E_CountryCode.USA;
            case SystemLanguage.Japanese: return E_CountryCode.JPN;
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified: return E_CountryCode.CHN;
            case SystemLanguage.ChineseTraditional: return E_CountryCode.TWN;
            default: return E_CountryCode.International;
        }
    }
}
