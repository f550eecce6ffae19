using System.Runtime.InteropServices;

namespace DataKit
{
    /// <summary>
    /// The int sibling of MaskShort: the value is kept salted, split and duplicated in two
    /// Union_4byte words, and a read checks one copy against the other.
    /// </summary>
    [ComVisible(true)]
    public struct MaskInt
    {
        private bool IsInit;

        private bool _Changed;

        /// <summary>
        /// Value bits 1 to 31 plus the salt, with one half swapped with IValue02.
        /// </summary>
        private Union_4byte IValue01;
        /// <summary>
        /// The complement of value bits 1 to 31 minus the salt.
        /// </summary>
        private Union_4byte IValue02;
        /// <summary>
        /// A random salt from 100 to 0xFFFFF. Bit 30 holds bit 0 of the value.
        /// </summary>
        private Union_4byte Solt;

        public bool Changed
        {
            get
            {
                this.UnMasking();
                return this._Changed;
            }
            private set => this._Changed = value;
        }

        private int Value
        {
            get => this.UnMasking();
            set => this.Masking(value);
        }

        private void Masking(int MaskValue)
        {
            this.IsInit = true;
            // 算亂數Solt
            this.Solt.m_int = MaskInt.SoltRand.Next(100, 0x100000);
            // Solt的次高位元放flag資訊
            if ((MaskValue & 0b1) == 1)
                this.Solt.m_uint |= 0x40000000;
            else
                this.Solt.m_uint &= 0xBFFFFFFF;

            unchecked
            {
                this.IValue01.m_int = (MaskValue >> 1 & int.MaxValue) + this.Solt.m_int;
                this.IValue02.m_int = (~MaskValue >> 1 & int.MaxValue) - this.Solt.m_int;
            }

            // 交換
            ushort temp = this.IValue01._s0;
            this.IValue01._s0 = this.IValue02._s2;
            this.IValue02._s2 = temp;

            this.Changed = false;
        }

        private int UnMasking()
        {
            // 沒初始化的元素補0(self除外)
            if (!this.IsInit)
            {
                this.Value = 0;
                this.IsInit = true;
            }

            Union_4byte tempUnion_4byte = new Union_4byte();
            int result, result_flag;
            unchecked
            {
                tempUnion_4byte._s2 = this.IValue01._s2;
                tempUnion_4byte._s0 = this.IValue02._s2;
                result = (tempUnion_4byte.m_int - this.Solt.m_int) << 1;

                tempUnion_4byte._s2 = this.IValue01._s0;
                tempUnion_4byte._s0 = this.IValue02._s0;
                result_flag = ~((tempUnion_4byte.m_int + this.Solt.m_int) << 1);
            }
            // 用Solt的次高位元進行值的標記
            if ((this.Solt.m_uint & 0x40000000) == 0x40000000)
            {
                result |= 1;
                result_flag |= 1;
            }
            else
            {
                result &= ~1;
                result_flag &= ~1;
            }

            if (result != result_flag)
            {
                // 值篡改了
                this.Changed = true;
                return MaskInt.SoltRand.Next(1, 1825);
            }

            return result;
        }

        public MaskInt(int Number)
        {
            this = default;
            this.Value = Number;
        }

        // 變數雙向賦與操作
        public static implicit operator MaskInt(int Number) => new MaskInt(Number);
        public static implicit operator int(MaskInt Number) => Number.Value;
        public override string ToString() => this.Value.ToString();

        // Increment operator -> ++
        public static MaskInt operator ++(MaskInt Number01) => new MaskInt(Number01.Value + 1);
        // Decrement operator -> --
        public static MaskInt operator --(MaskInt Number01) => new MaskInt(Number01.Value - 1);

        // 隨機數種子
        private static System.Random SoltRand = new System.Random();
    }
}
