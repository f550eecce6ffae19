/*
 * Keeps a float in memory only in an encoded form, decodes it on every use, and detects stored
 * bits that no longer agree with each other. Masking encodes the raw 32-bit pattern twice with a
 * salt: once directly and once as its complement. It keeps the pattern's lowest bit in the salt
 * field and trades 16-bit halves between the two fields. UnMasking undoes each step on both copies
 * and compares them. On a mismatch it sets Changed and returns a random decoy. Every conversion,
 * arithmetic, comparison and ToString member reads the private Value property, so each use runs
 * that check; arithmetic results are plain float or double, while ++ and -- return a newly masked
 * MaskFloat.
 */
using System;

namespace DataKit
{
    /// <summary>
    /// 마스킹 부동소숫점 수체 클래스입니다.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public struct MaskFloat
    {
        /// <summary>
        /// 생성자를 통해 초기화 되었는지를 판단하는 값
        /// </summary>
        private bool IsInit;

        /// <summary>
        /// 값이 변질됬는지 여부
        /// </summary>
        private bool _Changed;

        /// <summary>
        /// 역산 정수초기화가 불가능한 불가능한  정수(Lock)
        /// </summary>
        private Union_4byte IValue01;

        /// <summary>
        /// 역산 정수초기화가 불가능한 불가능한 정수(Key)
        /// </summary>
        private Union_4byte IValue02;

        /// <summary>
        /// 마스킹 솔트 값 및 원본 최하위 비트 보관 필드
        /// </summary>
        private Union_2byte Solt;

        /// <summary>
        /// 값이 변질됬는지 여부를 리턴합니다.
        /// </summary>
        public bool Changed
        {
            // Reading Changed decodes the value first, because the mismatch check only runs inside
            // UnMasking. A default-constructed value is also masked as 0 here before the flag is
            // returned.
            get
            {
                this.UnMasking();
                return _Changed;
            }
            // Only Masking, which clears it, and UnMasking, which raises it on a mismatch, write
            // the flag. Callers can read it but cannot reset it without assigning a new value.
            private set
            {
                this._Changed = value;
            }
        }

        /// <summary>
        /// 사용 가능한 최대의 값을 리턴합니다.
        /// </summary>
        public static float MaxValue
        {
            // This is a plain, unmasked float constant. It only reports the range a MaskFloat can
            // carry, since any float bit pattern round-trips through the encoding.
            get
            {
                return float.MaxValue;
            }
        }

        /// <summary>
        /// 사용 가능한 최소의 값을 리턴합니다.
        /// </summary>
        public static float MinValue
        {
            // float.MinValue is the most negative finite float, about -3.4e38, not the smallest
            // positive value.
            get
            {
                return float.MinValue;
            }
        }

        /// <summary>
        /// 실제수식에 사용할 복호화된 값입니다.
        /// </summary>
        private float Value
        {
            // Each read runs the full decode and comparison, and it can also write IsInit and
            // Changed on the instance being read. For a struct copy, those writes stay on the
            // copy.
            get
            {
                return this.UnMasking();
            }
            // Each write draws a new salt and clears Changed. Assigning the same number twice
            // therefore leaves different stored bits.
            set
            {
                this.Masking(value);
            }
        }

        /// <summary>
        /// 부동소숫점 변수들을 역산이 불가능하도록 마스킹하여 별도의 변수에 암호화 저장합니다.
        /// </summary>
        private void Masking(float MaskValue)
        {
            // IsInit is set before anything else, so UnMasking never re-enters its default-to-zero
            // branch for this value.
            this.IsInit = true;

            // 마스킹 값 저장
            Union_4byte St_MaskedValue = default(Union_4byte);
            // The float is handled as its raw 32-bit pattern through the union, so every bit,
            // including the sign bit and NaN payloads, goes through the integer transform.
            St_MaskedValue.m_float = MaskValue;

            // The salt lies in 100..8191 and fits in 13 bits. Bit 14 of Solt is therefore free to
            // carry the original lowest bit, which both encoded halves lose when they are shifted
            // right by one.
            Solt.m_short = (short)SoltRand.Next(100, 8192);
            // The lowest bit of the float pattern is stored in Solt bit 14 (0x4000). Without it,
            // decoding could only return the pattern with bit 0 cleared.
            if ((St_MaskedValue.m_int & 1) == 1)
            {
                // The flag is ORed into Solt before either encoded half is computed, so the value
                // added to and subtracted from the halves includes the 0x4000 as well. Decoding
                // subtracts the same Solt.m_short, so it cancels out. Example: salt 100 with an
                // odd pattern gives Solt.m_short = 16484. The largest possible result, 8191 |
                // 16384 = 24575, stays below 32768, so m_short is never negative.
                this.Solt.m_ushort |= 0b100000000000000;
            }
            else
            {
                // Next(100, 8192) never sets bit 14, so this clear only keeps the flag at 0 when
                // bit 0 of the pattern is 0.
                this.Solt.m_ushort &= 0b1011111111111111;
            }

            // -상황 : 복호 2개의 값이 다르면 SoltRand.NextDouble(); 리턴하도록 하여 감시기능

            //암호방식 : hi.(원본에서 부호비트 돌리고 솟트만큼 빼기)
            //암호방식 : lo.(원본에서 부호비트 돌리고 솟트만큼 더하기)

            IValue01.m_int = ((St_MaskedValue.m_int >> 1 & 0b01111111111111111111111111111111) + Solt.m_short);  // 원본부호 제거 + 솔트 더하기
            // The second half encodes the bitwise complement with the salt subtracted. Decoding
            // undoes both halves independently, and they must agree. Example: 1.0f is 0x3F800000;
            // with salt 100, IValue01 = 0x1FC00064 and IValue02 = 0x203FFF9B.
            IValue02.m_int = ((~St_MaskedValue.m_int >> 1 & 0b01111111111111111111111111111111) - Solt.m_short);   // 원본부호 제거 + 솔트 빼기

            // 암호 방식 호환성를 위해 2Byte 단위로 Swap <- 미스마스킹 해도 SoltRand효과가 과도하게 적으므로 무력화 현상: SoltRang의 영향력으로 영향력를 키우기 위함
            UInt16 Swap = IValue01._s0;
            // The low half of IValue01 and the high half of IValue02 are exchanged, so neither
            // field holds one complete encoded value. UnMasking swaps them back when it rebuilds
            // Key and Lock. Both methods must keep this same half layout.
            IValue01._s0 = IValue02._s2;
            // After the exchange, IValue01 holds the original IValue01 high half followed by the
            // original IValue02 high half. IValue02 holds the original IValue01 low half followed
            // by the original IValue02 low half. UnMasking relies on exactly this placement.
            IValue02._s2 = Swap;

            // Each fresh masking clears the tamper flag. A value that was detected as changed
            // becomes unflagged once it is assigned again.
            this.Changed = false;
        }

        /// <summary>
        /// 마스킹한 변수를 다시 풀어서 리턴합니다.
        /// </summary>
        /// <returns></returns>
        private float UnMasking()
        {
            // 만약 생성자를 통해 값이 Null이면 0을 초기화한다.
            if (!this.IsInit)
            {
                // A default(MaskFloat), for example an array element or an unassigned field, has
                // all-zero fields and no valid encoding. It is masked as 0 here, so it decodes to
                // 0 and is not reported as tampered.
                this.Value = 0;
                // Struct values are often read through a copy, for example an operator parameter
                // or the argument of the conversion to float. In that case this initialization
                // lands on the copy. The caller's default value stays uninitialized and is masked
                // again, with a new salt, on every such read.
                this.IsInit = true;
            }

            // -상황 : 복호 2개의 값이 다르면 SoltRand.NextDouble(); 리턴하도록 하여 감시기능

            Union_4byte Key = default(Union_4byte);
            // Trace with 1.0f and salt 100. Key comes back as 0x1FC00064, and (Key - 100) << 1
            // gives 0x3F800000. The left shift also moves the encoded bit 30 back into bit 31,
            // which restores the sign of a negative float.
            Key._s2 = IValue01._s2;  // 키의 상위 16비트를 할당
            // Key is rebuilt from IValue01's high half and from IValue02's high half, which holds
            // IValue01's swapped-out low half. The result is the original IValue01.
            Key._s0 = IValue02._s2;  // 키의 하위 16비트를 할당

            // Key를 무결성 역산하는 로직 
            int Key_Int = (Key.m_int - Solt.m_short) << 1;

            // Trace with 1.0f and salt 100. The rebuilt Lock plus 100 is 0x603FFFFF. Shifting left
            // gives 0xC07FFFFE, and complementing gives 0x3F800001. The low-bit step below turns
            // that into 0x3F800000.
            Union_4byte Lock = default(Union_4byte);
            Lock._s2 = IValue01._s0;  // 잠금의 상위 16비트를 할당
            // Lock is rebuilt as the original IValue02 in the same way.
            Lock._s0 = IValue02._s0;  // 잠금의 하위 16비트를 할당

            // Lock을 무결성 역산하는 로직 
            int Lock_Int = ~((Lock.m_int + Solt.m_short) << 1);

            // 암호를 가한 부호 비트 BitShift로 다시 되살리기
            if ((Solt.m_ushort & 0b100000000000000) == 0b100000000000000)
            {
                // Before this step Key_Int always ends in bit 0 = 0, because of the left shift.
                // Lock_Int always ends in 1, because the complement flips the shifted-in zero.
                // Forcing both bits from the Solt flag is what lets a valid pair compare equal. An
                // odd pattern, such as a NaN with its lowest payload bit set, only round-trips
                // through this branch.
                Key_Int |= 1;
                Lock_Int |= 1;
            }
            else
            {
                // The flag is clear for even patterns, which include 1.0f (0x3F800000). Clearing
                // bit 0 of Lock_Int removes the 1 that the complement produced.
                Key_Int &= ~1;
                Lock_Int &= ~1;
            }

            // 원래 값으로 치환하기
            if (Key_Int != Lock_Int)
            {
                // The check compares integer bit patterns, not floats. A stored NaN therefore
                // passes, even though NaN never equals itself as a float, and -0.0f stays distinct
                // from 0.0f.
                this.Changed = true;
                // NextDouble gives a value from 0 up to just below 1, and the cast narrows it to
                // float. A new decoy is drawn on every read, so repeated reads of a changed value
                // usually disagree with each other. The stored fields are left untouched, so later
                // reads keep failing until a new value is assigned.
                return (float)SoltRand.NextDouble();
            }

            // Storing the checked integer pattern back into the union and reading m_float
            // reinterprets the same 32 bits as a float, without any numeric conversion.
            Key.m_int = Key_Int;
            return Key.m_float;
        }

        /// <summary>
        /// Each field is zeroed first because a struct constructor must assign every field before
        /// calling the Value setter. The setter then draws a fresh salt and sets IsInit.
        /// </summary>
        public MaskFloat(float Number)
        {
            this.IsInit = default(bool);
            this._Changed = default(bool);
            this.IValue01 = default(Union_4byte);
            this.IValue02 = default(Union_4byte);
            this.Solt = default(Union_2byte);

            // Every construction, and every implicit conversion from float, draws a new random
            // salt. The same number is therefore stored with different bits each time.
            Value = Number;
        }

        /// <summary>
        /// Because int and long convert implicitly to float, a line such as MaskFloat x = 3; also
        /// compiles through this operator. A double needs an explicit cast first, since double to
        /// float is not implicit. Every conversion masks the value afresh with its own salt.
        /// </summary>
        public static implicit operator MaskFloat(float Number)
        {
            return new MaskFloat(Number);
        }

        /// <summary>
        /// Number arrives as a copy. Any Changed flag raised while decoding it, or any zero
        /// initialization of a default value, therefore stays on that copy, and the caller's
        /// variable is not updated.
        /// </summary>
        public static implicit operator float(MaskFloat Number)
        {
            return Number.Value;
        }

        /// <summary>
        /// The MaskLong operand takes part through a conversion that MaskLong itself supplies. Only
        /// the MaskFloat side is decoded here, through Value. The sum is returned as a plain float
        /// and is not re-masked.
        /// </summary>
        public static float operator +(MaskFloat Number01, MaskLong Number02)
        {
            return Number01.Value + Number02;
        }

        public static float operator -(MaskFloat Number01, MaskLong Number02)
        {
            return Number01.Value - Number02;
        }

        public static float operator *(MaskFloat Number01, MaskLong Number02)
        {
            return Number01.Value * Number02;
        }

        public static float operator /(MaskFloat Number01, MaskLong Number02)
        {
            return Number01.Value / Number02;
        }

        public static float operator %(MaskFloat Number01, MaskLong Number02)
        {
            // The float remainder keeps the sign of the dividend. For example, -5.5f % 2 gives
            // -1.5.
            return Number01.Value % Number02;
        }

        /// <summary>
        /// This group mirrors the MaskLong group, with the MaskInt operand converted in the same
        /// way.
        /// </summary>
        public static float operator +(MaskFloat Number01, MaskInt Number02)
        {
            return Number01.Value + Number02;
        }

        public static float operator -(MaskFloat Number01, MaskInt Number02)
        {
            return Number01.Value - Number02;
        }

        public static float operator *(MaskFloat Number01, MaskInt Number02)
        {
            return Number01.Value * Number02;
        }

        public static float operator /(MaskFloat Number01, MaskInt Number02)
        {
            return Number01.Value / Number02;
        }

        public static float operator %(MaskFloat Number01, MaskInt Number02)
        {
            return Number01.Value % Number02;
        }

        /// <summary>
        /// The same pattern applies to MaskShort operands.
        /// </summary>
        public static float operator +(MaskFloat Number01, MaskShort Number02)
        {
            return Number01.Value + Number02;
        }

        public static float operator -(MaskFloat Number01, MaskShort Number02)
        {
            return Number01.Value - Number02;
        }

        public static float operator *(MaskFloat Number01, MaskShort Number02)
        {
            return Number01.Value * Number02;
        }

        public static float operator /(MaskFloat Number01, MaskShort Number02)
        {
            return Number01.Value / Number02;
        }

        public static float operator %(MaskFloat Number01, MaskShort Number02)
        {
            return Number01.Value % Number02;
        }

        /// <summary>
        /// Mixing with MaskDouble widens the decoded float to double, so the result is double, not
        /// float.
        /// </summary>
        public static double operator +(MaskFloat Number01, MaskDouble Number02)
        {
            return Number01.Value + Number02;
        }

        public static double operator -(MaskFloat Number01, MaskDouble Number02)
        {
            return Number01.Value - Number02;
        }

        public static double operator *(MaskFloat Number01, MaskDouble Number02)
        {
            return Number01.Value * Number02;
        }

        public static double operator /(MaskFloat Number01, MaskDouble Number02)
        {
            return Number01.Value / Number02;
        }

        public static double operator %(MaskFloat Number01, MaskDouble Number02)
        {
            return Number01.Value % Number02;
        }

        public static float operator +(MaskFloat Number01, MaskFloat Number02)
        {
            // Both operands are decoded, and each is checked on its own. To keep the result
            // masked, assign it to a MaskFloat, which draws a new salt.
            return Number01.Value + Number02.Value;
        }

        public static float operator -(MaskFloat Number01, MaskFloat Number02)
        {
            return Number01.Value - Number02.Value;
        }

        public static float operator *(MaskFloat Number01, MaskFloat Number02)
        {
            return Number01.Value * Number02.Value;
        }

        public static float operator /(MaskFloat Number01, MaskFloat Number02)
        {
            // Float division never throws. A decoded divisor of 0 gives positive or negative
            // infinity, and 0 / 0 gives NaN. Either result can then be stored in a MaskFloat.
            return Number01.Value / Number02.Value;
        }

        public static float operator %(MaskFloat Number01, MaskFloat Number02)
        {
            return Number01.Value % Number02.Value;
        }

        /// <summary>
        /// The Int64 operand is converted to float before the arithmetic, so large longs lose
        /// precision.
        /// </summary>
        public static float operator +(Int64 Number01, MaskFloat Number02)
        {
            return Number01 + Number02.Value;
        }

        public static float operator -(Int64 Number01, MaskFloat Number02)
        {
            // Example: 16777217L - (MaskFloat)1f first turns the long into 16777216f, so the
            // result is 16777215 rather than 16777216.
            return Number01 - Number02.Value;
        }

        public static float operator *(Int64 Number01, MaskFloat Number02)
        {
            return Number01 * Number02.Value;
        }

        public static float operator /(Int64 Number01, MaskFloat Number02)
        {
            return Number01 / Number02.Value;
        }

        public static float operator %(Int64 Number01, MaskFloat Number02)
        {
            return Number01 % Number02.Value;
        }

        /// <summary>
        /// These mirror the Int64-left operators. The long is still converted to float before the
        /// arithmetic.
        /// </summary>
        public static float operator +(MaskFloat Number01, Int64 Number02)
        {
            return Number01.Value + Number02;
        }

        public static float operator -(MaskFloat Number01, Int64 Number02)
        {
            return Number01.Value - Number02;
        }

        public static float operator *(MaskFloat Number01, Int64 Number02)
        {
            return Number01.Value * Number02;
        }

        public static float operator /(MaskFloat Number01, Int64 Number02)
        {
            return Number01.Value / Number02;
        }

        public static float operator %(MaskFloat Number01, Int64 Number02)
        {
            return Number01.Value % Number02;
        }

        /// <summary>
        /// An int is also converted to float. Values beyond 16777216 in magnitude can round, so
        /// 16777217 + (MaskFloat)0f gives 16777216.
        /// </summary>
        public static float operator +(Int32 Number01, MaskFloat Number02)
        {
            return Number01 + Number02.Value;
        }

        public static float operator -(Int32 Number01, MaskFloat Number02)
        {
            return Number01 - Number02.Value;
        }

        public static float operator *(Int32 Number01, MaskFloat Number02)
        {
            return Number01 * Number02.Value;
        }

        public static float operator /(Int32 Number01, MaskFloat Number02)
        {
            return Number01 / Number02.Value;
        }

        public static float operator %(Int32 Number01, MaskFloat Number02)
        {
            return Number01 % Number02.Value;
        }

        public static float operator +(MaskFloat Number01, Int32 Number02)
        {
            return Number01.Value + Number02;
        }

        public static float operator -(MaskFloat Number01, Int32 Number02)
        {
            return Number01.Value - Number02;
        }

        public static float operator *(MaskFloat Number01, Int32 Number02)
        {
            return Number01.Value * Number02;
        }

        public static float operator /(MaskFloat Number01, Int32 Number02)
        {
            return Number01.Value / Number02;
        }

        public static float operator %(MaskFloat Number01, Int32 Number02)
        {
            return Number01.Value % Number02;
        }

        /// <summary>
        /// Every Int16 value is exactly representable as a float, so only the float arithmetic
        /// itself can round here.
        /// </summary>
        public static float operator +(Int16 Number01, MaskFloat Number02)
        {
            return Number01 + Number02.Value;
        }

        public static float operator -(Int16 Number01, MaskFloat Number02)
        {
            return Number01 - Number02.Value;
        }

        public static float operator *(Int16 Number01, MaskFloat Number02)
        {
            return Number01 * Number02.Value;
        }

        public static float operator /(Int16 Number01, MaskFloat Number02)
        {
            return Number01 / Number02.Value;
        }

        public static float operator %(Int16 Number01, MaskFloat Number02)
        {
            return Number01 % Number02.Value;
        }

        public static float operator +(MaskFloat Number01, Int16 Number02)
        {
            return Number01.Value + Number02;
        }

        public static float operator -(MaskFloat Number01, Int16 Number02)
        {
            return Number01.Value - Number02;
        }

        public static float operator *(MaskFloat Number01, Int16 Number02)
        {
            return Number01.Value * Number02;
        }

        public static float operator /(MaskFloat Number01, Int16 Number02)
        {
            return Number01.Value / Number02;
        }

        public static float operator %(MaskFloat Number01, Int16 Number02)
        {
            return Number01.Value % Number02;
        }

        /// <summary>
        /// The decoded float widens to double exactly, and the arithmetic then runs in double
        /// precision. Example: 0.1 + (MaskFloat)0.1f gives about 0.2000000015, because 0.1f is
        /// 0.100000001490116 as a double.
        /// </summary>
        public static double operator +(double Number01, MaskFloat Number02)
        {
            return Number01 + Number02.Value;
        }

        public static double operator -(double Number01, MaskFloat Number02)
        {
            return Number01 - Number02.Value;
        }

        public static double operator *(double Number01, MaskFloat Number02)
        {
            return Number01 * Number02.Value;
        }

        public static double operator /(double Number01, MaskFloat Number02)
        {
            return Number01 / Number02.Value;
        }

        public static double operator %(double Number01, MaskFloat Number02)
        {
            return Number01 % Number02.Value;
        }

        /// <summary>
        /// These mirror the double-left operators and return double.
        /// </summary>
        public static double operator +(MaskFloat Number01, double Number02)
        {
            return Number01.Value + Number02;
        }

        public static double operator -(MaskFloat Number01, double Number02)
        {
            return Number01.Value - Number02;
        }

        public static double operator *(MaskFloat Number01, double Number02)
        {
            return Number01.Value * Number02;
        }

        public static double operator /(MaskFloat Number01, double Number02)
        {
            return Number01.Value / Number02;
        }

        public static double operator %(MaskFloat Number01, double Number02)
        {
            return Number01.Value % Number02;
        }

        /// <summary>
        /// This is plain float arithmetic with only the right operand masked.
        /// </summary>
        public static float operator +(Single Number01, MaskFloat Number02)
        {
            return Number01 + Number02.Value;
        }

        public static float operator -(Single Number01, MaskFloat Number02)
        {
            return Number01 - Number02.Value;
        }

        public static float operator *(Single Number01, MaskFloat Number02)
        {
            return Number01 * Number02.Value;
        }

        public static float operator /(Single Number01, MaskFloat Number02)
        {
            return Number01 / Number02.Value;
        }

        public static float operator %(Single Number01, MaskFloat Number02)
        {
            return Number01 % Number02.Value;
        }

        /// <summary>
        /// This is plain float arithmetic with only the left operand masked.
        /// </summary>
        public static float operator +(MaskFloat Number01, Single Number02)
        {
            return Number01.Value + Number02;
        }

        public static float operator -(MaskFloat Number01, Single Number02)
        {
            return Number01.Value - Number02;
        }

        public static float operator *(MaskFloat Number01, Single Number02)
        {
            return Number01.Value * Number02;
        }

        public static float operator /(MaskFloat Number01, Single Number02)
        {
            return Number01.Value / Number02;
        }

        public static float operator %(MaskFloat Number01, Single Number02)
        {
            return Number01.Value % Number02;
        }

        /// <summary>
        /// C# assigns the returned value back to the variable for both x++ and ++x, so the variable
        /// ends up holding a newly salted MaskFloat.
        /// </summary>
        public static MaskFloat operator ++(MaskFloat Number01)
        {
            // The result is a new, re-salted MaskFloat. The operand itself is not modified in
            // place.
            return (MaskFloat)(Number01.Value + 1);
        }

        /// <summary>
        /// At large magnitudes a step of 1 can round away. For example, 33554432f decremented still
        /// decodes as 33554432.
        /// </summary>
        public static MaskFloat operator --(MaskFloat Number01)
        {
            return (MaskFloat)(Number01.Value - 1);
        }

        /// <summary>
        /// Each comparison decodes the MaskFloat side once and returns the raw comparison result.
        /// The if/return shape gives the same answer as returning the expression directly.
        /// </summary>
        public static bool operator ==(MaskFloat LeftSide, MaskLong RightSide)
        {
            if (LeftSide.Value != RightSide)
            {
                return false;
            }
            return true;
        }
        public static bool operator !=(MaskFloat LeftSide, MaskLong RightSide)
        {
            if (LeftSide.Value == RightSide)
            {
                return false;
            }
            return true;
        }
        public static bool operator <(MaskFloat LeftSide, MaskLong RightSide)
        {
            // If the decoded value is NaN, <, >, <= and >= are all false, so each of these
            // operators returns false.
            if (!(LeftSide.Value < RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator >(MaskFloat LeftSide, MaskLong RightSide)
        {
            if (!(LeftSide.Value > RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator <=(MaskFloat LeftSide, MaskLong RightSide)
        {
            if (!(LeftSide.Value <= RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator >=(MaskFloat LeftSide, MaskLong RightSide)
        {
            if (!(LeftSide.Value >= RightSide))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// These are the same six comparisons against a MaskInt operand, which is converted by its
        /// own type.
        /// </summary>
        public static bool operator ==(MaskFloat LeftSide, MaskInt RightSide)
        {
            if (LeftSide.Value != RightSide)
            {
                return false;
            }
            return true;
        }
        public static bool operator !=(MaskFloat LeftSide, MaskInt RightSide)
        {
            if (LeftSide.Value == RightSide)
            {
                return false;
            }
            return true;
        }
        public static bool operator <(MaskFloat LeftSide, MaskInt RightSide)
        {
            if (!(LeftSide.Value < RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator >(MaskFloat LeftSide, MaskInt RightSide)
        {
            if (!(LeftSide.Value > RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator <=(MaskFloat LeftSide, MaskInt RightSide)
        {
            if (!(LeftSide.Value <= RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator >=(MaskFloat LeftSide, MaskInt RightSide)
        {
            if (!(LeftSide.Value >= RightSide))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// These are the same comparisons against a MaskShort operand.
        /// </summary>
        public static bool operator ==(MaskFloat LeftSide, MaskShort RightSide)
        {
            if (LeftSide.Value != RightSide)
            {
                return false;
            }
            return true;
        }
        public static bool operator !=(MaskFloat LeftSide, MaskShort RightSide)
        {
            if (LeftSide.Value == RightSide)
            {
                return false;
            }
            return true;
        }
        public static bool operator <(MaskFloat LeftSide, MaskShort RightSide)
        {
            if (!(LeftSide.Value < RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator >(MaskFloat LeftSide, MaskShort RightSide)
        {
            if (!(LeftSide.Value > RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator <=(MaskFloat LeftSide, MaskShort RightSide)
        {
            if (!(LeftSide.Value <= RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator >=(MaskFloat LeftSide, MaskShort RightSide)
        {
            if (!(LeftSide.Value >= RightSide))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// These are the same comparisons against a MaskDouble operand. Which precision is used
        /// depends on the conversion MaskDouble supplies.
        /// </summary>
        public static bool operator ==(MaskFloat LeftSide, MaskDouble RightSide)
        {
            if (LeftSide.Value != RightSide)
            {
                return false;
            }
            return true;
        }
        public static bool operator !=(MaskFloat LeftSide, MaskDouble RightSide)
        {
            if (LeftSide.Value == RightSide)
            {
                return false;
            }
            return true;
        }
        public static bool operator <(MaskFloat LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide.Value < RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator >(MaskFloat LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide.Value > RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator <=(MaskFloat LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide.Value <= RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator >=(MaskFloat LeftSide, MaskDouble RightSide)
        {
            if (!(LeftSide.Value >= RightSide))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each side is decoded on every comparison. A tampered operand compares as its random
        /// decoy value. A NaN makes == false and != true.
        /// </summary>
        public static bool operator ==(MaskFloat LeftSide, MaskFloat RightSide)
        {
            if (LeftSide.Value != RightSide.Value)
            {
                return false;
            }
            return true;
        }
        public static bool operator !=(MaskFloat LeftSide, MaskFloat RightSide)
        {
            if (LeftSide.Value == RightSide.Value)
            {
                return false;
            }
            return true;
        }
        public static bool operator <(MaskFloat LeftSide, MaskFloat RightSide)
        {
            // Both sides are decoded for every ordering comparison. A changed operand is compared
            // using its freshly drawn decoy.
            if (!(LeftSide.Value < RightSide.Value))
            {
                return false;
            }
            return true;
        }
        public static bool operator >(MaskFloat LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide.Value > RightSide.Value))
            {
                return false;
            }
            return true;
        }
        public static bool operator <=(MaskFloat LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide.Value <= RightSide.Value))
            {
                return false;
            }
            return true;
        }
        public static bool operator >=(MaskFloat LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide.Value >= RightSide.Value))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The long is converted to float before comparing, so 16777217L == (MaskFloat)16777216f is
        /// true.
        /// </summary>
        public static bool operator ==(Int64 LeftSide, MaskFloat RightSide)
        {
            if (LeftSide != RightSide.Value)
            {
                return false;
            }
            return true;
        }
        public static bool operator !=(Int64 LeftSide, MaskFloat RightSide)
        {
            if (LeftSide == RightSide.Value)
            {
                return false;
            }
            return true;
        }
        public static bool operator <(Int64 LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide < RightSide.Value))
            {
                return false;
            }
            return true;
        }
        public static bool operator >(Int64 LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide > RightSide.Value))
            {
                return false;
            }
            return true;
        }
        public static bool operator <=(Int64 LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide <= RightSide.Value))
            {
                return false;
            }
            return true;
        }
        public static bool operator >=(Int64 LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide >= RightSide.Value))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This mirrors the Int64-left comparisons, with the same rounding of large longs.
        /// </summary>
        public static bool operator ==(MaskFloat LeftSide, Int64 RightSide)
        {
            if (LeftSide.Value != RightSide)
            {
                return false;
            }
            return true;
        }
        public static bool operator !=(MaskFloat LeftSide, Int64 RightSide)
        {
            if (LeftSide.Value == RightSide)
            {
                return false;
            }
            return true;
        }
        public static bool operator <(MaskFloat LeftSide, Int64 RightSide)
        {
            if (!(LeftSide.Value < RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator >(MaskFloat LeftSide, Int64 RightSide)
        {
            if (!(LeftSide.Value > RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator <=(MaskFloat LeftSide, Int64 RightSide)
        {
            if (!(LeftSide.Value <= RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator >=(MaskFloat LeftSide, Int64 RightSide)
        {
            if (!(LeftSide.Value >= RightSide))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// An int above 16777216 in magnitude can round in the same way before the comparison.
        /// </summary>
        public static bool operator ==(Int32 LeftSide, MaskFloat RightSide)
        {
            if (LeftSide != RightSide.Value)
            {
                return false;
            }
            return true;
        }
        public static bool operator !=(Int32 LeftSide, MaskFloat RightSide)
        {
            if (LeftSide == RightSide.Value)
            {
                return false;
            }
            return true;
        }
        public static bool operator <(Int32 LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide < RightSide.Value))
            {
                return false;
            }
            return true;
        }
        public static bool operator >(Int32 LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide > RightSide.Value))
            {
                return false;
            }
            return true;
        }
        public static bool operator <=(Int32 LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide <= RightSide.Value))
            {
                return false;
            }
            return true;
        }
        public static bool operator >=(Int32 LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide >= RightSide.Value))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This mirrors the Int32-left comparisons.
        /// </summary>
        public static bool operator ==(MaskFloat LeftSide, Int32 RightSide)
        {
            if (LeftSide.Value != RightSide)
            {
                return false;
            }
            return true;
        }
        public static bool operator !=(MaskFloat LeftSide, Int32 RightSide)
        {
            if (LeftSide.Value == RightSide)
            {
                return false;
            }
            return true;
        }
        public static bool operator <(MaskFloat LeftSide, Int32 RightSide)
        {
            if (!(LeftSide.Value < RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator >(MaskFloat LeftSide, Int32 RightSide)
        {
            if (!(LeftSide.Value > RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator <=(MaskFloat LeftSide, Int32 RightSide)
        {
            if (!(LeftSide.Value <= RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator >=(MaskFloat LeftSide, Int32 RightSide)
        {
            if (!(LeftSide.Value >= RightSide))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Int16 values convert to float exactly, so these comparisons involve no rounding.
        /// </summary>
        public static bool operator ==(Int16 LeftSide, MaskFloat RightSide)
        {
            if (LeftSide != RightSide.Value)
            {
                return false;
            }
            return true;
        }
        public static bool operator !=(Int16 LeftSide, MaskFloat RightSide)
        {
            if (LeftSide == RightSide.Value)
            {
                return false;
            }
            return true;
        }
        public static bool operator <(Int16 LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide < RightSide.Value))
            {
                return false;
            }
            return true;
        }
        public static bool operator >(Int16 LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide > RightSide.Value))
            {
                return false;
            }
            return true;
        }
        public static bool operator <=(Int16 LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide <= RightSide.Value))
            {
                return false;
            }
            return true;
        }
        public static bool operator >=(Int16 LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide >= RightSide.Value))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This mirrors the Int16-left comparisons.
        /// </summary>
        public static bool operator ==(MaskFloat LeftSide, Int16 RightSide)
        {
            if (LeftSide.Value != RightSide)
            {
                return false;
            }
            return true;
        }
        public static bool operator !=(MaskFloat LeftSide, Int16 RightSide)
        {
            if (LeftSide.Value == RightSide)
            {
                return false;
            }
            return true;
        }
        public static bool operator <(MaskFloat LeftSide, Int16 RightSide)
        {
            if (!(LeftSide.Value < RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator >(MaskFloat LeftSide, Int16 RightSide)
        {
            if (!(LeftSide.Value > RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator <=(MaskFloat LeftSide, Int16 RightSide)
        {
            if (!(LeftSide.Value <= RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator >=(MaskFloat LeftSide, Int16 RightSide)
        {
            if (!(LeftSide.Value >= RightSide))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The float is widened to double, so 0.1 == (MaskFloat)0.1f is false: the stored value
        /// widens to 0.100000001490116.
        /// </summary>
        public static bool operator ==(double LeftSide, MaskFloat RightSide)
        {
            if (LeftSide != RightSide.Value)
            {
                return false;
            }
            return true;
        }
        public static bool operator !=(double LeftSide, MaskFloat RightSide)
        {
            if (LeftSide == RightSide.Value)
            {
                return false;
            }
            return true;
        }
        public static bool operator <(double LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide < RightSide.Value))
            {
                return false;
            }
            return true;
        }
        public static bool operator >(double LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide > RightSide.Value))
            {
                return false;
            }
            return true;
        }
        public static bool operator <=(double LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide <= RightSide.Value))
            {
                return false;
            }
            return true;
        }
        public static bool operator >=(double LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide >= RightSide.Value))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This mirrors the double-left comparisons, with the same widening.
        /// </summary>
        public static bool operator ==(MaskFloat LeftSide, double RightSide)
        {
            if (LeftSide.Value != RightSide)
            {
                return false;
            }
            return true;
        }
        public static bool operator !=(MaskFloat LeftSide, double RightSide)
        {
            if (LeftSide.Value == RightSide)
            {
                return false;
            }
            return true;
        }
        public static bool operator <(MaskFloat LeftSide, double RightSide)
        {
            if (!(LeftSide.Value < RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator >(MaskFloat LeftSide, double RightSide)
        {
            if (!(LeftSide.Value > RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator <=(MaskFloat LeftSide, double RightSide)
        {
            if (!(LeftSide.Value <= RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator >=(MaskFloat LeftSide, double RightSide)
        {
            if (!(LeftSide.Value >= RightSide))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This is a direct float comparison, with NaN handled as in the other groups.
        /// </summary>
        public static bool operator ==(Single LeftSide, MaskFloat RightSide)
        {
            if (LeftSide != RightSide.Value)
            {
                return false;
            }
            return true;
        }
        public static bool operator !=(Single LeftSide, MaskFloat RightSide)
        {
            if (LeftSide == RightSide.Value)
            {
                return false;
            }
            return true;
        }
        public static bool operator <(Single LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide < RightSide.Value))
            {
                return false;
            }
            return true;
        }
        public static bool operator >(Single LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide > RightSide.Value))
            {
                return false;
            }
            return true;
        }
        public static bool operator <=(Single LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide <= RightSide.Value))
            {
                return false;
            }
            return true;
        }
        public static bool operator >=(Single LeftSide, MaskFloat RightSide)
        {
            if (!(LeftSide >= RightSide.Value))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This mirrors the Single-left comparisons.
        /// </summary>
        public static bool operator ==(MaskFloat LeftSide, Single RightSide)
        {
            if (LeftSide.Value != RightSide)
            {
                return false;
            }
            return true;
        }
        public static bool operator !=(MaskFloat LeftSide, Single RightSide)
        {
            if (LeftSide.Value == RightSide)
            {
                return false;
            }
            return true;
        }
        public static bool operator <(MaskFloat LeftSide, Single RightSide)
        {
            if (!(LeftSide.Value < RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator >(MaskFloat LeftSide, Single RightSide)
        {
            if (!(LeftSide.Value > RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator <=(MaskFloat LeftSide, Single RightSide)
        {
            if (!(LeftSide.Value <= RightSide))
            {
                return false;
            }
            return true;
        }
        public static bool operator >=(MaskFloat LeftSide, Single RightSide)
        {
            if (!(LeftSide.Value >= RightSide))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ToString decodes the value, so it also runs the tamper check and can return the decoy
        /// text.
        /// </summary>
        public override string ToString()
        {
            // float.ToString without arguments formats with the current culture, so the decimal
            // separator follows the thread's culture settings.
            return this.Value.ToString();
        }

        /// <summary>
        /// One Random instance is shared by all MaskFloat values. It supplies the salts and also
        /// the decoy value returned when a mismatch is found.
        /// </summary>
        private static Random SoltRand = new Random();
    }
}
