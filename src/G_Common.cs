using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Shared helpers for colours, number and time texts, the platform and enum flags.
/// </summary>
public static class G_Common
{
    #region Color
    public static readonly Color Col_Transparent = new Color(1f, 1f, 1f, 0f);

    /// <summary>
    /// Colour from 0-255 channel values, fully opaque.
    /// </summary>
    public static Color NewColor(int r, int g, int b)
    {
        return new Color(r / 255f, g / 255f, b / 255f);
    }
    #endregion

    #region Text
    /// <summary>
    /// Big number text from its decimal digits (BigInteger.ToChar()). A number of up to
    /// FullGroupCount three-digit groups is written in full with commas; a longer one is cut to its
    /// first group, PointCount digits after the point and a unit letter for the groups cut (A for
    /// 10^3, B for 10^6, ... Z, then AA, AB, ...). E.g. 1234567 gives "1.2B" with (1, 1) and
    /// "1,234,567" with (1, 3).
    /// </summary>
    public static string Get_BigIntText(char[] Number, int PointCount = 1, int FullGroupCount = 1)
    {
        if (Number == null || Number.Length == 0)
            return "0";

        int GroupCount = (Number.Length + 2) / 3;
        int HeadLength = Number.Length - (GroupCount - 1) * 3;

        StringBuilder Text = new StringBuilder();

        if (GroupCount <= FullGroupCount)
        {
            for (int i = 0; i < Number.Length; i++)
            {
                if (0 < i && (Number.Length - i) % 3 == 0)
                    Text.Append(',');

                Text.Append(Number[i]);
            }
            return Text.ToString();
        }

        Text.Append(Number, 0, HeadLength);

        if (0 < PointCount)
        {
            Text.Append('.');
            Text.Append(Number, HeadLength, Math.Min(PointCount, Number.Length - HeadLength));
        }

        // The unit counts the groups cut: 1 = A ... 26 = Z, 27 = AA, like spreadsheet columns.
        string Unit = string.Empty;
        for (int UnitNumber = GroupCount - 1; 0 < UnitNumber; UnitNumber = (UnitNumber - 1) / 26)
            Unit = (char)('A' + (UnitNumber - 1) % 26) + Unit;

        return Text.Append(Unit).ToString();
    }

    public static string IntComma(int Value)
    {
        return string.Format("{0:#,##0}", Value);
    }

    /// <summary>
    /// Hours are the total hours, so 90000 seconds gives "25:00:00".
    /// </summary>
    public static string TimeSpan_HHMMSS(TimeSpan Span)
    {
        return string.Format("{0:00}:{1:00}:{2:00}", (int)Span.TotalHours, Span.Minutes, Span.Seconds);
    }

    public static string TimeSpan_HHMMSS(float Sec)
    {
        return TimeSpan_HHMMSS(TimeSpan.FromSeconds(Sec));
    }

    /// <summary>
    /// Minutes are the total minutes, so 3700 seconds gives "61:40".
    /// </summary>
    public static string TimeSpan_MMSS(float Sec)
    {
        TimeSpan Span = TimeSpan.FromSeconds(Sec);
        return string.Format("{0:00}:{1:00}", (int)Span.TotalMinutes, Span.Seconds);
    }

    public static string TimeSpan_HHMM(int Sec)
    {
        TimeSpan Span = TimeSpan.FromSeconds(Sec);
        return string.Format("{0:00}:{1:00}", (int)Span.TotalHours, Span.Minutes);
    }
    #endregion

    #region Platform
    /// <summary>
    /// Apple platforms are IOS; every other platform counts as Android, as the ad and achievement
    /// code does.
    /// </summary>
    public static SR_Packet.E_Platform Get_Platform()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.OSXDashboardPlayer:
                return SR_Packet.E_Platform.IOS;

            default:
                return SR_Packet.E_Platform.Android;
        }
    }
    #endregion

    #region Enum
    /// <summary>
    /// True when every bit of Flag is set in Value.
    /// </summary>
    public static bool HasFlag<T>(T Value, T Flag) where T : Enum
    {
        return Value.HasFlag(Flag);
    }
    #endregion
}
