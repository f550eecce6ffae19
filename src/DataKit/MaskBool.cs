/*
 * Keeps a bool as two scrambled bytes and a random salt, so the plain value is never stored.
 * Masking picks a salt, writes a shifted code and its complement, then swaps nibbles between the
 * two bytes. UnMasking undoes the swap and checks the two bytes against each other. Every read
 * goes through UnMasking, including the operators and ToString, and a default instance decodes as
 * false.
 */
using System;

namespace DataKit
{
    /// <summary>
    /// 마스킹 Boolean 수체 클래스입니다.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public struct MaskBool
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
        /// 역산 불가능한 정수
        /// </summary>
        private System.Byte IValue01;

        /// <summary>
        /// 역산 불가능한 정수
        /// </summary>
        private System.Byte IValue02;

        private System.Byte Solt;

        /// <summary>
        /// 값이 변질됬는지 여부를 리턴합니다.
        /// </summary>
        public bool Changed
        {
            get
            {
                // Decoding runs first so that a default instance gets initialised and any failed
                // check is recorded. Once true, the flag stays set, because Masking runs only from
                // the constructor or the default path.
                this.UnMasking();
                return _Changed;
            }
            private set
            {
                this._Changed = value;
            }
        }

        /// <summary>
        /// 실제수식에 사용할 복호화된 값입니다.
        /// </summary>
        private bool Value
        {
            get
            {
                return this.UnMasking();
            }
            set
            {
                this.Masking(value);
            }
        }

        /// <summary>
        /// Boolean 값을 역산이 불가능하도록 마스킹하여 별도의 변수에 암호화 저장합니다.
        /// </summary>
        private void Masking(bool MaskValue)
        {
            this.IsInit = true;

            Solt = (byte)SoltRand.Next(38, 200);
            if (MaskValue == true)
            {
                this.IValue01 = (byte)(7 + Solt);
                // The second byte is the complement of the first, since ~(7 + Solt) is -8 - Solt.
                // The code is 7 for true and 8 for false.
                this.IValue02 = (byte)(-8 - Solt);
            }
            else
            {
                this.IValue01 = (byte)(8 + Solt);
                this.IValue02 = (byte)(-9 - Solt);
            }

            // The first byte gets both high nibbles and the second gets both low ones: with Solt
            // 40 and true, 0x2F and 0xD0 become 0x2D and 0xF0.
            System.Byte Mixed01 = (System.Byte)((this.IValue01 & 0xf0) | ((this.IValue02 >> 4) & 0x0f));
            System.Byte Mixed02 = (System.Byte)(((this.IValue01 << 4) & 0xf0) | ((this.IValue02) & 0x0f));

            this.IValue01 = Mixed01;
            this.IValue02 = Mixed02;

            this.Changed = false;
        }

        /// <summary>
        /// 마스킹한 변수를 다시 풀어서 리턴합니다.
        /// </summary>
        /// <returns></returns>
        private bool UnMasking()
        {
            //만약 생성자를 통해 값이 Null이면 false로 초기화한다.
            if (!this.IsInit)
            {
                // A default struct has IsInit false, so it is masked as false here before
                // decoding.
                this.Value = false;
                this.IsInit = true;
            }

            // The same nibble swap restores 0x2F and 0xD0 from 0x2D and 0xF0.
            System.Byte Key01 = (System.Byte)((this.IValue01 & 0xf0) | ((this.IValue02 >> 4) & 0x0f));
            System.Byte Lock01 = (System.Byte)(((this.IValue01 << 4) & 0xf0) | ((this.IValue02) & 0x0f));


            Key01 -= Solt;
            // Removing the salt gives the code, and complementing the salted complement gives it
            // again: 0x2F - 40 = 7 and ~(0xD0 + 40) = ~248, which truncates to 7.
            Lock01 = (System.Byte)~(Lock01 + Solt);
            if (Key01 == Lock01)
            {
                switch (Key01)
                {
                    case 7:
                        return true;

                    case 8:
                        return false;

                    default:
                        break;
                }
            }
            // Reached when the two bytes disagree or the code is neither 7 nor 8; the flag is
            // raised and a coin flip replaces the value.
            this.Changed = true;
            if (SoltRand.Next(0, 2) != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public MaskBool(Boolean Boolean)
        {
            this.IsInit = default(bool);
            this._Changed = default(bool);
            this.IValue01 = default(System.Byte);
            this.IValue02 = default(System.Byte);
            this.Solt = default(System.Byte);

            // Every field is assigned above because a struct constructor cannot call a member
            // before then.
            Value = Boolean;
        }

        public static implicit operator MaskBool(bool Boolean)
        {
            return new MaskBool(Boolean);
        }

        public static implicit operator bool(MaskBool Boolean)
        {
            // The operand is a copy, so initialising a default instance here does not persist in
            // the caller's variable.
            return Boolean.Value;
        }

        public static bool operator ==(MaskBool LeftSide, MaskBool RightSide)
        {
            if (LeftSide.Value != RightSide.Value)
            {
                return false;
            }
            return true;
        }

        public static bool operator !=(MaskBool LeftSide, MaskBool RightSide)
        {
            if (LeftSide.Value == RightSide.Value)
            {
                return false;
            }
            return true;
        }

        public static bool operator ==(bool LeftSide, MaskBool RightSide)
        {
            if (LeftSide != RightSide.Value)
            {
                return false;
            }
            return true;
        }

        public static bool operator !=(bool LeftSide, MaskBool RightSide)
        {
            if (LeftSide == RightSide.Value)
            {
                return false;
            }
            return true;
        }

        public static bool operator ==(MaskBool LeftSide, bool RightSide)
        {
            if (LeftSide.Value != RightSide)
            {
                return false;
            }
            return true;
        }

        public static bool operator !=(MaskBool LeftSide, bool RightSide)
        {
            if (LeftSide.Value == RightSide)
            {
                return false;
            }
            return true;
        }

        public override string ToString()
        {
            return this.Value.ToString();
        }

        /// <summary>
        /// Shared by all instances, both for salts and for the random result on a failed check.
        /// </summary>
        private static Random SoltRand = new Random();
    }
}
