/*
 * Static helpers for splitting and joining 16-bit and 32-bit words, and for testing or setting one
 * bit of a 64-bit flag value.
 */
using System;

namespace DSS.UtilityLib
{
    public class BitMacro
    {
        public static ushort LoWord(uint value)
        {
            return (ushort)(value & 0x0000FFFF);
        }

        public static ushort HiWord(uint value)
        {
            // Masking before the shift keeps only the upper half; for 0x12345678, HiWord gives
            // 0x1234 and LoWord gives 0x5678.
            return (ushort)((value & 0xFFFF0000) >> 16);
        }

        public static byte LoByte(ushort value)
        {
            return (byte)(value & 0x00FF);
        }

        public static byte HiByte(ushort value)
        {
            return (byte)((value & 0xFF00) >> 8);
        }


        public static uint MakeDWord(ushort low, ushort high)
        {
            // MakeDWord(0x5678, 0x1234) rebuilds 0x12345678, undoing LoWord and HiWord.
            return ((uint)high << 16) | (uint)low;
        }

        public static ushort MakeWord(byte low, byte high)
        {
            return (ushort)(((byte)high << 8) | (byte)low);
        }

        /// <summary>
        /// ビット値に指定したbitposのビットが立っているか判定する
        /// </summary>
        /// <param name="value">BitFlag値</param>
        /// <param name="bitpos">ビット番目</param>
        /// <returns>ビットが立っている場合はtrue、それ以外はfalse</returns>
        public static bool CheckBit(ulong value, int bitpos)
        {
            // Positions above 63 are rejected because a 64-bit value has no such bit, and CheckBit
            // then reports false.
            if (bitpos > 63)
                return false;

            ulong bitfield = 1;
            bool ret = false;
            // bitpos番目までビットをずらし、ANDをとり、判定する
            for (UInt16 i = 0; i < bitpos; i++)
                bitfield <<= 1;

            // The mask comes from shifting 1 left bitpos times, so bitpos 3 gives 8, and a value
            // of 0x0C reports true.
            if (0 < (value & bitfield))
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// ビット値に指定したビットのビットを立たせる(もしくは0にする)
        /// </summary>
        /// <param name="value">BitFlag値</param>
        /// <param name="bitpos">ビット番目</param>
        /// <param name="flag">立たせる場合はtrue、0にする場合はfalse</param>
        /// <returns>正常終了の場合はtrue</returns>
        public static bool SetBit(ref ulong value, int bitpos, bool flag)
        {
            if (bitpos > 63)
                return false;

            ulong bitfield = 1;
            bool ret = false;
            // bitpos番目までビットをずらし、値をset
            for (UInt16 i = 0; i < bitpos; i++)
                bitfield <<= 1;

            if (flag)
            {
                value |= bitfield;
            }
            else
            {
                // Clearing ANDs the value with the inverted mask, so clearing bit 2 from 7 leaves
                // 3.
                value &= ~bitfield;
            }

            // Every position that passes the range check is reported as success.
            ret = true;

            return ret;
        }
    }
}
