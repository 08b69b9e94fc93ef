/*
 * Holds a 256-bit pattern in four 64-bit words and addresses it by bit numbers 0 to 255, where bit
 * 0 is the most significant bit of the first constructor argument. getLwBitNums performs this
 * mapping for isSet and SetBit, and lastBit and all three text forms read the pattern through
 * isSet. ToMyConstructor and ToBits print whole words as binary literals in constructor-argument
 * order, so their output reads back as the same pattern. The class also carries a static readonly
 * table of two-word rows.
 */
using DebugStuff;
using System;
using System.Text;

namespace FenvaTra
{
    public class MyImgBits
    {
        /// <summary>
        /// The total bit count. The four words in bits hold exactly this many.
        /// </summary>
        static private int kMaxBits { get { return 256; } }

        /// <summary>
        /// A static readonly rectangular array with two UInt64 words per row.
        /// </summary>
        public readonly static UInt64[,] lines_u0061aa____ = new UInt64[,]
{
            { 0UL, 0UL },
            { 0UL, 0UL },
            { 0UL, 0UL },
            { 0UL, 0UL },
            { 264241152UL, 0UL },
            { 1072693248UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 68719468544UL, 0UL },
            { 1099511626752UL, 0UL },
            { 8796093022080UL, 0UL },
            { 35184372088800UL, 0UL },
            { 140737488355320UL, 0UL },
            { 281474976710654UL, 0UL },
            { 562949953421311UL, 0UL },
            { 2251799813685247UL, 9223372036854775808UL },
            { 4503599627370495UL, 13835058055282163712UL },
            { 9007131607973887UL, 16140901064495857664UL },
            { 9006650571624447UL, 17293822569102704640UL },
            { 18012200558920703UL, 17870283321406128128UL },
            { 36024400045146367UL, 17870283321406128128UL },
            { 72048799017599103UL, 18158513697557839872UL },
            { 72040002924576831UL, 18158513697557839872UL },
            { 144080004776460351UL, 18158513697557839872UL },
            { 144044820404371487UL, 18302628885633695744UL },
            { 288160008480227343UL, 18302628885633695744UL },
            { 288089639736049679UL, 18302628885633695744UL },
            { 288089639736049679UL, 18374686479671623680UL },
            { 288089639736049671UL, 18374686479671623680UL },
            { 287948902247694343UL, 18374686479671623680UL },
            { 576179278399406087UL, 18374686479671623680UL },
            { 576179278399406087UL, 18374686479671623680UL },
            { 576179278399406083UL, 18374686479671623680UL },
            { 576179278399406083UL, 18410715276690587648UL },
            { 576179278399406083UL, 18410715276690587648UL },
            { 576179278399406083UL, 18410715276690587648UL },
            { 576179278399406083UL, 18410715276690587648UL },
            { 576179278399406083UL, 18410715276690587648UL },
            { 576179278399406083UL, 18410715276690587648UL },
            { 576179278399406083UL, 18374686479671623680UL },
            { 576179278399406083UL, 18374686479671623680UL },
            { 576179278399406083UL, 18374686479671623680UL },
            { 576179278399406087UL, 18374686479671623680UL },
            { 576179278399406087UL, 18374686479671623680UL },
            { 576179278399406087UL, 18374686479671623680UL },
            { 288089639736049671UL, 18302628885633695744UL },
            { 288089639736049679UL, 18302628885633695744UL },
            { 288160008480227343UL, 18302628885633695744UL },
            { 288160008480227359UL, 18302628885633695744UL },
            { 144080004776460319UL, 18158513697557839872UL },
            { 144080004776460351UL, 18158513697557839872UL },
            { 72040002924576895UL, 17870283321406128128UL },
            { 72048799017599231UL, 17870283321406128128UL },
            { 36026599068402175UL, 17293822569102704640UL },
            { 18013849826363391UL, 16140901064495857664UL },
            { 18014262143238143UL, 13835058055282163712UL },
            { 9007196032729087UL, 13835058055282163712UL },
            { 4503599627370495UL, 0UL },
            { 2251799813685246UL, 0UL },
            { 1125899906842620UL, 0UL },
            { 281474976710648UL, 0UL },
            { 70368744177632UL, 0UL },
            { 17592186044288UL, 0UL },
            { 4398046510080UL, 0UL },
            { 274877898752UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 2146435072UL, 0UL },
            { 1071644672UL, 0UL },
            { 0UL, 0UL },
            { 0UL, 0UL },
            { 0UL, 0UL },
        };

        /// <summary>
        /// Words are stored in reverse argument order: bits[3] holds the first constructor argument
        /// and bits[0] holds the last.
        /// </summary>
        private ulong[] bits;

        /// <summary>
        /// Arguments are given most significant word first, and omitted trailing arguments are
        /// zero. So new MyImgBits(x) puts x in bits[3], covering bit numbers 0 to 63.
        /// </summary>
        public MyImgBits(
            UInt64 _bits3 = 0,
            UInt64 _bits2 = 0,
            UInt64 _bits1 = 0,
            UInt64 _bits0 = 0)
        {
            bits = new UInt64[] { _bits0, _bits1, _bits2, _bits3 };
        }

        /// <summary>
        /// The index is in storage order, so getInt64(3) returns the word that holds bit numbers 0
        /// to 63.
        /// </summary>
        public ulong getInt64(int which)
        {
            return bits[which];
        }

        int getLwBitNums(int bitNum, out int lw, out int bit)
        {
            // Reverses the bit number so that bit 0 lands on the top bit of bits[3]. For example,
            // bitNum 70 becomes 185, which gives word 2 and bit 57. The reversed number is also
            // returned, but isSet and SetBit use only lw and bit.
            bitNum = (kMaxBits - 1) - bitNum;

            lw = bitNum / 64;
            bit = bitNum % 64;


            return bitNum;
        }

        public bool isSet(int bitNum)
        {
            MyDebug.DoAssert(bitNum < kMaxBits, "Bit number too high, got: " + bitNum.ToString());

            int lw, bit;
            getLwBitNums(bitNum, out lw, out bit);

            // For any bit number from 0 to 255, bit is between 0 and 63, so the shift selects
            // exactly one bit inside the chosen word.
            return ((bits[lw] & (1UL << bit)) != 0);
        }

        public void SetBit(int bitNum)
        {
            MyDebug.DoAssert(bitNum < kMaxBits, "Bit number too high, got: " + bitNum.ToString());

            int lw, bit;
            getLwBitNums(bitNum, out lw, out bit);

            // ORs the bit in without touching the others. No method of this class clears a bit.
            bits[lw] |= (1UL << bit);
        }

        /// <summary>
        /// Scans downward and returns the highest set bit number, which is the position of the last
        /// '1' that ToString prints. It returns -1 when every bit is clear. After SetBit(3) and
        /// SetBit(40) it returns 40.
        /// </summary>
        public int lastBit()
        {
            for (var bx = kMaxBits - 1; bx >= 0; bx--)
            {
                if (isSet(bx))
                {
                    return bx;
                }
            }
            return -1;
        }

        /// <summary>
        /// maxBit only decides how many whole words are printed: a word starting at x is skipped,
        /// along with all later words, once x exceeds maxBit. Both maxBit 64 and maxBit 100 print
        /// the words starting at 0 and 64, and the default prints all four.
        /// </summary>
        public string ToMyConstructor(int maxBit = -1)
        {
            if (maxBit == -1)
            {
                maxBit = kMaxBits;
            }

            StringBuilder sb = new StringBuilder("new MyImgBits(");
            // comma starts as a space and becomes ',' after the first digit, so only the first
            // literal is preceded by a space.
            string comma = " ";

            for (int x = 0; x < kMaxBits; x++)
            {
                if ((x % 64) == 0)
                {
                    if (x > maxBit)
                    {
                        break;
                    }
                    // Each word opens with 0b and gets 64 digits, most significant first. This
                    // matches the order in which isSet walks the bit numbers, so the text parses
                    // back into the same words.
                    sb.AppendFormat("{0}0b", comma);
                }

                if (isSet(x))
                {
                    sb.Append("1");
                }
                else
                {
                    sb.Append("0");
                }

                comma = ",";
            }
            sb.Append(")");

            return sb.ToString();
        }

        /// <summary>
        /// Same word selection and digit order as ToMyConstructor, but wrapped in braces in the
        /// form of an array initializer.
        /// </summary>
        public string ToBits(int maxBit = -1)
        {
            if (maxBit == -1)
            {
                maxBit = kMaxBits;
            }

            StringBuilder sb = new StringBuilder("{");
            string comma = " ";

            for (int x = 0; x < kMaxBits; x++)
            {
                if ((x % 64) == 0)
                {
                    if (x > maxBit)
                    {
                        break;
                    }
                    sb.AppendFormat("{0}0b", comma);
                }

                if (isSet(x))
                {
                    sb.Append("1");
                }
                else
                {
                    sb.Append("0");
                }

                comma = ",";
            }
            sb.Append(" }");

            return sb.ToString();
        }

        /// <summary>
        /// Prints one character per bit from bit 0 upward, '1' for set and '_' for clear. A numBits
        /// above kMaxBits trips isSet's assert.
        /// </summary>
        public string ToString(int numBits = -1)
        {
            if (numBits == -1)
            {
                numBits = kMaxBits;
            }
            StringBuilder sb = new StringBuilder();
            for (int x = 0; x < numBits; x++)
            {
                if (isSet(x))
                {
                    sb.Append("1");
                }
                else
                {
                    sb.Append("_");
                }
            }
            return sb.ToString();
        }
    }
}
