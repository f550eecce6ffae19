using Mono.Math;

/// <summary>
/// The project's own helpers on Mono.Security's BigInteger, which has neither.
/// </summary>
public static class BigIntegerExtension
{
    /// <summary>
    /// Raises Number to the power Exponent (Exponent of 0 or less gives 1).
    /// </summary>
    public static BigInteger Pow(this BigInteger Number, int Exponent)
    {
        BigInteger Result = 1;
        for (int i = 0; i < Exponent; i++)
            Result = Result * Number;
        return Result;
    }

    /// <summary>
    /// The decimal digits of Number, most significant first; G_Common.Get_BigIntText reads them.
    /// </summary>
    public static char[] ToChar(this BigInteger Number) => Number.ToString().ToCharArray();
}
