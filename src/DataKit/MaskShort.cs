/*
 * Keeps a 16-bit integer in memory only in a disguised form and checks it for outside edits each
 * time it is read. Masking splits the value into two salted, shifted copies, one built from the
 * value and one from its bitwise complement. It stores the value's lowest bit inside a random salt
 * and swaps one byte between the two copies. UnMasking rebuilds both copies, undoes the salt and
 * shift, and compares them; a mismatch sets Changed and yields a random number instead of the
 * value. Every operator and conversion goes through the private Value property, so each use of the
 * number runs the check, and each write draws a new salt from a shared static Random.
 */
using System.Runtime.InteropServices;

namespace DataKit
{
    /// <summary>
    /// ComVisible(true) exposes the struct to COM clients; behaviour from managed code is the same
    /// either way.
    /// </summary>
    [ComVisible(true)]
    public struct MaskShort
    {
        /// <summary>
        /// False on a default struct, such as an array element or an unassigned field; UnMasking
        /// uses it to mask a zero on first read before decoding anything.
        /// </summary>
        private bool IsInit;

        /// <summary>
        /// Set to true by UnMasking when the two copies disagree and reset to false only by
        /// Masking, so a detected mismatch stays reported until a new value is assigned.
        /// </summary>
        private bool _Changed;

        /// <summary>
        /// Holds ((value &gt;&gt; 1) &amp; 0x7FFF) + Solt truncated to 16 bits, with its _b0 byte
        /// swapped into IValue02._b1.
        /// </summary>
        private Union_2byte IValue01;
        /// <summary>
        /// Holds ((~value &gt;&gt; 1) &amp; 0x7FFF) - Solt truncated to 16 bits; its _b1 byte lives
        /// in IValue01._b0 after the swap.
        /// </summary>
        private Union_2byte IValue02;
        /// <summary>
        /// Random salt from 100 to 8191 drawn on each write; bit 14 (0x4000) then carries the
        /// value's lowest bit, which both shifted copies drop.
        /// </summary>
        private Union_2byte Solt;

        /// <summary>
        /// The getter runs UnMasking first, so the answer reflects the bytes as they are now;
        /// without that call an instance that was never read would report false even after its
        /// fields were edited.
        /// </summary>
        public bool Changed
        {
            get
            {
                this.UnMasking();
                return this._Changed;
            }
            // Written only by Masking (false) and UnMasking (true).
            private set => this._Changed = value;
        }

        /// <summary>
        /// These forward short's limits; results past them wrap in the short-returning operators
        /// below.
        /// </summary>
        public static short MaxValue => short.MaxValue;

        public static short MinValue => short.MinValue;

        /// <summary>
        /// Single path for all reads and writes: reading decodes and checks, writing re-encodes
        /// with a fresh salt, so the same number is stored as different bytes after each
        /// assignment.
        /// </summary>
        private short Value
        {
            get => this.UnMasking();
            set => this.Masking(value);
        }

        /// <summary>
        /// Worked example with 5 and a drawn salt of 1000: 5 is odd, so Solt becomes 1000 | 0x4000
        /// = 17384; IValue01 = (5 &gt;&gt; 1) + 17384 = 17386; ~5 is -6, -6 &gt;&gt; 1 is -3, and
        /// -3 &amp; 0x7FFF is 32765, so IValue02 = 32765 - 17384 = 15381. When the short cast
        /// wraps, the sums stay correct modulo 65536, which is all UnMasking needs.
        /// </summary>
        private void Masking(short MaskValue)
        {
            // Marking the struct initialised here lets the first-read path in UnMasking call this
            // method and then decode straight away.
            this.IsInit = true;
            // 算亂數Solt
            this.Solt.m_short = (short)MaskShort.SoltRand.Next(100, 8192);
            // Solt的次高位元放flag資訊
            if ((MaskValue & 0b1) == 1)
            {
                // Random.Next(100, 8192) returns at most 8191, below 0x4000, so setting bit 14
                // adds exactly 16384 and Solt stays positive, at most 24575.
                this.Solt.m_ushort |= 0x4000;
            }
            else
            {
                // For an even value bit 14 stays 0, since no salt from that range has it set.
                this.Solt.m_ushort &= 0xBFFF;
            }
            // 取出原數的 2～16 位元，然後＋上Solt
            this.IValue01.m_short = (short)((MaskValue >> 1 & short.MaxValue) + this.Solt.m_short);
            // ~ 右邊是不將最高位元做NOT，& 是取出值的其他位置，-Solt則是反向做減法
            this.IValue02.m_short = (short)((~MaskValue >> 1 & short.MaxValue) - this.Solt.m_short);
            
            // 過上兩道工序後為4 byte
            // _b0 _b1 _b2 _b3
            // Ｘ　　Ａ１　　Ａ２　　Ｘ
            // 取出highvalue中的[_b0]跟[_b1]
            // 取出lowvalue中的[_b2]跟[_b3]
            // 兩兩交換，變成
            // _b0 _b1 _b2 _b3
            // Ａ１　　Ａ２

            // 交換
            byte temp = this.IValue01._b0;
            // After this swap neither field holds its own copy whole; UnMasking reassembles each
            // copy from one byte of each field by the same _b0/_b1 names, so the pairing works
            // whichever byte Union_2byte treats as high.
            this.IValue01._b0 = this.IValue02._b1;
            this.IValue02._b1 = temp;
            // 這邊比較難理解是因為byte轉成short正負值會翻轉，另外構造裡面有一個高低位排序，會讓人更難理解
            // 可以自己嘗試，然後觀看構造裡面的排序，然後把數字去做~NOT的動作，觀察看看正負值變化
            // 簡單來說就是，一次取出4個byte我自己的排序模式是用：3天 2地 1玄 0黃
            // 上面的交換依照自己的排序模式就是把地的後半部跟天的前半部做交換
            // 這樣轉換成正負值會有另外的變化

            // 加數變少要保存為真正的匯入之後才有的狀態
            this.Changed = false;
        }

        /// <summary>
        /// Decodes and validates in one pass: each copy is rebuilt from bytes of both fields, the
        /// salt is removed and the shift undone, the complement copy is inverted back, both get
        /// their low bit from Solt bit 14, and the two results must match. With the example above,
        /// 17386 - 17384 = 2, shifted to 4, plus the odd flag gives 5; 15381 + 17384 = 32765,
        /// shifted to 65530, complemented and cast to short gives 5, so both agree.
        /// </summary>
        private short UnMasking()
        {
            // 沒初始化的元素補0(self除外)
            if (!this.IsInit)
            {
                // Decoding a default struct directly would give 0 from the first copy and -2 from
                // the second (salt 0, flag clear) and flag it as edited, so a zero is masked
                // first. Because this is a struct, a read through a by-value copy, such as an
                // operator parameter, initialises only that copy.
                this.Value = 0;
                this.IsInit = true;
            }

            // 用來bit轉換的struct
            Union_2byte tempUnion_2byte = new Union_2byte();

            // IValue02._b1 holds IValue01's original _b0 after the swap, so these two bytes
            // restore IValue01 exactly as Masking wrote it.
            tempUnion_2byte._b1 = this.IValue01._b1;
            tempUnion_2byte._b0 = this.IValue02._b1;
            // Subtracting Solt leaves (value >> 1) & 0x7FFF modulo 65536; shifting left and
            // casting to short restores the value with its lowest bit cleared. For -3: -3 >> 1 is
            // -2, masked to 0x7FFE, shifted to 0xFFFC, which is -4 until the flag step adds the
            // bit back.
            short result = (short)((tempUnion_2byte.m_short - this.Solt.m_short) << 1);

            // IValue01._b0 holds IValue02's original _b1, so these restore IValue02.
            tempUnion_2byte._b1 = this.IValue01._b0;
            tempUnion_2byte._b0 = this.IValue02._b0;
            // Adding Solt back yields the shifted complement; shifting it and applying ~ gives the
            // value with its lowest bit set, which the flag step then corrects.
            short result_flag = (short)~((tempUnion_2byte.m_short + this.Solt.m_short) << 1);
            // 用Solt的次高位元進行值的標記
            if ((this.Solt.m_ushort & 0x4000) == 0x4000)
            {
                // Neither copy kept the lowest bit, so both results take it from the same Solt bit
                // and the comparison below checks only the upper 15 bits.
                result |= 1;
                result_flag |= 1;
            }
            else
            {
                result &= ~1;
                result_flag &= ~1;
            }

            // 準備返回前的檢查
            if (result != result_flag)
            {
                // 值篡改了
                this.Changed = true;
                // On a mismatch the real value is not returned: the caller gets a random number
                // from 1 to 1824. The fields are left as they are, so each later read finds the
                // same mismatch and returns a new random number.
                return (short)MaskShort.SoltRand.Next(1, 1825);
            }

            // 返回值
            return result;
        }

        /// <summary>
        /// Stores Number masked with a fresh salt; the implicit conversion from short builds every
        /// new instance through here, including the results of ++ and --.
        /// </summary>
        public MaskShort(short Number)
        {
            // Assigning default first satisfies the C# rule that a struct constructor must fully
            // assign this before calling a member such as the Value setter.
            this = default;
            this.Value = Number;
        }

        // 變數雙向賦與操作
        public static implicit operator MaskShort(short Number) => new MaskShort(Number);
        /// <summary>
        /// Reading runs UnMasking, so after an edit in memory the converted result is the random
        /// number from the mismatch branch.
        /// </summary>
        public static implicit operator short(MaskShort Number) => Number.Value;
        /// <summary>
        /// Exact for every short, since all 16-bit integers fit in a float's 24-bit significand.
        /// </summary>
        public static implicit operator float(MaskShort Number) => Number.Value;
        /// <summary>
        /// Formats the decoded number, so it also runs the check and prints the random number after
        /// an edit.
        /// </summary>
        public override string ToString() => this.Value.ToString();

        // ref: https://docs.microsoft.com/zh-tw/dotnet/csharp/language-reference/operators/

        // block: 原 MaskShort
        // Addition operator -> +
        public static long operator +(MaskShort Number01, MaskLong Number02) => Number01.Value + Number02;
        /// <summary>
        /// Mixed-mask overloads decode this side and rely on the other mask type converting
        /// implicitly to a number; the result is a plain number, not a masked one.
        /// </summary>
        public static int operator +(MaskShort Number01, MaskInt Number02) => Number01.Value + Number02;
        /// <summary>
        /// The sum is computed as int and cast back, so it wraps: 30000 + 30000 = 60000 becomes
        /// -5536.
        /// </summary>
        public static short operator +(MaskShort Number01, MaskShort Number02) => (short)(Number01.Value + Number02.Value);
        public static double operator +(MaskShort Number01, MaskDouble Number02) => Number01.Value + Number02;
        public static float operator +(MaskShort Number01, MaskFloat Number02) => Number01.Value + Number02;

        // block: long
        // Addition operator -> +
        public static long operator +(long Number01, MaskShort Number02) => Number01 + Number02.Value;
        /// <summary>
        /// Overloads for both operand orders let built-in numbers sit on either side of a
        /// MaskShort; each decodes once and returns an unmasked result.
        /// </summary>
        public static long operator +(MaskShort Number01, long Number02) => Number01.Value + Number02;

        // block: int
        // Addition operator -> +
        public static int operator +(int Number01, MaskShort Number02) => Number01 + Number02.Value;
        public static int operator +(MaskShort Number01, int Number02) => Number01.Value + Number02;

        // block: short
        // Addition operator -> +
        public static short operator +(short Number01, MaskShort Number02) => (short)(Number01 + Number02.Value);
        /// <summary>
        /// Truncated back to 16 bits like the MaskShort pair above, e.g. 32767 + 1 gives -32768.
        /// </summary>
        public static short operator +(MaskShort Number01, short Number02) => (short)(Number01.Value + Number02);

        // block: double
        // Addition operator -> +
        public static double operator +(double Number01, MaskShort Number02) => Number01 + Number02.Value;
        /// <summary>
        /// The short is widened exactly to double before adding.
        /// </summary>
        public static double operator +(MaskShort Number01, double Number02) => Number01.Value + Number02;

        // block: float
        // Addition operator -> +
        public static float operator +(float Number01, MaskShort Number02) => Number01 + Number02.Value;
        public static float operator +(MaskShort Number01, float Number02) => Number01.Value + Number02;

        // block: 原 MaskShort
        // Subtraction operator -> -
        public static long operator -(MaskShort Number01, MaskLong Number02) => Number01.Value - Number02;
        public static int operator -(MaskShort Number01, MaskInt Number02) => Number01.Value - Number02;
        /// <summary>
        /// Wraps the same way: -32768 - 1 is -32769 as int and becomes 32767.
        /// </summary>
        public static short operator -(MaskShort Number01, MaskShort Number02) => (short)(Number01.Value - Number02.Value);
        public static double operator -(MaskShort Number01, MaskDouble Number02) => Number01.Value - Number02;
        public static float operator -(MaskShort Number01, MaskFloat Number02) => Number01.Value - Number02;

        // block: long
        // Subtraction operator -> -
        public static long operator -(long Number01, MaskShort Number02) => Number01 - Number02.Value;
        public static long operator -(MaskShort Number01, long Number02) => Number01.Value - Number02;

        // block: int
        // Subtraction operator -> -
        public static int operator -(int Number01, MaskShort Number02) => Number01 - Number02.Value;
        public static int operator -(MaskShort Number01, int Number02) => Number01.Value - Number02;

        // block: short
        // Subtraction operator -> -
        public static short operator -(short Number01, MaskShort Number02) => (short)(Number01 - Number02.Value);
        public static short operator -(MaskShort Number01, short Number02) => (short)(Number01.Value - Number02);

        // block: double
        // Subtraction operator -> -
        public static double operator -(double Number01, MaskShort Number02) => Number01 - Number02.Value;
        public static double operator -(MaskShort Number01, double Number02) => Number01.Value - Number02;

        // block: float
        // Subtraction operator -> -
        public static float operator -(float Number01, MaskShort Number02) => Number01 - Number02.Value;
        public static float operator -(MaskShort Number01, float Number02) => Number01.Value - Number02;

        // block: 原 MaskShort
        // Multiplication operator -> *
        public static long operator *(MaskShort Number01, MaskLong Number02) => Number01.Value * Number02;
        public static int operator *(MaskShort Number01, MaskInt Number02) => Number01.Value * Number02;
        /// <summary>
        /// Products wrap after the cast: 200 * 200 = 40000 becomes -25536.
        /// </summary>
        public static short operator *(MaskShort Number01, MaskShort Number02) => (short)(Number01.Value * Number02.Value);
        public static double operator *(MaskShort Number01, MaskDouble Number02) => Number01.Value * Number02;
        public static float operator *(MaskShort Number01, MaskFloat Number02) => Number01.Value * Number02;

        // block: long
        // Multiplication operator -> *
        public static long operator *(long Number01, MaskShort Number02) => Number01 * Number02.Value;
        public static long operator *(MaskShort Number01, long Number02) => Number01.Value * Number02;

        // block: int
        // Multiplication operator -> *
        public static int operator *(int Number01, MaskShort Number02) => Number01 * Number02.Value;
        public static int operator *(MaskShort Number01, int Number02) => Number01.Value * Number02;

        // block: short
        // Multiplication operator -> *
        public static short operator *(short Number01, MaskShort Number02) => (short)(Number01 * Number02.Value);
        public static short operator *(MaskShort Number01, short Number02) => (short)(Number01.Value * Number02);

        // block: double
        // Multiplication operator -> *
        public static double operator *(double Number01, MaskShort Number02) => Number01 * Number02.Value;
        public static double operator *(MaskShort Number01, double Number02) => Number01.Value * Number02;

        // block: float
        // Multiplication operator -> *
        public static float operator *(float Number01, MaskShort Number02) => Number01 * Number02.Value;
        public static float operator *(MaskShort Number01, float Number02) => Number01.Value * Number02;

        // block: 原 MaskShort
        // Division operator -> /
        public static long operator /(MaskShort Number01, MaskLong Number02) => Number01.Value / Number02;
        public static int operator /(MaskShort Number01, MaskInt Number02) => Number01.Value / Number02;
        /// <summary>
        /// Integer division truncates toward zero and a zero divisor throws DivideByZeroException;
        /// -32768 / -1 is 32768 as int and becomes -32768 after the cast.
        /// </summary>
        public static short operator /(MaskShort Number01, MaskShort Number02) => (short)(Number01.Value / Number02.Value);
        public static double operator /(MaskShort Number01, MaskDouble Number02) => Number01.Value / Number02;
        public static float operator /(MaskShort Number01, MaskFloat Number02) => Number01.Value / Number02;

        // block: long
        // Division operator -> /
        public static long operator /(long Number01, MaskShort Number02) => Number01 / Number02.Value;
        public static long operator /(MaskShort Number01, long Number02) => Number01.Value / Number02;

        // block: int
        // Division operator -> /
        public static int operator /(int Number01, MaskShort Number02) => Number01 / Number02.Value;
        public static int operator /(MaskShort Number01, int Number02) => Number01.Value / Number02;

        // block: short
        // Division operator -> /
        public static short operator /(short Number01, MaskShort Number02) => (short)(Number01 / Number02.Value);
        public static short operator /(MaskShort Number01, short Number02) => (short)(Number01.Value / Number02);

        // block: double
        // Division operator -> /
        public static double operator /(double Number01, MaskShort Number02) => Number01 / Number02.Value;
        /// <summary>
        /// With a double or float divisor, zero gives infinity or NaN instead of throwing.
        /// </summary>
        public static double operator /(MaskShort Number01, double Number02) => Number01.Value / Number02;

        // block: float
        // Division operator -> /
        public static float operator /(float Number01, MaskShort Number02) => Number01 / Number02.Value;
        public static float operator /(MaskShort Number01, float Number02) => Number01.Value / Number02;

        // block: 原 MaskShort
        // Remainder operator -> %
        public static long operator %(MaskShort Number01, MaskLong Number02) => Number01.Value % Number02;
        public static int operator %(MaskShort Number01, MaskInt Number02) => Number01.Value % Number02;
        /// <summary>
        /// The remainder takes the dividend's sign, e.g. -7 % 3 = -1; a zero divisor throws for
        /// integer operands.
        /// </summary>
        public static short operator %(MaskShort Number01, MaskShort Number02) => (short)(Number01.Value % Number02.Value);
        public static double operator %(MaskShort Number01, MaskDouble Number02) => Number01.Value % Number02;
        public static float operator %(MaskShort Number01, MaskFloat Number02) => Number01.Value % Number02;

        // block: long
        // Remainder operator -> %
        public static long operator %(long Number01, MaskShort Number02) => Number01 % Number02.Value;
        public static long operator %(MaskShort Number01, long Number02) => Number01.Value % Number02;

        // block: int
        // Remainder operator -> %
        public static int operator %(int Number01, MaskShort Number02) => Number01 % Number02.Value;
        public static int operator %(MaskShort Number01, int Number02) => Number01.Value % Number02;

        // block: short
        // Remainder operator -> %
        public static short operator %(short Number01, MaskShort Number02) => (short)(Number01 % Number02.Value);
        public static short operator %(MaskShort Number01, short Number02) => (short)(Number01.Value % Number02);

        // block: double
        // Remainder operator -> %
        public static double operator %(double Number01, MaskShort Number02) => Number01 % Number02.Value;
        /// <summary>
        /// For double, the remainder by zero is NaN.
        /// </summary>
        public static double operator %(MaskShort Number01, double Number02) => Number01.Value % Number02;

        // block: float
        // Remainder operator -> %
        public static float operator %(float Number01, MaskShort Number02) => Number01 % Number02.Value;
        public static float operator %(MaskShort Number01, float Number02) => Number01.Value % Number02;

        // block: 原 MaskShort
        // Increment operator -> ++
        public static MaskShort operator ++(MaskShort Number01) => (MaskShort)(short)(Number01.Value + 1);
        // Decrement operator -> --
        public static MaskShort operator --(MaskShort Number01) => (MaskShort)(short)(Number01.Value - 1);

        // block: 原 MaskShort
        // Equality -> ==
        public static bool operator ==(MaskShort LeftSide, MaskLong RightSide) => LeftSide.Value == RightSide;
        public static bool operator ==(MaskShort LeftSide, MaskInt RightSide) => LeftSide.Value == RightSide;
        /// <summary>
        /// Compares decoded values, not stored fields, so two instances holding the same number
        /// with different salts are equal; each side runs its own check, and an edited side
        /// compares with its random number.
        /// </summary>
        public static bool operator ==(MaskShort LeftSide, MaskShort RightSide) => LeftSide.Value == RightSide.Value;
        /// <summary>
        /// The short converts exactly to double, so equality here is exact for whole numbers.
        /// </summary>
        public static bool operator ==(MaskShort LeftSide, MaskDouble RightSide) => LeftSide.Value == RightSide;
        public static bool operator ==(MaskShort LeftSide, MaskFloat RightSide) => LeftSide.Value == RightSide;
        // Inequality -> !=
        public static bool operator !=(MaskShort LeftSide, MaskLong RightSide) => LeftSide.Value != RightSide;
        public static bool operator !=(MaskShort LeftSide, MaskInt RightSide) => LeftSide.Value != RightSide;
        public static bool operator !=(MaskShort LeftSide, MaskShort RightSide) => LeftSide.Value != RightSide.Value;
        public static bool operator !=(MaskShort LeftSide, MaskDouble RightSide) => LeftSide.Value != RightSide;
        public static bool operator !=(MaskShort LeftSide, MaskFloat RightSide) => LeftSide.Value != RightSide;
        // The less-than operator -> <
        public static bool operator <(MaskShort LeftSide, MaskLong RightSide) => LeftSide.Value < RightSide;
        public static bool operator <(MaskShort LeftSide, MaskInt RightSide) => LeftSide.Value < RightSide;
        /// <summary>
        /// Ordering uses decoded values, so comparisons behave as for plain shorts.
        /// </summary>
        public static bool operator <(MaskShort LeftSide, MaskShort RightSide) => LeftSide.Value < RightSide.Value;
        public static bool operator <(MaskShort LeftSide, MaskDouble RightSide) => LeftSide.Value < RightSide;
        public static bool operator <(MaskShort LeftSide, MaskFloat RightSide) => LeftSide.Value < RightSide;
        // The greater-than operator -> >
        public static bool operator >(MaskShort LeftSide, MaskLong RightSide) => LeftSide.Value > RightSide;
        public static bool operator >(MaskShort LeftSide, MaskInt RightSide) => LeftSide.Value > RightSide;
        public static bool operator >(MaskShort LeftSide, MaskShort RightSide) => LeftSide.Value > RightSide.Value;
        public static bool operator >(MaskShort LeftSide, MaskDouble RightSide) => LeftSide.Value > RightSide;
        public static bool operator >(MaskShort LeftSide, MaskFloat RightSide) => LeftSide.Value > RightSide;
        // The less than or equal operator -> <=
        public static bool operator <=(MaskShort LeftSide, MaskLong RightSide) => LeftSide.Value <= RightSide;
        public static bool operator <=(MaskShort LeftSide, MaskInt RightSide) => LeftSide.Value <= RightSide;
        public static bool operator <=(MaskShort LeftSide, MaskShort RightSide) => LeftSide.Value <= RightSide.Value;
        public static bool operator <=(MaskShort LeftSide, MaskDouble RightSide) => LeftSide.Value <= RightSide;
        public static bool operator <=(MaskShort LeftSide, MaskFloat RightSide) => LeftSide.Value <= RightSide;
        // The greater than or equal operator -> >=
        public static bool operator >=(MaskShort LeftSide, MaskLong RightSide) => LeftSide.Value >= RightSide;
        public static bool operator >=(MaskShort LeftSide, MaskInt RightSide) => LeftSide.Value >= RightSide;
        public static bool operator >=(MaskShort LeftSide, MaskShort RightSide) => LeftSide.Value >= RightSide.Value;
        public static bool operator >=(MaskShort LeftSide, MaskDouble RightSide) => LeftSide.Value >= RightSide;
        public static bool operator >=(MaskShort LeftSide, MaskFloat RightSide) => LeftSide.Value >= RightSide;

        // block: long
        // Equality -> ==
        public static bool operator ==(long LeftSide, MaskShort RightSide) => LeftSide == RightSide.Value;
        /// <summary>
        /// A long operand on either side is compared after widening the decoded short.
        /// </summary>
        public static bool operator ==(MaskShort LeftSide, long RightSide) => LeftSide.Value == RightSide;
        // Inequality -> !=
        public static bool operator !=(long LeftSide, MaskShort RightSide) => LeftSide != RightSide.Value;
        public static bool operator !=(MaskShort LeftSide, long RightSide) => LeftSide.Value != RightSide;
        // The less-than operator -> <
        public static bool operator <(long LeftSide, MaskShort RightSide) => LeftSide < RightSide.Value;
        public static bool operator <(MaskShort LeftSide, long RightSide) => LeftSide.Value < RightSide;
        // The greater-than operator -> >
        public static bool operator >(long LeftSide, MaskShort RightSide) => LeftSide > RightSide.Value;
        public static bool operator >(MaskShort LeftSide, long RightSide) => LeftSide.Value > RightSide;
        // The less than or equal operator -> <=
        public static bool operator <=(long LeftSide, MaskShort RightSide) => LeftSide <= RightSide.Value;
        public static bool operator <=(MaskShort LeftSide, long RightSide) => LeftSide.Value <= RightSide;
        // The greater than or equal operator -> >=
        public static bool operator >=(long LeftSide, MaskShort RightSide) => LeftSide >= RightSide.Value;
        public static bool operator >=(MaskShort LeftSide, long RightSide) => LeftSide.Value >= RightSide;

        // block: int
        // Equality -> ==
        public static bool operator ==(int LeftSide, MaskShort RightSide) => LeftSide == RightSide.Value;
        /// <summary>
        /// A comparison such as m == 5 picks this int overload directly, since the literal is an
        /// int.
        /// </summary>
        public static bool operator ==(MaskShort LeftSide, int RightSide) => LeftSide.Value == RightSide;
        // Inequality -> !=
        public static bool operator !=(int LeftSide, MaskShort RightSide) => LeftSide != RightSide.Value;
        public static bool operator !=(MaskShort LeftSide, int RightSide) => LeftSide.Value != RightSide;
        // The less-than operator -> <
        public static bool operator <(int LeftSide, MaskShort RightSide) => LeftSide < RightSide.Value;
        public static bool operator <(MaskShort LeftSide, int RightSide) => LeftSide.Value < RightSide;
        // The greater-than operator -> >
        public static bool operator >(int LeftSide, MaskShort RightSide) => LeftSide > RightSide.Value;
        public static bool operator >(MaskShort LeftSide, int RightSide) => LeftSide.Value > RightSide;
        // The less than or equal operator -> <=
        public static bool operator <=(int LeftSide, MaskShort RightSide) => LeftSide <= RightSide.Value;
        public static bool operator <=(MaskShort LeftSide, int RightSide) => LeftSide.Value <= RightSide;
        // The greater than or equal operator -> >=
        public static bool operator >=(int LeftSide, MaskShort RightSide) => LeftSide >= RightSide.Value;
        public static bool operator >=(MaskShort LeftSide, int RightSide) => LeftSide.Value >= RightSide;

        // block: short
        // Equality -> ==
        public static bool operator ==(short LeftSide, MaskShort RightSide) => LeftSide == RightSide.Value;
        /// <summary>
        /// Short overloads match short variables exactly, without widening.
        /// </summary>
        public static bool operator ==(MaskShort LeftSide, short RightSide) => LeftSide.Value == RightSide;
        // Inequality -> !=
        public static bool operator !=(short LeftSide, MaskShort RightSide) => LeftSide != RightSide.Value;
        public static bool operator !=(MaskShort LeftSide, short RightSide) => LeftSide.Value != RightSide;
        // The less-than operator -> <
        public static bool operator <(short LeftSide, MaskShort RightSide) => LeftSide < RightSide.Value;
        public static bool operator <(MaskShort LeftSide, short RightSide) => LeftSide.Value < RightSide;
        // The greater-than operator -> >
        public static bool operator >(short LeftSide, MaskShort RightSide) => LeftSide > RightSide.Value;
        public static bool operator >(MaskShort LeftSide, short RightSide) => LeftSide.Value > RightSide;
        // The less than or equal operator -> <=
        public static bool operator <=(short LeftSide, MaskShort RightSide) => LeftSide <= RightSide.Value;
        public static bool operator <=(MaskShort LeftSide, short RightSide) => LeftSide.Value <= RightSide;
        // The greater than or equal operator -> >=
        public static bool operator >=(short LeftSide, MaskShort RightSide) => LeftSide >= RightSide.Value;
        public static bool operator >=(MaskShort LeftSide, short RightSide) => LeftSide.Value >= RightSide;

        // block: double
        // Equality -> ==
        public static bool operator ==(double LeftSide, MaskShort RightSide) => LeftSide == RightSide.Value;
        /// <summary>
        /// As with plain doubles, a NaN operand makes every comparison false except !=.
        /// </summary>
        public static bool operator ==(MaskShort LeftSide, double RightSide) => LeftSide.Value == RightSide;
        // Inequality -> !=
        public static bool operator !=(double LeftSide, MaskShort RightSide) => LeftSide != RightSide.Value;
        public static bool operator !=(MaskShort LeftSide, double RightSide) => LeftSide.Value != RightSide;
        // The less-than operator -> <
        public static bool operator <(double LeftSide, MaskShort RightSide) => LeftSide < RightSide.Value;
        public static bool operator <(MaskShort LeftSide, double RightSide) => LeftSide.Value < RightSide;
        // The greater-than operator -> >
        public static bool operator >(double LeftSide, MaskShort RightSide) => LeftSide > RightSide.Value;
        public static bool operator >(MaskShort LeftSide, double RightSide) => LeftSide.Value > RightSide;
        // The less than or equal operator -> <=
        public static bool operator <=(double LeftSide, MaskShort RightSide) => LeftSide <= RightSide.Value;
        public static bool operator <=(MaskShort LeftSide, double RightSide) => LeftSide.Value <= RightSide;
        // The greater than or equal operator -> >=
        public static bool operator >=(double LeftSide, MaskShort RightSide) => LeftSide >= RightSide.Value;
        public static bool operator >=(MaskShort LeftSide, double RightSide) => LeftSide.Value >= RightSide;

        // block: float
        // Equality -> ==
        public static bool operator ==(float LeftSide, MaskShort RightSide) => LeftSide == RightSide.Value;
        /// <summary>
        /// Float comparisons widen the decoded short exactly, so the only rounding is in the float
        /// operand itself.
        /// </summary>
        public static bool operator ==(MaskShort LeftSide, float RightSide) => LeftSide.Value == RightSide;
        // Inequality -> !=
        public static bool operator !=(float LeftSide, MaskShort RightSide) => LeftSide != RightSide.Value;
        public static bool operator !=(MaskShort LeftSide, float RightSide) => LeftSide.Value != RightSide;
        // The less-than operator -> <
        public static bool operator <(float LeftSide, MaskShort RightSide) => LeftSide < RightSide.Value;
        public static bool operator <(MaskShort LeftSide, float RightSide) => LeftSide.Value < RightSide;
        // The greater-than operator -> >
        public static bool operator >(float LeftSide, MaskShort RightSide) => LeftSide > RightSide.Value;
        public static bool operator >(MaskShort LeftSide, float RightSide) => LeftSide.Value > RightSide;
        // The less than or equal operator -> <=
        public static bool operator <=(float LeftSide, MaskShort RightSide) => LeftSide <= RightSide.Value;
        public static bool operator <=(MaskShort LeftSide, float RightSide) => LeftSide.Value <= RightSide;
        // The greater than or equal operator -> >=
        public static bool operator >=(float LeftSide, MaskShort RightSide) => LeftSide >= RightSide.Value;
        /// <summary>
        /// Comparisons return plain bools and store nothing, apart from the first-read
        /// initialisation of a default operand's by-value copy.
        /// </summary>
        public static bool operator >=(MaskShort LeftSide, float RightSide) => LeftSide.Value >= RightSide;

        // 隨機數種子
        private static System.Random SoltRand = new System.Random();
    }
}
