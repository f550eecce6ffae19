/*
 * Holds a double in memory only in an encoded form, decodes it on every read, and flags values
 * whose stored form no longer decodes consistently. Masking splits the double's 64-bit pattern
 * into two parts: the low bit is kept as a flag inside a random salt, and the other 63 bits are
 * stored twice. One copy holds them plus the salt, the other holds them complemented minus the
 * salt, and a 32-bit half is exchanged between the two copies. UnMasking reverses both copies, and
 * if they disagree it sets Changed and returns a random number instead of the value. Every
 * conversion, operator and ToString goes through the private Value property, so each use decodes,
 * and each assignment from a double re-encodes with a fresh salt.
 */
using System;
using System.Runtime.InteropServices;
namespace DataKit
{
    /// <summary>
    /// As a struct it is copied by value, so the encoded fields, the init flag and Changed all
    /// travel with each copy.
    /// </summary>
    [ComVisible(true)]
    public struct MaskDouble
    {
        /// <summary>
        /// False only in a default instance that has never been assigned; UnMasking encodes zero in
        /// that case before decoding.
        /// </summary>
        private bool IsInit;
        /// <summary>
        /// Set by UnMasking when the two copies disagree and cleared only by Masking, so it stays
        /// true until a new value is assigned.
        /// </summary>
        private bool _Changed;
        /// <summary>
        /// Two encoded copies of the upper 63 bits: the first holds them plus the salt, the second
        /// their complement minus the salt. Masking exchanges one 32-bit half between them, so
        /// neither field alone holds a whole copy.
        /// </summary>
        private Union_8byte IValue01, IValue02;
        /// <summary>
        /// Random salt with a base in 100..8191, plus bit 0x4000 when the double's lowest bit is
        /// set; it is read as m_short for the arithmetic and as m_ushort for the flag.
        /// </summary>
        private Union_2byte Solt;
        /// <summary>
        /// One generator shared by every instance, used both for new salts and for the random value
        /// returned when decoding finds a mismatch.
        /// </summary>
        private static Random SoltRand = new Random();

        /// <summary>
        /// Public read-only view of the mismatch flag; the getter decodes first, so the flag
        /// reflects the fields as they are now rather than only the last decode.
        /// </summary>
        public bool Changed
        {
            get
            {
                // Decoding may set _Changed, and on a default instance it first encodes zero, so
                // reading Changed can alter this instance's fields.
                this.UnMasking();
                return _Changed;
            }
            private set { _Changed = value; }
        }
        /// <summary>
        /// Both limits return plain doubles taken straight from double, with no masking.
        /// </summary>
        public static double MaxValue { get { return double.MaxValue; } }
        public static double MinValue { get { return double.MinValue; } }
        /// <summary>
        /// Every operator, conversion and ToString reads through this getter, so each use runs a
        /// full decode and mismatch check; the setter always picks a new salt, even for the same
        /// number.
        /// </summary>
        private double Value
        {
            get
            {
                return UnMasking();
            }
            set
            {
                Masking(value);
            }
        }

        /// <summary>
        /// Encodes MaskValue into the salt and both copies, then clears Changed. Worked case for
        /// 1.0, whose pattern is 0x3FF0000000000000, with salt 100: the low bit is 0 so the flag
        /// stays clear, the first copy becomes 0x1FF8000000000064 and the second
        /// 0x6007FFFFFFFFFF9B, before the half exchange.
        /// </summary>
        private void Masking(double MaskValue)
        {
            IsInit = true;
            // The double goes in through m_double and its 64-bit pattern is read back through
            // m_long; all later steps work on that pattern.
            Union_8byte u8Value = new Union_8byte() { m_double = MaskValue };
            // Next excludes its upper bound, so the base salt lies in 100..8191 and never has bit
            // 0x4000 set on its own.
            Solt.m_short = (short)SoltRand.Next(100, 8192);
            // The right shifts below drop bit 0, so it is kept in the salt instead: with base salt
            // 300 and an odd pattern, m_ushort becomes 300 | 0x4000 and m_short reads 16684.
            if ((u8Value.m_long & 0x01L) == 0x01L)
                Solt.m_ushort |= 0x4000;
            else
                Solt.m_ushort &= 0xBFFF;
            // The right shift is arithmetic on a long, so the mask clears the copied sign bit,
            // leaving bits 1..63 in positions 0..62 before the salt is added.
            IValue01.m_long = ((u8Value.m_long >> 1) & 0x7FFFFFFFFFFFFFFF) + Solt.m_short;
            // Same layout for the complemented pattern, but with the salt subtracted, so the two
            // copies move the salt in opposite directions.
            IValue02.m_long = (~u8Value.m_long >> 1 & 0x7FFFFFFFFFFFFFFF) - Solt.m_short;
            // Exchanges the _i0 half of the first copy with the _i4 half of the second; UnMasking
            // depends on exactly this exchange when it reassembles each copy.
            uint Tmp = IValue01._i0;
            IValue01._i0 = IValue02._i4;
            IValue02._i4 = Tmp;
            // The stored fields are now freshly consistent, so any earlier mismatch is cleared.
            this.Changed = false;
        }

        /// <summary>
        /// Rebuilds both copies, undoes the salt and shift on each, and restores bit 0 from the
        /// flag. It returns the double only when both copies give the same 64-bit pattern;
        /// otherwise it marks Changed and returns a random number in [0, 1).
        /// </summary>
        private double UnMasking()
        {
            // With every field zero, the first copy would decode to 0 and the second to -2 as a
            // long, which would be reported as changed, so zero is encoded first.
            if (!IsInit)
            {
                this.Value = 0f;
                IsInit = true;
            }
            // The second copy's _i4 field now holds the first copy's original _i0 half, so this
            // reassembles the first copy exactly as Masking computed it.
            Union_8byte tempUnion_8byte = new Union_8byte() { _i4 = IValue01._i4, _i0 = IValue02._i4 };
            // Subtracting the salt and shifting left puts bits 1..63 back in place with bit 0
            // zero; for 1.0 with salt 100 this gives 0x3FF0000000000000.
            long u8Value01 = (tempUnion_8byte.m_long - Solt.m_short) << 1;
            // Reassembles the second copy the same way, from the first copy's _i0 field and the
            // second's own _i0.
            tempUnion_8byte._i4 = IValue01._i0;
            tempUnion_8byte._i0 = IValue02._i0;
            // Adding back the salt and complementing gives the pattern shifted right with a set
            // top bit, which the left shift drops. For 1.0 with salt 100, 0x6007FFFFFFFFFF9B
            // becomes 0x6007FFFFFFFFFFFF, then 0x9FF8000000000000, then 0x3FF0000000000000.
            long u8Value02 = ~((tempUnion_8byte.m_long + Solt.m_short)) << 1;
            // Bit 0 comes only from the salt's flag and is written into both results alike,
            // matching the bit the right shifts in Masking dropped.
            if ((Solt.m_ushort & 0x4000) == 0x4000)
            {
                u8Value01 |= 0x01L;
                u8Value02 |= 0x01L;
            }
            else
            {
                u8Value01 &= ~0x01L;
                u8Value02 &= ~0x01L;
            }
            // The copies agree whenever the fields are exactly as Masking left them; a difference
            // sets Changed, and the caller receives a random double rather than an exception.
            if (u8Value01 != u8Value02)
            {
                this.Changed = true;
                // NextDouble yields a value in [0, 1), so operators and comparisons on a changed
                // instance use that arbitrary number, and a different one on each read.
                return SoltRand.NextDouble();
            }
            // Turns the checked pattern back into a double through the same union used when
            // encoding.
            return new Union_8byte() { m_long = u8Value01 }.m_double;
        }

        /// <summary>
        /// Encodes Number with a fresh salt; the implicit conversion from double goes through this
        /// constructor.
        /// </summary>
        public MaskDouble(double Number)
        {
            // Assigning a default instance first gives every field a value, which a struct
            // constructor must do before it calls the Value setter on this.
            this = new MaskDouble();
            this.Value = Number;
        }

        #region Implicit
        /// <summary>
        /// Lets a plain double be assigned to a MaskDouble; each assignment encodes again with a
        /// new salt.
        /// </summary>
        public static implicit operator MaskDouble(double Number)
        {
            return new MaskDouble(Number);
        }
        /// <summary>
        /// Decodes on conversion, so a changed instance converts to a random number. The parameter
        /// is a copy, so a default instance's lazy encoding of zero does not reach the caller's
        /// variable.
        /// </summary>
        public static implicit operator double(MaskDouble Number)
        {
            return Number.Value;
        }
        #endregion
        #region Operator

        #region (operator +)
        /// <summary>
        /// The MaskLong forms decode this operand and combine it with Number02 through MaskLong's
        /// own conversion or operators. Like every arithmetic operator here, they return a plain
        /// double, which is encoded again only if it is assigned to a MaskDouble.
        /// </summary>
        public static double operator +(MaskDouble Number01, MaskLong Number02)
        {
            return Number01.Value + Number02;
        }
        public static double operator -(MaskDouble Number01, MaskLong Number02)
        {
            return Number01.Value - Number02;
        }
        public static double operator *(MaskDouble Number01, MaskLong Number02)
        {
            return Number01.Value * Number02;
        }
        public static double operator /(MaskDouble Number01, MaskLong Number02)
        {
            return Number01.Value / Number02;
        }
        public static double operator %(MaskDouble Number01, MaskLong Number02)
        {
            return Number01.Value % Number02;
        }

        /// <summary>
        /// Same decode-then-compute path for a MaskInt operand; chained expressions keep their
        /// intermediate results as plain doubles.
        /// </summary>
        public static double operator +(MaskDouble Number01, MaskInt Number02)
        {
            return Number01.Value + Number02;
        }
        public static double operator -(MaskDouble Number01, MaskInt Number02)
        {
            return Number01.Value - Number02;
        }
        public static double operator *(MaskDouble Number01, MaskInt Number02)
        {
            return Number01.Value * Number02;
        }
        public static double operator /(MaskDouble Number01, MaskInt Number02)
        {
            return Number01.Value / Number02;
        }
        public static double operator %(MaskDouble Number01, MaskInt Number02)
        {
            return Number01.Value % Number02;
        }

        /// <summary>
        /// The MaskShort forms follow the same decode-then-compute path.
        /// </summary>
        public static double operator +(MaskDouble Number01, MaskShort Number02)
        {
            return Number01.Value + Number02;
        }
        public static double operator -(MaskDouble Number01, MaskShort Number02)
        {
            return Number01.Value - Number02;
        }
        public static double operator *(MaskDouble Number01, MaskShort Number02)
        {
            return Number01.Value * Number02;
        }
        public static double operator /(MaskDouble Number01, MaskShort Number02)
        {
            return Number01.Value / Number02;
        }
        public static double operator %(MaskDouble Number01, MaskShort Number02)
        {
            return Number01.Value % Number02;
        }

        /// <summary>
        /// Both operands are decoded, each with its own mismatch check, so if either one is changed
        /// the result is computed from a random value.
        /// </summary>
        public static double operator +(MaskDouble Number01, MaskDouble Number02)
        {
            return Number01.Value + Number02.Value;
        }
        public static double operator -(MaskDouble Number01, MaskDouble Number02)
        {
            return Number01.Value - Number02.Value;
        }
        public static double operator *(MaskDouble Number01, MaskDouble Number02)
        {
            return Number01.Value * Number02.Value;
        }
        /// <summary>
        /// Division follows IEEE rules, so dividing by a masked zero gives an infinity or NaN
        /// instead of throwing.
        /// </summary>
        public static double operator /(MaskDouble Number01, MaskDouble Number02)
        {
            return Number01.Value / Number02.Value;
        }
        /// <summary>
        /// % is the floating-point remainder and keeps the sign of the dividend: -7.5 % 2 gives
        /// -1.5.
        /// </summary>
        public static double operator %(MaskDouble Number01, MaskDouble Number02)
        {
            return Number01.Value % Number02.Value;
        }

        /// <summary>
        /// MaskFloat operands go through the same path, combined by MaskFloat's own conversion or
        /// operators.
        /// </summary>
        public static double operator +(MaskDouble Number01, MaskFloat Number02)
        {
            return Number01.Value + Number02;
        }
        public static double operator -(MaskDouble Number01, MaskFloat Number02)
        {
            return Number01.Value - Number02;
        }
        public static double operator *(MaskDouble Number01, MaskFloat Number02)
        {
            return Number01.Value * Number02;
        }
        public static double operator /(MaskDouble Number01, MaskFloat Number02)
        {
            return Number01.Value / Number02;
        }
        public static double operator %(MaskDouble Number01, MaskFloat Number02)
        {
            return Number01.Value % Number02;
        }

        /// <summary>
        /// With a long on the left, the long is converted to double before the operation, which
        /// rounds values beyond 2^53: 9007199254740993 becomes 9007199254740992.
        /// </summary>
        public static double operator +(long Number01, MaskDouble Number02)
        {
            return Number01 + Number02.Value;
        }
        public static double operator -(long Number01, MaskDouble Number02)
        {
            return Number01 - Number02.Value;
        }
        public static double operator *(long Number01, MaskDouble Number02)
        {
            return Number01 * Number02.Value;
        }
        /// <summary>
        /// Because the long is widened, this is floating-point division: 7 / new MaskDouble(2)
        /// gives 3.5, not 3.
        /// </summary>
        public static double operator /(long Number01, MaskDouble Number02)
        {
            return Number01 / Number02.Value;
        }
        public static double operator %(long Number01, MaskDouble Number02)
        {
            return Number01 % Number02.Value;
        }

        /// <summary>
        /// Mirror of the long-left forms with the masked value first; the same widening applies to
        /// Number02.
        /// </summary>
        public static double operator +(MaskDouble Number01, long Number02)
        {
            return Number01.Value + Number02;
        }
        public static double operator -(MaskDouble Number01, long Number02)
        {
            return Number01.Value - Number02;
        }
        public static double operator *(MaskDouble Number01, long Number02)
        {
            return Number01.Value * Number02;
        }
        public static double operator /(MaskDouble Number01, long Number02)
        {
            return Number01.Value / Number02;
        }
        public static double operator %(MaskDouble Number01, long Number02)
        {
            return Number01.Value % Number02;
        }

        /// <summary>
        /// int operands widen to double exactly, so these forms add only the decode step to
        /// ordinary double arithmetic.
        /// </summary>
        public static double operator +(int Number01, MaskDouble Number02)
        {
            return Number01 + Number02.Value;
        }
        public static double operator -(int Number01, MaskDouble Number02)
        {
            return Number01 - Number02.Value;
        }
        public static double operator *(int Number01, MaskDouble Number02)
        {
            return Number01 * Number02.Value;
        }
        /// <summary>
        /// Dividing an int by a masked 0 gives positive or negative infinity, or NaN for 0 / 0,
        /// rather than a DivideByZeroException.
        /// </summary>
        public static double operator /(int Number01, MaskDouble Number02)
        {
            return Number01 / Number02.Value;
        }
        public static double operator %(int Number01, MaskDouble Number02)
        {
            return Number01 % Number02.Value;
        }

        /// <summary>
        /// Mirror of the int-left forms; Number02 widens exactly.
        /// </summary>
        public static double operator +(MaskDouble Number01, int Number02)
        {
            return Number01.Value + Number02;
        }
        public static double operator -(MaskDouble Number01, int Number02)
        {
            return Number01.Value - Number02;
        }
        public static double operator *(MaskDouble Number01, int Number02)
        {
            return Number01.Value * Number02;
        }
        public static double operator /(MaskDouble Number01, int Number02)
        {
            return Number01.Value / Number02;
        }
        public static double operator %(MaskDouble Number01, int Number02)
        {
            return Number01.Value % Number02;
        }

        /// <summary>
        /// short operands widen exactly and behave as in the int forms.
        /// </summary>
        public static double operator +(short Number01, MaskDouble Number02)
        {
            return Number01 + Number02.Value;
        }
        public static double operator -(short Number01, MaskDouble Number02)
        {
            return Number01 - Number02.Value;
        }
        public static double operator *(short Number01, MaskDouble Number02)
        {
            return Number01 * Number02.Value;
        }
        public static double operator /(short Number01, MaskDouble Number02)
        {
            return Number01 / Number02.Value;
        }
        public static double operator %(short Number01, MaskDouble Number02)
        {
            return Number01 % Number02.Value;
        }

        /// <summary>
        /// Mirror of the short-left forms with the masked value first.
        /// </summary>
        public static double operator +(MaskDouble Number01, short Number02)
        {
            return Number01.Value + Number02;
        }
        public static double operator -(MaskDouble Number01, short Number02)
        {
            return Number01.Value - Number02;
        }
        public static double operator *(MaskDouble Number01, short Number02)
        {
            return Number01.Value * Number02;
        }
        public static double operator /(MaskDouble Number01, short Number02)
        {
            return Number01.Value / Number02;
        }
        public static double operator %(MaskDouble Number01, short Number02)
        {
            return Number01.Value % Number02;
        }

        /// <summary>
        /// With a plain double on the left, only the right operand is decoded.
        /// </summary>
        public static double operator +(double Number01, MaskDouble Number02)
        {
            return Number01 + Number02.Value;
        }
        public static double operator -(double Number01, MaskDouble Number02)
        {
            return Number01 - Number02.Value;
        }
        public static double operator *(double Number01, MaskDouble Number02)
        {
            return Number01 * Number02.Value;
        }
        public static double operator /(double Number01, MaskDouble Number02)
        {
            return Number01 / Number02.Value;
        }
        public static double operator %(double Number01, MaskDouble Number02)
        {
            return Number01 % Number02.Value;
        }

        /// <summary>
        /// This is the exact-match overload for a double right operand, so new MaskDouble(1.5) +
        /// 2.0 runs one decode and returns 3.5.
        /// </summary>
        public static double operator +(MaskDouble Number01, double Number02)
        {
            return Number01.Value + Number02;
        }
        public static double operator -(MaskDouble Number01, double Number02)
        {
            return Number01.Value - Number02;
        }
        public static double operator *(MaskDouble Number01, double Number02)
        {
            return Number01.Value * Number02;
        }
        public static double operator /(MaskDouble Number01, double Number02)
        {
            return Number01.Value / Number02;
        }
        public static double operator %(MaskDouble Number01, double Number02)
        {
            return Number01.Value % Number02;
        }

        /// <summary>
        /// A float operand is widened to double first, so float rounding carries through: 0.1f +
        /// new MaskDouble(0) gives about 0.100000001490116, not 0.1.
        /// </summary>
        public static double operator +(float Number01, MaskDouble Number02)
        {
            return Number01 + Number02.Value;
        }
        public static double operator -(float Number01, MaskDouble Number02)
        {
            return Number01 - Number02.Value;
        }
        public static double operator *(float Number01, MaskDouble Number02)
        {
            return Number01 * Number02.Value;
        }
        public static double operator /(float Number01, MaskDouble Number02)
        {
            return Number01 / Number02.Value;
        }
        public static double operator %(float Number01, MaskDouble Number02)
        {
            return Number01 % Number02.Value;
        }

        /// <summary>
        /// Same widening with the float on the right.
        /// </summary>
        public static double operator +(MaskDouble Number01, float Number02)
        {
            return Number01.Value + Number02;
        }
        public static double operator -(MaskDouble Number01, float Number02)
        {
            return Number01.Value - Number02;
        }
        public static double operator *(MaskDouble Number01, float Number02)
        {
            return Number01.Value * Number02;
        }
        public static double operator /(MaskDouble Number01, float Number02)
        {
            return Number01.Value / Number02;
        }
        public static double operator %(MaskDouble Number01, float Number02)
        {
            return Number01.Value % Number02;
        }

        /// <summary>
        /// Adds 1 to the decoded value and encodes the sum into a new instance through the implicit
        /// conversion, so the result always has a new salt and Changed false; the 1f literal widens
        /// exactly to 1.0.
        /// </summary>
        public static MaskDouble operator ++(MaskDouble Number01)
        {
            return Number01.Value + 1f;
        }
        /// <summary>
        /// For a changed instance this yields its random value minus 1, and the returned instance
        /// is not flagged.
        /// </summary>
        public static MaskDouble operator --(MaskDouble Number01)
        {
            return Number01.Value - 1f;
        }
        #endregion
        #region (operator ==)
        /// <summary>
        /// Each comparison decodes the masked side and compares as doubles. The early-false form
        /// gives the same results as the plain double operator, including for NaN.
        /// </summary>
        public static bool operator ==(MaskDouble LeftSide, MaskLong RightSide)
        {
            if (LeftSide.Value != RightSide) return false;
            return true;
        }
        /// <summary>
        /// != is the negation of the == test, so with NaN on either side == is false and != is
        /// true, as with doubles.
        /// </summary>
        public static bool operator !=(MaskDouble LeftSide, MaskLong RightSide)
        {
            if (LeftSide.Value == RightSide) return false;
            return true;
        }
        public static bool operator <(MaskDouble LeftSide, MaskLong RightSide)
        {
            if (!(LeftSide.Value < RightSide)) return false;
            return true;
        }
        public static bool operator >(MaskDouble LeftSide, MaskLong RightSide)
        {
            if (!(LeftSide.Value > RightSide)) return false;
            return true;
        }
        public static bool operator <=(MaskDouble LeftSide, MaskLong RightSide)
        {
            if (!(LeftSide.Value <= RightSide)) return false;
            return true;
        }
        public static bool operator >=(MaskDouble LeftSide, MaskLong RightSide)
        {
            if (!(LeftSide.Value >= RightSide)) return false;
            return true;
        }
        public static bool operator ==(MaskDouble LeftSide, MaskInt RightSide)
        {
            if (LeftSide.Value != RightSide) return false;
            return true;
        }
        public static bool operator !=(MaskDouble LeftSide, MaskInt RightSide)
        {
            if (LeftSide.Value == RightSide) return false;
            return true;
        }
        public static bool operator <(MaskDouble LeftSide, MaskInt RightSide)
        {
            if (!(LeftSide.Value < RightSide)) return false;
            return true;
        }
        public static bool operator >(MaskDouble LeftSide, MaskInt RightSide)
        {
            if (!(LeftSide.Value > RightSide)) return false;
            return true;
        }
        public static bool operator <=(MaskDouble LeftSide, MaskInt RightSide)
        {
            if (!(LeftSide.Value <= RightSide)) return false;
            return true;
        }
        public static bool operator >=(MaskDouble LeftSide, MaskInt RightSide)
        {
            if (!(LeftSide.Value >= RightSide)) return false;
            return true;
        }
        public static bool operator ==(MaskDouble LeftSide, MaskShort RightSide)
        {
            if (LeftSide.Value != RightSide) return false;
            return true;
        }
        public static bool operator !=(MaskDouble LeftSide, MaskShort RightSide)
        {
            if (LeftSide.Value == RightSide) return false;
            return true;
        }
        public static bool operator <(MaskDouble LeftSide, MaskShort RightSide)
        {
            if (!(LeftSide.Value < RightSide)) return false;
            return true;
        }
        public static bool operator >(MaskDouble LeftSide, MaskShort RightSide)
        {
            if (!(LeftSide.Value > RightSide)) return false;
            return true;
        }
        public static bool operator <=(MaskDouble LeftSide, MaskShort RightSide)
        {
            if (!(LeftSide.Value <= RightSide)) return false;
            return true;
        }
        public static bool operator >=(MaskDouble LeftSide, MaskShort RightSide)
        {
            if (!(LeftSide.Value >= RightSide)) return false;
            return true;
        }
        /// <summary>
        /// Two masked values compare by decoded number, not by stored fields, so two instances
        /// holding 2.5 under different salts are equal.
        /// </summary>
        public static bool operator ==(MaskDouble LeftSide, MaskDouble RightSide)
        {
            if (LeftSide.Value != RightSide.Value) return false;
            return true;
        }
        public static bool operator !=(MaskDouble LeftSide, MaskDouble RightSide)
        {
            if (LeftSide.Value == RightSide.Value) return false;
            return true;
        }
        /// <summary>
        /// An ordering with NaN is false in every direction, so NaN is neither less, greater nor
        /// equal.
        /// </summary>
        public static bool operator <(MaskDouble LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide.Value < RightSide.Value)) return false;
            return true;
        }
        public static bool operator >(MaskDouble LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide.Value > RightSide.Value)) return false;
            return true;
        }
        public static bool operator <=(MaskDouble LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide.Value <= RightSide.Value)) return false;
            return true;
        }
        public static bool operator >=(MaskDouble LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide.Value >= RightSide.Value)) return false;
            return true;
        }
        /// <summary>
        /// MaskFloat sides compare through MaskFloat's own conversion or operators.
        /// </summary>
        public static bool operator ==(MaskDouble LeftSide, MaskFloat RightSide)
        {
            if (LeftSide.Value != RightSide) return false;
            return true;
        }
        public static bool operator !=(MaskDouble LeftSide, MaskFloat RightSide)
        {
            if (LeftSide.Value == RightSide) return false;
            return true;
        }
        public static bool operator <(MaskDouble LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide.Value < RightSide)) return false;
            return true;
        }
        public static bool operator >(MaskDouble LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide.Value > RightSide)) return false;
            return true;
        }
        public static bool operator <=(MaskDouble LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide.Value <= RightSide)) return false;
            return true;
        }
        public static bool operator >=(MaskDouble LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide.Value >= RightSide)) return false;
            return true;
        }

        /// <summary>
        /// A long compared with a masked double is widened first, so 9007199254740993L == new
        /// MaskDouble(9007199254740992) is true.
        /// </summary>
        public static bool operator ==(long LeftSide, MaskDouble RightSide)
        {
            if (LeftSide != RightSide.Value) return false;
            return true;
        }
        public static bool operator !=(long LeftSide, MaskDouble RightSide)
        {
            if (LeftSide == RightSide.Value) return false;
            return true;
        }
        public static bool operator <(long LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide < RightSide.Value)) return false;
            return true;
        }
        public static bool operator >(long LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide > RightSide.Value)) return false;
            return true;
        }
        public static bool operator <=(long LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide <= RightSide.Value)) return false;
            return true;
        }
        public static bool operator >=(long LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide >= RightSide.Value)) return false;
            return true;
        }

        /// <summary>
        /// Same widening with the long on the right.
        /// </summary>
        public static bool operator ==(MaskDouble LeftSide, long RightSide)
        {
            if (LeftSide.Value != RightSide) return false;
            return true;
        }
        public static bool operator !=(MaskDouble LeftSide, long RightSide)
        {
            if (LeftSide.Value == RightSide) return false;
            return true;
        }
        public static bool operator <(MaskDouble LeftSide, long RightSide)
        {
            if (!(LeftSide.Value < RightSide)) return false;
            return true;
        }
        public static bool operator >(MaskDouble LeftSide, long RightSide)
        {
            if (!(LeftSide.Value > RightSide)) return false;
            return true;
        }
        public static bool operator <=(MaskDouble LeftSide, long RightSide)
        {
            if (!(LeftSide.Value <= RightSide)) return false;
            return true;
        }
        public static bool operator >=(MaskDouble LeftSide, long RightSide)
        {
            if (!(LeftSide.Value >= RightSide)) return false;
            return true;
        }

        /// <summary>
        /// int sides widen exactly, so these comparisons match comparing the two numbers directly.
        /// </summary>
        public static bool operator ==(int LeftSide, MaskDouble RightSide)
        {
            if (LeftSide != RightSide.Value) return false;
            return true;
        }
        public static bool operator !=(int LeftSide, MaskDouble RightSide)
        {
            if (LeftSide == RightSide.Value) return false;
            return true;
        }
        public static bool operator <(int LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide < RightSide.Value)) return false;
            return true;
        }
        public static bool operator >(int LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide > RightSide.Value)) return false;
            return true;
        }
        public static bool operator <=(int LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide <= RightSide.Value)) return false;
            return true;
        }
        public static bool operator >=(int LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide >= RightSide.Value)) return false;
            return true;
        }
        public static bool operator ==(MaskDouble LeftSide, int RightSide)
        {
            if (LeftSide.Value != RightSide) return false;
            return true;
        }
        public static bool operator !=(MaskDouble LeftSide, int RightSide)
        {
            if (LeftSide.Value == RightSide) return false;
            return true;
        }
        public static bool operator <(MaskDouble LeftSide, int RightSide)
        {
            if (!(LeftSide.Value < RightSide)) return false;
            return true;
        }
        public static bool operator >(MaskDouble LeftSide, int RightSide)
        {
            if (!(LeftSide.Value > RightSide)) return false;
            return true;
        }
        public static bool operator <=(MaskDouble LeftSide, int RightSide)
        {
            if (!(LeftSide.Value <= RightSide)) return false;
            return true;
        }
        public static bool operator >=(MaskDouble LeftSide, int RightSide)
        {
            if (!(LeftSide.Value >= RightSide)) return false;
            return true;
        }

        /// <summary>
        /// short sides also widen exactly and behave as in the int forms.
        /// </summary>
        public static bool operator ==(short LeftSide, MaskDouble RightSide)
        {
            if (LeftSide != RightSide.Value) return false;
            return true;
        }
        public static bool operator !=(short LeftSide, MaskDouble RightSide)
        {
            if (LeftSide == RightSide.Value) return false;
            return true;
        }
        public static bool operator <(short LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide < RightSide.Value)) return false;
            return true;
        }
        public static bool operator >(short LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide > RightSide.Value)) return false;
            return true;
        }
        public static bool operator <=(short LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide <= RightSide.Value)) return false;
            return true;
        }
        public static bool operator >=(short LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide >= RightSide.Value)) return false;
            return true;
        }
        public static bool operator ==(MaskDouble LeftSide, short RightSide)
        {
            if (LeftSide.Value != RightSide) return false;
            return true;
        }
        public static bool operator !=(MaskDouble LeftSide, short RightSide)
        {
            if (LeftSide.Value == RightSide) return false;
            return true;
        }
        public static bool operator <(MaskDouble LeftSide, short RightSide)
        {
            if (!(LeftSide.Value < RightSide)) return false;
            return true;
        }
        public static bool operator >(MaskDouble LeftSide, short RightSide)
        {
            if (!(LeftSide.Value > RightSide)) return false;
            return true;
        }
        public static bool operator <=(MaskDouble LeftSide, short RightSide)
        {
            if (!(LeftSide.Value <= RightSide)) return false;
            return true;
        }
        public static bool operator >=(MaskDouble LeftSide, short RightSide)
        {
            if (!(LeftSide.Value >= RightSide)) return false;
            return true;
        }

        /// <summary>
        /// A plain double side is compared unchanged against the decoded value.
        /// </summary>
        public static bool operator ==(double LeftSide, MaskDouble RightSide)
        {
            if (LeftSide != RightSide.Value) return false;
            return true;
        }
        public static bool operator !=(double LeftSide, MaskDouble RightSide)
        {
            if (LeftSide == RightSide.Value) return false;
            return true;
        }
        public static bool operator <(double LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide < RightSide.Value)) return false;
            return true;
        }
        public static bool operator >(double LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide > RightSide.Value)) return false;
            return true;
        }
        public static bool operator <=(double LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide <= RightSide.Value)) return false;
            return true;
        }
        public static bool operator >=(double LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide >= RightSide.Value)) return false;
            return true;
        }
        public static bool operator ==(MaskDouble LeftSide, double RightSide)
        {
            if (LeftSide.Value != RightSide) return false;
            return true;
        }
        public static bool operator !=(MaskDouble LeftSide, double RightSide)
        {
            if (LeftSide.Value == RightSide) return false;
            return true;
        }
        public static bool operator <(MaskDouble LeftSide, double RightSide)
        {
            if (!(LeftSide.Value < RightSide)) return false;
            return true;
        }
        public static bool operator >(MaskDouble LeftSide, double RightSide)
        {
            if (!(LeftSide.Value > RightSide)) return false;
            return true;
        }
        public static bool operator <=(MaskDouble LeftSide, double RightSide)
        {
            if (!(LeftSide.Value <= RightSide)) return false;
            return true;
        }
        public static bool operator >=(MaskDouble LeftSide, double RightSide)
        {
            if (!(LeftSide.Value >= RightSide)) return false;
            return true;
        }

        /// <summary>
        /// A float side widens first: 0.1f == new MaskDouble(0.1) is false, because 0.1f widens to
        /// about 0.100000001490116.
        /// </summary>
        public static bool operator ==(float LeftSide, MaskDouble RightSide)
        {
            if (LeftSide != RightSide.Value) return false;
            return true;
        }
        public static bool operator !=(float LeftSide, MaskDouble RightSide)
        {
            if (LeftSide == RightSide.Value) return false;
            return true;
        }
        public static bool operator <(float LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide < RightSide.Value)) return false;
            return true;
        }
        public static bool operator >(float LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide > RightSide.Value)) return false;
            return true;
        }
        public static bool operator <=(float LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide <= RightSide.Value)) return false;
            return true;
        }
        public static bool operator >=(float LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide >= RightSide.Value)) return false;
            return true;
        }
        /// <summary>
        /// Same float widening with the masked value on the left; values such as 0.5 and 0.25
        /// compare equal because both types hold them exactly.
        /// </summary>
        public static bool operator ==(MaskDouble LeftSide, float RightSide)
        {
            if (LeftSide.Value != RightSide) return false;
            return true;
        }
        public static bool operator !=(MaskDouble LeftSide, float RightSide)
        {
            if (LeftSide.Value == RightSide) return false;
            return true;
        }
        public static bool operator <(MaskDouble LeftSide, float RightSide)
        {
            if (!(LeftSide.Value < RightSide)) return false;
            return true;
        }
        public static bool operator >(MaskDouble LeftSide, float RightSide)
        {
            if (!(LeftSide.Value > RightSide)) return false;
            return true;
        }
        public static bool operator <=(MaskDouble LeftSide, float RightSide)
        {
            if (!(LeftSide.Value <= RightSide)) return false;
            return true;
        }
        public static bool operator >=(MaskDouble LeftSide, float RightSide)
        {
            if (!(LeftSide.Value >= RightSide)) return false;
            return true;
        }
        #endregion
        #endregion

        /// <summary>
        /// Formats the decoded number with double.ToString, which uses the current culture; a
        /// changed instance prints its random value and a default one prints 0.
        /// </summary>
        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
