/*
 * Keeps a 64-bit integer in a salted, split form and checks on every read that the two stored
 * forms still agree. Writes flow through the private Value setter into Masking, which draws a salt
 * from the shared generator and fills both copies. Reads flow through the getter into UnMasking,
 * which rebuilds both copies, strips the salt and compares them. Every conversion, arithmetic
 * operator, comparison operator and ToString decodes each MaskLong operand once through Value and
 * then works on ordinary long, double or float values, so the results are unmasked. A value must
 * be written before its fields mean anything, so UnMasking encodes zero itself on a never-written
 * struct.
 */
using System;

namespace DataKit
{
   /// <summary>
   /// A value type that keeps a long as two salted, bit-shifted copies whose 32-bit halves are
   /// exchanged between them. Every read decodes both copies and compares them. Because it is a
   /// struct, each assignment or parameter pass copies all of its state, the Changed flag included.
   /// </summary>
   [System.Runtime.InteropServices.ComVisible(true)]
   public struct MaskLong
   {
      #region Private

      /// <summary>
      /// False only in a zero-filled struct, such as default(MaskLong), a fresh array element or an
      /// unassigned field. Masking sets it on every write and nothing clears it, so once a copy has
      /// been written it stays true for that copy and for every copy made from it.
      /// </summary>
      bool IsInit;
      /// <summary>
      /// One shared generator serves every instance. It supplies the salt on every write and the
      /// substitute value returned when the two copies disagree.
      /// </summary>
      static Random SoltRand = new Random();

      //For Number
      Union_8byte IValue01, IValue02; //UnionType for store and reversal long type(high-4byte , low-4byte)
      /// <summary>
      /// After Masking runs, bit 14 (16384) of the salt records bit 0 of the stored number. The
      /// random part is 100..8191, which never reaches bit 14, so the salt as a short stays in
      /// 100..8191 or 16484..24575 and is always positive.
      /// </summary>
      Union_2byte Solt; //UnionType used middle & previous Masking Solt

      /// <summary>
      /// This is set by UnMasking when the two decoded copies differ, and cleared by every Masking.
      /// </summary>
      bool _Changed;

      //解碼後是否遇到數值被更改的異常
      //Unstable - When  Untrusted Decode Value
      public bool Changed
      {
         // Reading this decodes again first, so it reflects the state at the moment of the read
         // rather than the last arithmetic use.
         get
         {
            // UnMasking runs on this instance itself, so on a variable that was never written it
            // also stores an encoded zero here. The flag returned next comes from this fresh
            // comparison, not from an earlier operator call, which would have recorded its
            // mismatch only on a parameter copy.
            UnMasking();   //reDecode
            return _Changed;
         }

         // Only Masking and UnMasking assign the flag. Code outside the struct can read it but
         // cannot clear it, so storing a new number is the only way back to false.
         private set
         {
            // The setter only stores the flag and, unlike the getter, never decodes. This lets
            // Masking and UnMasking use it without calling back into UnMasking.
            _Changed = value;    //Value Changed
         }
      }

      #endregion

      #region Static

      /// <summary>
      /// These return plain long bounds, not MaskLong values. Both ends survive an encode and
      /// decode: for long.MinValue the arithmetic shift gives 0xC000000000000000, the 63-bit mask
      /// leaves 0x4000000000000000, and once the salt is removed the left shift restores
      /// 0x8000000000000000.
      /// </summary>
      public static long MaxValue
      {
         get
         {
            return long.MaxValue;
         }
      }
      public static long MinValue
      {
         get
         {
            return long.MinValue;
         }
      }

      #endregion

      #region DecodeAndEncode

      /// <summary>
      /// This is the single path between the plain long and the masked fields. Every operator below
      /// goes through it, so every read also runs the copy check.
      /// </summary>
      long Value
      {
         // Every operator reads each MaskLong operand through this getter exactly once. Each read
         // rebuilds both copies, compares them and may draw a random number, and a never-written
         // operand is also encoded on the way.
         get
         {
            return UnMasking();
         }

         // Every assignment here replaces the salt and both copies together. Storing the same
         // number twice therefore still leaves different bits behind, and the mismatch flag starts
         // fresh.
         set
         {
            Masking(value);
         }
      }

      /// <summary>
      /// Stores MaskValue as two 63-bit halves: the number shifted right, and its complement
      /// shifted right. A fresh salt is added to the first and subtracted from the second. Bit 0 is
      /// lost by the shift, so it is kept in the salt instead.
      /// </summary>
      void Masking( long MaskValue)
      {
         // IsInit is set on every write, so any value that has been through Masking skips the
         // zero-encoding branch in UnMasking from then on.
         IsInit = true;

         // A new salt on every write means the same number is stored as different bit patterns
         // each time.
         Solt.m_short = (short)SoltRand.Next(100, 8192);

         // Bit 0 has to be preserved here because the right shifts below drop it, and UnMasking
         // puts it back from this flag.
         if ((MaskValue & 1L) == 1L)
         {
            // 16384 is 0x4000. With a drawn salt of 300 and the odd number 7, the salt becomes
            // 16684, while for the even number 8 the else branch leaves 300. Masking writes
            // m_short and then edits m_ushort, so the code relies on the two sharing the same two
            // bytes.
            Solt.m_ushort = (ushort)(Solt.m_ushort | 16384);
         }
         else
         {
            // 49151 is 0xBFFF, every bit of a ushort except 16384. This forces the flag to zero
            // for an even number, whatever salt was drawn.
            Solt.m_ushort = (ushort)(Solt.m_ushort & 49151);
         }

         // Example with 5 and a salt of 16484 (1000 with the flag set). 5 >> 1 is 2, so the first
         // copy holds 16486. The arithmetic shift copies the sign bit into bit 62, which lets the
         // later left shift bring negative numbers back exactly. Additions and subtractions here
         // can wrap, which depends on unchecked arithmetic.
         IValue01.m_long = (MaskValue >> 1 & long.MaxValue)  +  Solt.m_short;
         // Continuing the example, ~5 is -6, and -6 >> 1 masked to 63 bits is 0x7FFFFFFFFFFFFFFD.
         // Subtracting 16484 gives the second copy.
         IValue02.m_long = (~MaskValue >> 1 & long.MaxValue) -  Solt.m_short;

         // This exchange relies on _i0 and _i4 being the low and high 32 bits of m_long on a
         // little-endian layout, as the existing note says. UnMasking reverses exactly this
         // exchange, so the two must be changed together.
         var IValue01Low = IValue01._i0;   //Little-endian , *Intel Processor
         // Both halves that move are saved into locals before either assignment, so neither is
         // overwritten before it is used.
         var IValue02High = IValue02._i4;   //Reverse value Position       
         // After these two assignments, IValue01 holds the first copy's high half above the second
         // copy's high half. IValue02 holds the first copy's low half above the second copy's low
         // half, so neither field alone equals a salted copy.
         IValue01._i0 = IValue02High;
         IValue02._i4 = IValue01Low;

         // A fresh write is consistent by construction, so any earlier mismatch flag is cleared.
         Changed = false;
      }

      /// <summary>
      /// Reassembles both copies, removes the salt, restores bit 0 from the salt flag, and returns
      /// the value only if the two copies agree.
      /// </summary>
      long UnMasking()
      {
         // An all-zero default struct does not decode to a consistent value. The first copy would
         // give 0 and the second ~0 with bit 0 cleared, which is -2, so it would be reported as
         // changed. Encoding 0 on first use avoids that.
         if(!IsInit)
         {
            // This goes through the Value setter, so Masking draws a salt and fills both copies
            // before the decode below reads them. Inside an operator this happens only on the
            // parameter copy, and the caller's zero-filled value comes back down this path on each
            // later read until it is assigned.
            Value = default(long);
            IsInit = true;
         }

         // UV is scratch space used to rebuild each original 64-bit copy from the exchanged
         // halves.
         var UV = new Union_8byte();

         // The upper half of IValue01 was never moved, and the upper half of IValue02 holds the
         // first copy's low half. These two lines therefore rebuild the first salted copy in UV
         // bit for bit.
         UV._i4 = IValue01._i4;   //Little-endian
         UV._i0 = IValue02._i4;   //Reverse value Position

         // Continuing the example, (16486 - 16484) << 1 is 4, and restoring bit 0 below gives 5.
         var result = (UV.m_long - Solt.m_short) << 1;      //如果值有被更改則有機率增添一撇無大礙的誤差在數值上，但防呆越多JIT效益越低，以效益為主

         // The second copy is rebuilt the other way round: its high half sits in IValue01's lower
         // 32 bits, and its low half never moved. Reusing UV works because both of its halves are
         // overwritten.
         UV._i4 = IValue01._i0;
         UV._i0 = IValue02._i0;

         // Continuing the example, (0x7FFFFFFFFFFFFFFD) << 1 is -6, and ~(-6) is 5. Both copies
         // then decode to the same value.
         var result_flag = ~((UV.m_long + Solt.m_short) << 1);

         // The same flag bit goes into both results, so a mismatch can only come from the upper 63
         // bits.
         if ((Solt.m_ushort & 16384) == 16384)
         {
            // Before this step, with intact copies, the first result always has bit 0 clear and
            // the second always has bit 0 set. The flag must therefore overwrite bit 0 in both,
            // not just in one.
            result |= 1L;
            result_flag |= 1L;
         }
         else
         {
            result &= ~1L;
            result_flag &= ~1L;
         }

         // For intact copies the two results are equal for every long, negative numbers included.
         // For 8 with a salt of 300, the first copy is 4 + 300 = 304 and decodes to 8; the second
         // decodes to 9 before the flag step, and clearing bit 0 makes it 8 as well.
         if (result != result_flag)
         {
            // This writes _Changed on whichever struct is running. Inside an operator that is the
            // parameter copy, so the flag disappears when the operator returns; reading Changed on
            // the caller's variable decodes again and sets the flag there.
            Changed = true;

            // On a mismatch the result is a random number from 1 to 1824, not the stored value.
            // Callers can tell this case apart only through Changed.
            return SoltRand.Next(1, 1825);
         }
         // Nothing is cached, so the next read rebuilds both copies from the fields again.
         return result;
      }

      #endregion

      #region Public

      /// <summary>
      /// The assignment to default is needed before calling the Value setter inside a struct
      /// constructor. Masking then sets IsInit, so a constructed value never takes the
      /// zero-initialization path.
      /// </summary>
      public MaskLong(long Number)
      {
         this = default(MaskLong);
         // This runs Masking, so new MaskLong(0) holds a real encoding with IsInit set.
         // default(MaskLong) also reads as 0, but it gets an encoding only on its first read.
         this.Value = Number;
      }

      #endregion  //End Public

      #region NativeType_Relationship

      #region int

      #region Symmetric

      /// <summary>
      /// Because this conversion is implicit, a long can be passed or assigned wherever a MaskLong
      /// is expected. int and short values reach it after the standard widening to long.
      /// </summary>
      public static implicit operator MaskLong(long Number)
      {
         // Each conversion draws one salt from the shared generator, so assigning a constant
         // inside a loop consumes one random number per pass.
         return new MaskLong(Number);
      }

      /// <summary>
      /// Converting back decodes through Value on the parameter copy. It runs the copy check but
      /// leaves the caller's Changed flag untouched.
      /// </summary>
      public static implicit operator long(MaskLong Number)
      {
         return Number.Value;
      }

      /// <summary>
      /// Conversion to double is exact only up to 2^53 in magnitude. Larger longs round.
      /// </summary>
      public static implicit operator double(MaskLong Number)
      {
         // The long to double step is the standard numeric conversion with rounding to nearest, so
         // 9007199254740993 comes back as 9007199254740992.
         return Number.Value;
      }

      #region A_Fun_B(C , D)
      /// <summary>
      /// The result is a plain long, not a MaskLong, and it overflows and wraps the same way long
      /// arithmetic does.
      /// </summary>
      public static long operator +(MaskLong Number01, MaskLong Number02)
      {
         // The two operands are decoded separately, left first, each with its own check. A
         // mismatch on either side feeds that side's random substitute into the sum.
         return Number01.Value + Number02.Value;
      }
      public static long operator -(MaskLong Number01, MaskLong Number02)
      {
         return Number01.Value - Number02.Value;
      }
      /// <summary>
      /// The product is computed in 64 bits. 3037000500 times itself already exceeds long.MaxValue
      /// and wraps to a negative number in an unchecked context.
      /// </summary>
      public static long operator *(MaskLong Number01, MaskLong Number02)
      {
         return Number01.Value * Number02.Value;
      }
      /// <summary>
      /// Integer division truncates toward zero, so -7 divided by 2 gives -3, not -4.
      /// </summary>
      public static long operator /(MaskLong Number01, MaskLong Number02)
      {
         // Division by a value that decodes to zero throws DivideByZeroException, just as it does
         // for long.
         return Number01.Value / Number02.Value;
      }

      /// <summary>
      /// The remainder takes the sign of the left operand: -7 % 2 is -1 and 7 % -2 is 1. A right
      /// operand that decodes to zero throws DivideByZeroException.
      /// </summary>
      public static long operator %(MaskLong Number01, MaskLong Number02)
      {
         return Number01.Value % Number02.Value;
      }

      #endregion
         #endregion

      #region Asymmetric

         #region MaskLong_Object()
            /// <summary>
            /// Only the MaskLong side goes through Value here. The MaskInt operand is combined by
            /// whatever conversions or operators MaskInt declares, and the result is returned as
            /// long.
            /// </summary>
            public static long operator +(MaskLong Number01, MaskInt Number02)
            {
                return Number01.Value + Number02;
            }

            public static long operator -(MaskLong Number01, MaskInt Number02)
            {
                return Number01.Value - Number02;
            }

            public static long operator *(MaskLong Number01, MaskInt Number02)
            {
                return Number01.Value * Number02;
            }

            public static long operator /(MaskLong Number01, MaskInt Number02)
            {
                return Number01.Value / Number02;
            }

            public static long operator %(MaskLong Number01, MaskInt Number02)
            {
                return Number01.Value % Number02;
            }
            #endregion

         #region MaskShort_Object()
            /// <summary>
            /// The MaskShort group follows the MaskInt pattern: the left operand is decoded once,
            /// then the ordinary expression runs with the masked short on the right.
            /// </summary>
            public static long operator +(MaskLong Number01, MaskShort Number02)
            {
                return Number01.Value + Number02;
            }

            public static long operator -(MaskLong Number01, MaskShort Number02)
            {
                return Number01.Value - Number02;
            }

            public static long operator *(MaskLong Number01, MaskShort Number02)
            {
                return Number01.Value * Number02;
            }

            public static long operator /(MaskLong Number01, MaskShort Number02)
            {
                return Number01.Value / Number02;
            }

            public static long operator %(MaskLong Number01, MaskShort Number02)
            {
                return Number01.Value % Number02;
            }
            #endregion

             #region MaskDouble_Object()
                /// <summary>
                /// With a masked double the long is widened to double first, with the same rounding
                /// above 2^53.
                /// </summary>
                public static double operator +(MaskLong Number01, MaskDouble Number02)
                {
                    return Number01.Value + Number02;
                }

                public static double operator -(MaskLong Number01, MaskDouble Number02)
                {
                    return Number01.Value - Number02;
                }

                public static double operator *(MaskLong Number01, MaskDouble Number02)
                {
                    return Number01.Value * Number02;
                }

                public static double operator /(MaskLong Number01, MaskDouble Number02)
                {
                    return Number01.Value / Number02;
                }

                public static double operator %(MaskLong Number01, MaskDouble Number02)
                {
                    return Number01.Value % Number02;
                }
             #endregion

              #region MaskFloat_Object()

              /// <summary>
              /// With a float the long is converted to float, so only about 7 significant digits
              /// survive.
              /// </summary>
              public static float operator +(MaskLong Number01, MaskFloat Number02)
                {
                    return Number01.Value + Number02;
                }

                public static float operator -(MaskLong Number01, MaskFloat Number02)
                {
                    return Number01.Value - Number02;
                }

                public static float operator *(MaskLong Number01, MaskFloat Number02)
                {
                    return Number01.Value * Number02;
                }

                public static float operator /(MaskLong Number01, MaskFloat Number02)
                {
                    return Number01.Value / Number02;
                }

                public static float operator %(MaskLong Number01, MaskFloat Number02)
                {
                    return Number01.Value % Number02;
                }
              #endregion

          #region long_Object()
            /// <summary>
            /// A plain long operand is used as it is. Only the MaskLong side is decoded, and no
            /// temporary MaskLong is encoded for the long.
            /// </summary>
            public static long operator +(long Number01, MaskLong Number02)
            {
                return Number01 + Number02.Value;
            }

            public static long operator -(long Number01, MaskLong Number02)
            {
                return Number01 - Number02.Value;
            }

            public static long operator *(long Number01, MaskLong Number02)
            {
                return Number01 * Number02.Value;
            }

            /// <summary>
            /// A right operand that decodes to zero throws DivideByZeroException here, just as when
            /// both operands are masked.
            /// </summary>
            public static long operator /(long Number01, MaskLong Number02)
            {
                return Number01 / Number02.Value;
            }

            /// <summary>
            /// With a long on the left, the sign of the remainder follows that long, so -9 % a
            /// MaskLong holding 4 is -1.
            /// </summary>
            public static long operator %(long Number01, MaskLong Number02)
            {
                return Number01 % Number02.Value;
            }

            
            /// <summary>
            /// These mirror the long-on-left group with the masked value as the left operand. With
            /// 3 stored, x - 10 is -7 while 10 - x is 7.
            /// </summary>
            public static long operator +(MaskLong Number01, long Number02)
            {
                return Number01.Value + Number02;
            }

            public static long operator -(MaskLong Number01, long Number02)
            {
                return Number01.Value - Number02;
            }

            public static long operator *(MaskLong Number01, long Number02)
            {
                return Number01.Value * Number02;
            }

            public static long operator /(MaskLong Number01, long Number02)
            {
                return Number01.Value / Number02;
            }

            public static long operator %(MaskLong Number01, long Number02)
            {
                return Number01.Value % Number02;
            }
            #endregion

         #region int_Object()
            /// <summary>
            /// The int on the left is widened to long first, so 2147483647 plus a MaskLong holding
            /// 1 gives 2147483648 instead of wrapping at 32 bits.
            /// </summary>
            public static long operator +(int Number01, MaskLong Number02)
            {
                return Number01 + Number02.Value;
            }

            public static long operator -(int Number01, MaskLong Number02)
            {
                return Number01 - Number02.Value;
            }

            /// <summary>
            /// The int is widened to long before multiplying, so the product is computed in 64
            /// bits.
            /// </summary>
            public static long operator *(int Number01, MaskLong Number02)
            {
                return Number01 * Number02.Value;
            }

            /// <summary>
            /// Because the int is widened, this is long division: 7 divided by a MaskLong holding 2
            /// gives 3. A divisor that decodes to zero throws DivideByZeroException.
            /// </summary>
            public static long operator /(int Number01, MaskLong Number02)
            {
                return Number01 / Number02.Value;
            }

            public static long operator %(int Number01, MaskLong Number02)
            {
                return Number01 % Number02.Value;
            }

            
            /// <summary>
            /// These mirror the int-on-left group with the int widened on the right. Subtracting
            /// int.MinValue from a MaskLong holding 0 gives 2147483648 with no 32-bit overflow.
            /// </summary>
            public static long operator +(MaskLong Number01, int Number02)
            {
                return Number01.Value + Number02;
            }

            public static long operator -(MaskLong Number01, int Number02)
            {
               return Number01.Value - Number02;
            }

            public static long operator *(MaskLong Number01, int Number02)
            {
                return Number01.Value * Number02;
            }

            public static long operator /(MaskLong Number01, int Number02)
            {
                return Number01.Value / Number02;
            }

            public static long operator %(MaskLong Number01, int Number02)
            {
                return Number01.Value % Number02;
            }
            #endregion

        #region short_Object()
            /// <summary>
            /// short operands are promoted to long as well, so -32768 minus a MaskLong holding 1
            /// gives -32769.
            /// </summary>
            public static long operator +(short Number01, MaskLong Number02)
            {
                return Number01 + Number02.Value;
            }

            public static long operator -(short Number01, MaskLong Number02)
            {
                return Number01 - Number02.Value;
            }

            public static long operator *(short Number01, MaskLong Number02)
            {
                return Number01 * Number02.Value;
            }

            public static long operator /(short Number01, MaskLong Number02)
            {
                return Number01 / Number02.Value;
            }

            public static long operator %(short Number01, MaskLong Number02)
            {
                return Number01 % Number02.Value;
            }

            
            /// <summary>
            /// These mirror the short-on-left group, and the short on the right is promoted to long
            /// before the operation.
            /// </summary>
            public static long operator +(MaskLong Number01, short Number02)
            {
                return Number01.Value + Number02;
            }

            public static long operator -(MaskLong Number01, short Number02)
            {
                return Number01.Value - Number02;
            }

            public static long operator *(MaskLong Number01, short Number02)
            {
                return Number01.Value * Number02;
            }

            public static long operator /(MaskLong Number01, short Number02)
            {
                return Number01.Value / Number02;
            }

            public static long operator %(MaskLong Number01, short Number02)
            {
                return Number01.Value % Number02;
            }
            #endregion

         #region double_Object()
            /// <summary>
            /// The decoded long is converted to double first, so division by a MaskLong holding 0
            /// gives infinity or NaN instead of throwing. For example, 1.0 divided by it is
            /// positive infinity.
            /// </summary>
            public static double operator +(double Number01, MaskLong Number02)
            {
                return Number01 + Number02.Value;
            }

            public static double operator -(double Number01, MaskLong Number02)
            {
                return Number01 - Number02.Value;
            }

            public static double operator *(double Number01, MaskLong Number02)
            {
                return Number01 * Number02.Value;
            }

            public static double operator /(double Number01, MaskLong Number02)
            {
                return Number01 / Number02.Value;
            }

            /// <summary>
            /// The double remainder keeps the sign of the left operand and gives NaN when the
            /// decoded divisor is zero.
            /// </summary>
            public static double operator %(double Number01, MaskLong Number02)
            {
                return Number01 % Number02.Value;
            }

            
            /// <summary>
            /// These mirror the double-on-left group. The decoded long is again converted to double
            /// before the operation, with the same rounding above 2^53.
            /// </summary>
            public static double operator +(MaskLong Number01, double Number02)
            {
                return Number01.Value + Number02;
            }

            public static double operator -(MaskLong Number01, double Number02)
            {
                return Number01.Value - Number02;
            }

            public static double operator *(MaskLong Number01, double Number02)
            {
                return Number01.Value * Number02;
            }

            public static double operator /(MaskLong Number01, double Number02)
            {
                return Number01.Value / Number02;
            }

            public static double operator %(MaskLong Number01, double Number02)
            {
                return Number01.Value % Number02;
            }
            #endregion

        #region float_Object()
            /// <summary>
            /// The decoded long is converted to float, whose 24-bit significand turns 16777217 into
            /// 16777216 before the operation.
            /// </summary>
            public static float operator +(float Number01, MaskLong Number02)
            {
                return Number01 + Number02.Value;
            }

            public static float operator -(float Number01, MaskLong Number02)
            {
                return Number01 - Number02.Value;
            }

            public static float operator *(float Number01, MaskLong Number02)
            {
                return Number01 * Number02.Value;
            }

            /// <summary>
            /// As with double, a divisor that decodes to zero gives infinity or NaN here rather
            /// than an exception.
            /// </summary>
            public static float operator /(float Number01, MaskLong Number02)
            {
                return Number01 / Number02.Value;
            }

            public static float operator %(float Number01, MaskLong Number02)
            {
                return Number01 % Number02.Value;
            }

            
            /// <summary>
            /// These mirror the float-on-left group. The result is a float even when the MaskLong
            /// holds a number far beyond float precision.
            /// </summary>
            public static float operator +(MaskLong Number01, float Number02)
            {
                return Number01.Value + Number02;
            }

            public static float operator -(MaskLong Number01, float Number02)
            {
                return Number01.Value - Number02;
            }

            public static float operator *(MaskLong Number01, float Number02)
            {
                return Number01.Value * Number02;
            }

            public static float operator /(MaskLong Number01, float Number02)
            {
                return Number01.Value / Number02;
            }

            public static float operator %(MaskLong Number01, float Number02)
            {
                return Number01.Value % Number02;
            }
            #endregion
      #endregion

         #endregion


      #endregion


      #region  Operator_Relationship

         #region Auto_Calculation
            /// <summary>
            /// This returns a new MaskLong encoded with a fresh salt. The operand's stored fields
            /// are not changed in place.
            /// </summary>
            public static MaskLong operator ++(MaskLong Number01)
            {
                // The sum is a plain long, and the cast runs the implicit conversion, so x++ on a
                // variable replaces its whole state with a fresh salt. If the old copies
                // disagreed, the random substitute plus one is stored, and the new value no longer
                // reports a change.
                return (MaskLong)(Number01.Value + 1);
            }

            /// <summary>
            /// Decrement follows the same path, and a value that decodes to long.MinValue wraps to
            /// long.MaxValue in an unchecked context.
            /// </summary>
            public static MaskLong operator --(MaskLong Number01)
            {
                return (MaskLong)(Number01.Value - 1);
            }
         #endregion

         #region Logical_Relationship

         /// <summary>
         /// Equality compares decoded values, never the salted fields, because equal numbers are
         /// almost always stored with different salts.
         /// </summary>
         public static bool operator == (MaskLong LeftSide, MaskLong RightSide)
         {
            // Both sides are decoded, so a side whose copies disagree contributes its random
            // substitute. Two such values can therefore compare equal by chance.
            if (LeftSide.Value == RightSide.Value) return true;

            else return false;

         }

         /// <summary>
         /// This is a separate comparison rather than the negation of ==. For intact operands the
         /// two always give opposite answers, but with a mismatched operand each decode draws its
         /// own substitute.
         /// </summary>
         public static bool operator != (MaskLong LeftSide, MaskLong RightSide)
         {
            if (LeftSide.Value != RightSide.Value) return true;

            else return false;
         }

         /// <summary>
         /// Ordering uses signed comparison of the decoded longs, so a MaskLong holding -1 is less
         /// than one holding 0.
         /// </summary>
         public static bool operator < (MaskLong LeftSide, MaskLong RightSide)
         {
            if (LeftSide.Value < RightSide.Value) return true;

            else return false;
         }

         public static bool operator > (MaskLong LeftSide, MaskLong RightSide)
         {
            if (LeftSide.Value > RightSide.Value) return true;

            else return false;
         } 

         public static bool operator <=(MaskLong LeftSide, MaskLong RightSide)
         {
            if (LeftSide.Value <= RightSide.Value) return true;

            else return false;
         }

         public static bool operator >=(MaskLong LeftSide, MaskLong RightSide)
         {
            if (LeftSide.Value >= RightSide.Value) return true;

            else return false;
         }

            #region Other_Operator
            #region MaskingLongVersion

               /// <summary>
               /// Only the left side is decoded here, and the MaskInt operand takes part through
               /// the conversions or operators MaskInt declares.
               /// </summary>
               public static bool operator == (MaskLong LeftSide, MaskInt RightSide)
                {
                if (LeftSide.Value == RightSide) return true;

                else return false;

                }

                public static bool operator != (MaskLong LeftSide, MaskInt RightSide)
                {
                if (LeftSide.Value != RightSide) return true;

                else return false;
                }

                public static bool operator < (MaskLong LeftSide, MaskInt RightSide)
                {
                if (LeftSide.Value < RightSide) return true;

                else return false;
                }

                public static bool operator > (MaskLong LeftSide, MaskInt RightSide)
                {
                if (LeftSide.Value > RightSide) return true;

                else return false;
                } 

                public static bool operator <=(MaskLong LeftSide, MaskInt RightSide)
                {
                if (LeftSide.Value <= RightSide) return true;

                else return false;
                }

                public static bool operator >=(MaskLong LeftSide, MaskInt RightSide)
                {
                if (LeftSide.Value >= RightSide) return true;

                else return false;
                }
            #endregion

            #region _MaskingShortVersion

                /// <summary>
                /// The MaskShort comparisons have the same structure, with the MaskLong side
                /// decoded once per comparison.
                /// </summary>
                public static bool operator == (MaskLong LeftSide, MaskShort RightSide)
                {
                if (LeftSide.Value == RightSide) return true;
                else return false;

                }

                public static bool operator != (MaskLong LeftSide, MaskShort RightSide)
                {
                if (LeftSide.Value != RightSide) return true;

                else return false;
                }

                public static bool operator < (MaskLong LeftSide, MaskShort RightSide)
                {
                if (LeftSide.Value < RightSide) return true;

                else return false;
                }

                public static bool operator > (MaskLong LeftSide, MaskShort RightSide)
                {
                if (LeftSide.Value > RightSide) return true;

                else return false;
                } 

                public static bool operator <=(MaskLong LeftSide, MaskShort RightSide)
                {
                if (LeftSide.Value <= RightSide) return true;

                else return false;
                }

                public static bool operator >=(MaskLong LeftSide, MaskShort RightSide)
                {
                if (LeftSide.Value >= RightSide) return true;

                else return false;
                }
            #endregion

            #region __MaskingDoubleVersion

                /// <summary>
                /// Comparisons against floating types convert the long first. Distinct longs above
                /// 2^53 can therefore compare equal to the same double.
                /// </summary>
                public static bool operator == (MaskLong LeftSide, MaskDouble RightSide)
                {
                    if (LeftSide.Value == RightSide) return true;

                    else return false;

                }

                public static bool operator != (MaskLong LeftSide, MaskDouble RightSide)
                {
                    if (LeftSide.Value != RightSide) return true;

                    else return false;
                }

                public static bool operator < (MaskLong LeftSide, MaskDouble RightSide)
                {
                    if (LeftSide.Value < RightSide) return true;

                    else return false;
                }

                public static bool operator > (MaskLong LeftSide, MaskDouble RightSide)
                {
                    if (LeftSide.Value > RightSide) return true;

                    else return false;
                } 

                public static bool operator <=(MaskLong LeftSide, MaskDouble RightSide)
                {
                    if (LeftSide.Value <= RightSide) return true;

                    else return false;
                }

                public static bool operator >=(MaskLong LeftSide, MaskDouble RightSide)
                {
                    if (LeftSide.Value >= RightSide) return true;

                    else return false;
                }
            #endregion

            #region _MaskingFloatVersion

                public static bool operator == (MaskLong LeftSide, MaskFloat RightSide)
                {
                    if (LeftSide.Value == RightSide) return true;

                    else return false;

                }

                public static bool operator != (MaskLong LeftSide, MaskFloat RightSide)
                {
                    if (LeftSide.Value != RightSide) return true;

                    else return false;
                }

                public static bool operator < (MaskLong LeftSide, MaskFloat RightSide)
                {
                    if (LeftSide.Value < RightSide) return true;

                    else return false;
                }

                public static bool operator > (MaskLong LeftSide, MaskFloat RightSide)
                {
                    if (LeftSide.Value > RightSide) return true;

                    else return false;
                } 

                public static bool operator <=(MaskLong LeftSide, MaskFloat RightSide)
                {
                    if (LeftSide.Value <= RightSide) return true;

                    else return false;
                }

                public static bool operator >=(MaskLong LeftSide, MaskFloat RightSide)
                {
                    if (LeftSide.Value >= RightSide) return true;

                    else return false;
                }
            #endregion

         #endregion

         #region Other_Operator-Version

         /// <summary>
         /// A plain long on the left compares exactly, with no rounding, because both sides stay
         /// 64-bit integers.
         /// </summary>
         public static bool operator == (long LeftSide, MaskLong RightSide)
         {
            if (LeftSide == RightSide.Value) return true;

            else return false;

         }

         public static bool operator != (long LeftSide, MaskLong RightSide)
         {
            if (LeftSide != RightSide.Value) return true;

            else return false;
         }

         public static bool operator < (long LeftSide, MaskLong RightSide)
         {
            if (LeftSide < RightSide.Value) return true;

            else return false;
         }

         public static bool operator > (long LeftSide, MaskLong RightSide)
         {
            if (LeftSide > RightSide.Value) return true;
         
            else return false;
         } 

         public static bool operator <=(long LeftSide, MaskLong RightSide)
         {
            if (LeftSide <= RightSide.Value) return true;

            else return false;
         }

         public static bool operator >=(long LeftSide, MaskLong RightSide)
         {
            if (LeftSide >= RightSide.Value) return true;

            else return false;
         }
            #region ==MaskLong
            /// <summary>
            /// These mirror the group above with the plain long on the right.
            /// </summary>
            public static bool operator == (MaskLong LeftSide, long RightSide)
            {
                if (LeftSide.Value == RightSide) return true;

                else return false;

            }

            public static bool operator != (MaskLong LeftSide, long RightSide)
            {
                if (LeftSide.Value != RightSide) return true;

                else return false;
            }

            public static bool operator < (MaskLong LeftSide, long RightSide)
            {
                if (LeftSide.Value < RightSide) return true;

                else return false;
            }

            public static bool operator > (MaskLong LeftSide, long RightSide)
            {
                if (LeftSide.Value > RightSide) return true;

                else return false;
            } 

            public static bool operator <=(MaskLong LeftSide, long RightSide)
            {
                if (LeftSide.Value <= RightSide) return true;

                else return false;
            }

            public static bool operator >=(MaskLong LeftSide, long RightSide)
            {
                if (LeftSide.Value >= RightSide) return true;

                else return false;
            }
            #endregion

            #region _Masking_LeftInt
                /// <summary>
                /// The int is widened to long before comparing, so int.MinValue equals a MaskLong
                /// holding -2147483648.
                /// </summary>
                public static bool operator == (int LeftSide, MaskLong RightSide)
                {
                    if (LeftSide == RightSide.Value) return true;

                    else return false;

                }

                public static bool operator != (int LeftSide, MaskLong RightSide)
                {
                    if (LeftSide != RightSide.Value) return true;

                    else return false;
                }

                public static bool operator < (int LeftSide, MaskLong RightSide)
                {
                    if (LeftSide < RightSide.Value) return true;

                    else return false;
                }

                public static bool operator > (int LeftSide, MaskLong RightSide)
                {
                    if (LeftSide > RightSide.Value) return true;
         
                    else return false;
                } 

                public static bool operator <=(int LeftSide, MaskLong RightSide)
                {
                    if (LeftSide <= RightSide.Value) return true;

                    else return false;
                }

                public static bool operator >=(int LeftSide, MaskLong RightSide)
                {
                    if (LeftSide >= RightSide.Value) return true;

                    else return false;
                }
            #endregion

            #region __MaskLong_RightInt
            /// <summary>
            /// These mirror the int-on-left group, with the int on the right widened to long.
            /// </summary>
            public static bool operator == (MaskLong LeftSide, int RightSide)
            {
                if (LeftSide.Value == RightSide) return true;

                else return false;

            }

            public static bool operator != (MaskLong LeftSide, int RightSide)
            {
                if (LeftSide.Value != RightSide) return true;

                else return false;
            }

            public static bool operator < (MaskLong LeftSide, int RightSide)
            {
                if (LeftSide.Value < RightSide) return true;

                else return false;
            }

            public static bool operator > (MaskLong LeftSide, int RightSide)
            {
                if (LeftSide.Value > RightSide) return true;

                else return false;
            } 

            public static bool operator <=(MaskLong LeftSide, int RightSide)
            {
                if (LeftSide.Value <= RightSide) return true;

                else return false;
            }

            public static bool operator >=(MaskLong LeftSide, int RightSide)
            {
                if (LeftSide.Value >= RightSide) return true;

                else return false;
            }
            #endregion

            #region ___Masking_LeftShort
                /// <summary>
                /// short values are promoted to long before comparing, so the comparison is exact
                /// across the whole short range.
                /// </summary>
                public static bool operator == (short LeftSide, MaskLong RightSide)
                {
                if (LeftSide == RightSide.Value) return true;

                else return false;

                }

                public static bool operator != (short LeftSide, MaskLong RightSide)
                {
                if (LeftSide != RightSide.Value) return true;

                else return false;
                }

                public static bool operator < (short LeftSide, MaskLong RightSide)
                {
                if (LeftSide < RightSide.Value) return true;

                else return false;
                }

                public static bool operator > (short LeftSide, MaskLong RightSide)
                {
                if (LeftSide > RightSide.Value) return true;

                else return false;
                } 

                public static bool operator <=(short LeftSide, MaskLong RightSide)
                {
                if (LeftSide <= RightSide.Value) return true;

                else return false;
                }

                public static bool operator >=(short LeftSide, MaskLong RightSide)
                {
                if (LeftSide >= RightSide.Value) return true;

                else return false;
                }
            #endregion

            #region ____MaskLong_RightShort
            /// <summary>
            /// These mirror the short-on-left group with the short on the right.
            /// </summary>
            public static bool operator == (MaskLong LeftSide, short RightSide)
            {
                if (LeftSide.Value == RightSide) return true;

                else return false;

            }

            public static bool operator != (MaskLong LeftSide, short RightSide)
            {
                if (LeftSide.Value != RightSide) return true;

                else return false;
            }

            public static bool operator < (MaskLong LeftSide, short RightSide)
            {
                if (LeftSide.Value < RightSide) return true;

                else return false;
            }

            public static bool operator > (MaskLong LeftSide, short RightSide)
            {
                if (LeftSide.Value > RightSide) return true;

                else return false;
            } 

            public static bool operator <=(MaskLong LeftSide, short RightSide)
            {
                if (LeftSide.Value <= RightSide) return true;

                else return false;
            }

            public static bool operator >=(MaskLong LeftSide, short RightSide)
            {
                if (LeftSide.Value >= RightSide) return true;

                else return false;
            }
            #endregion

            #region _____Masking_LeftDouble
                /// <summary>
                /// The decoded long is converted to double first. A double NaN on the left makes
                /// ==, &lt;, &gt;, &lt;= and &gt;= false and != true.
                /// </summary>
                public static bool operator == (double LeftSide, MaskLong RightSide)
                {
                    if (LeftSide == RightSide.Value) return true;

                    else return false;

                }

                public static bool operator != (double LeftSide, MaskLong RightSide)
                {
                    if (LeftSide != RightSide.Value) return true;

                    else return false;
                }

                public static bool operator < (double LeftSide, MaskLong RightSide)
                {
                    if (LeftSide < RightSide.Value) return true;

                    else return false;
                }

                public static bool operator > (double LeftSide, MaskLong RightSide)
                {
                    if (LeftSide > RightSide.Value) return true;

                    else return false;
                } 

                public static bool operator <=(double LeftSide, MaskLong RightSide)
                {
                    if (LeftSide <= RightSide.Value) return true;

                    else return false;
                }

                public static bool operator >=(double LeftSide, MaskLong RightSide)
                {
                    if (LeftSide >= RightSide.Value) return true;

                    else return false;
                }
            #endregion

            #region ______MaskLong_RightDouble
                /// <summary>
                /// A MaskLong holding 9007199254740993 compares equal to 9007199254740992.0,
                /// because the long rounds to that double before the comparison.
                /// </summary>
                public static bool operator == (MaskLong LeftSide, double RightSide)
                {
                    if (LeftSide.Value == RightSide) return true;

                    else return false;

                }

                public static bool operator != (MaskLong LeftSide, double RightSide)
                {
                    if (LeftSide.Value != RightSide) return true;

                    else return false;
                }

                public static bool operator < (MaskLong LeftSide, double RightSide)
                {
                    if (LeftSide.Value < RightSide) return true;

                    else return false;
                }

                public static bool operator > (MaskLong LeftSide, double RightSide)
                {
                    if (LeftSide.Value > RightSide) return true;

                    else return false;
                } 

                public static bool operator <=(MaskLong LeftSide, double RightSide)
                {
                    if (LeftSide.Value <= RightSide) return true;

                    else return false;
                }

                public static bool operator >=(MaskLong LeftSide, double RightSide)
                {
                    if (LeftSide.Value >= RightSide) return true;

                    else return false;
                }
            #endregion

            #region _______Masking_LeftFloat
                /// <summary>
                /// The decoded long is converted to float before comparing, and float starts
                /// rounding sooner than double, above 2^24 in magnitude.
                /// </summary>
                public static bool operator == (float LeftSide, MaskLong RightSide)
                {
                    if (LeftSide == RightSide.Value) return true;

                    else return false;

                }

                public static bool operator != (float LeftSide, MaskLong RightSide)
                {
                    if (LeftSide != RightSide.Value) return true;

                    else return false;
                }

                public static bool operator < (float LeftSide, MaskLong RightSide)
                {
                    if (LeftSide < RightSide.Value) return true;

                    else return false;
                }

                public static bool operator > (float LeftSide, MaskLong RightSide)
                {
                    if (LeftSide > RightSide.Value) return true;

                    else return false;
                } 

                public static bool operator <=(float LeftSide, MaskLong RightSide)
                {
                    if (LeftSide <= RightSide.Value) return true;

                    else return false;
                }

                public static bool operator >=(float LeftSide, MaskLong RightSide)
                {
                    if (LeftSide >= RightSide.Value) return true;

                    else return false;
                }
            #endregion

            #region ________MaskLong_RightFloat
                /// <summary>
                /// A MaskLong holding 16777217 compares equal to 16777216f, because the long rounds
                /// to the nearest float first.
                /// </summary>
                public static bool operator == (MaskLong LeftSide, float RightSide)
                {
                    if (LeftSide.Value == RightSide) return true;

                    else return false;

                }

                public static bool operator != (MaskLong LeftSide, float RightSide)
                {
                    if (LeftSide.Value != RightSide) return true;

                    else return false;
                }

                public static bool operator < (MaskLong LeftSide, float RightSide)
                {
                    if (LeftSide.Value < RightSide) return true;

                    else return false;
                }

                public static bool operator > (MaskLong LeftSide, float RightSide)
                {
                    if (LeftSide.Value > RightSide) return true;

                    else return false;
                } 

                public static bool operator <=(MaskLong LeftSide, float RightSide)
                {
                    if (LeftSide.Value <= RightSide) return true;

                    else return false;
                }

                public static bool operator >=(MaskLong LeftSide, float RightSide)
                {
                    if (LeftSide.Value >= RightSide) return true;

                    else return false;
                }
            #endregion

         #endregion



         #region Conversion-Operator

         /// <summary>
         /// The text is that of the decoded value, so it shows the random substitute if the copies
         /// disagree.
         /// </summary>
         public override string ToString()
         {
            // long.ToString() with no arguments formats with the current culture, so the negative
            // sign can differ between cultures.
            return this.Value.ToString();
         }

         #endregion

         #endregion

      #endregion

   }
}
