/// <summary>
/// Builds Unity rich-text markup by wrapping text in bold, italic, size or color tags. The
/// constants give bare bold and italic tags for opening and closing spans by hand.
/// </summary>
public static class Rich
{
    public const string B_O = @"<b>";
    public const string B_C = @"</b>";
    public const string I_O = @"<i>";
    public const string I_C = @"</i>";

    public static string B(string Text)
    {
        return string.Format("<b>{0}</b>", Text);
    }

    public static string I(string Text)
    {
        return string.Format("<i>{0}</i>", Text);
    }

    public static string S(string Text, int Size = 12)
    {
        // S("Hi") yields "<size=12>Hi</size>".
        return string.Format("<size={0}>{1}</size>", Size, Text);
    }

    public static string C(string Text, string Col)
    {
        return string.Format("<color={0}>{1}</color>", Col, Text);
    }
}
