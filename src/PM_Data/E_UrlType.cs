/*
 * Byte-backed link targets grouped by hundreds: social links at 1 and 2, platform services at 100
 * and 101, and Cafe and Notification at 200 and 201.
 */
namespace PM_Data
{
    public enum E_UrlType : byte
    {
        None = 0,

        Twitter = 1,

        Facebook = 2,

        GooglePlay = 100,

        GameCenter = 101,

        Cafe = 200,

        Notification = 201,
    }
}
