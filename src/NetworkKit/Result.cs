namespace NetworkKit
{
    /// <summary>
    /// Outcome of a request. S_OK is 0, and SUCCESS, Success, Ok and Compleate are the same value;
    /// the E_* values are failures, each distinct.
    /// </summary>
    public enum Result
    {
        S_OK = 0,
        SUCCESS = S_OK,
        Success = S_OK,
        Ok = S_OK,
        Compleate = S_OK,

        E_FAIL = -1,
        E_CANCELLED = -2,
        E_FAIL_EXCEPT = -3,
        E_FAIL_TIMEOUT = -4,
        E_FAIL_FAILURE = -5,
        E_FAIL_CLOSED = -6,
    }

    /// <summary>
    /// Result codes of the server's Packet_Header.Result.
    /// </summary>
    public enum GsException
    {
        OK = 1,
        ALREADY_EXIST = -2,
    }

    public enum NetworkType
    {
        DEVELOPER,
    }

    /// <summary>
    /// Parses the reply bytes on the worker thread; the return value becomes the request's code.
    /// </summary>
    public delegate int ResultThreadWoker(byte[] ResData);

    /// <summary>
    /// Parses the reply bytes in a coroutine; the code is set through Result.
    /// </summary>
    public delegate System.Collections.IEnumerator ResultCoroutineWoker(byte[] ResData, ResultArgment Result);
}
