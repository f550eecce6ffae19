/*
 * Serializable product entry linking one purchase tag to per-store product IDs.
 */
using System;

[Serializable]
public class PurchaseTag
{
    public int IDX;
    public string Tag_Purchase;

    public string Tag_Window;
    public string Tag_Android;
    public string Tag_Mac;
    public string Tag_IOS;
}
