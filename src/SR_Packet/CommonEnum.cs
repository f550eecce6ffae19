/*
 * Shared packet enums for platform, device and log type, all byte-backed. Each test variant is its
 * production value plus 100.
 */
namespace SR_Packet
{
    public enum E_Platform : byte
    {
        None = 0,

        Android = 1,

        IOS = 2,

        Android_Test = 101,

        IOS_Test = 102,
    }

    public enum E_Device : byte
    {
        None = 0,

        Android = 1,

        IOS = 2,

        PC = 10,

        /// <summary>
        /// PC_Test follows the same rule: PC is 10, and 10 plus 100 gives 110.
        /// </summary>
        Android_Test = 101,

        IOS_Test = 102,

        PC_Test = 110,
    }

    public enum E_LogType : byte
    {
        Error = 0,

        Assert = 1,

        Warning = 2,

        Log = 3,

        Exception = 4,
    }
}
