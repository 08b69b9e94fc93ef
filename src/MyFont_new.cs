using System;
using System.Drawing.Text;

using static DebugStuff.Global;
using DebugStuff;


namespace FenvaTra
{
    public class MyFont_new
        {
        public int bitsPerRow = 0;
        public int lwPerRow = 0;

        // ... cols is x       rows is y
        public int cols;                        // ... max bits across any row
        public int rows;

        //
        // ... array of 64-bit numbers
        //
        // ... for a row, divide bit number by 64, result is [lw], remainder is bit

        public UInt64[,] bits;
        public string name;

        public MyFont_new (
            int _rows,
            int _cols,
            UInt64[,] _bits,
            string _name
            )
            {
            cols = _cols;
            rows = _rows;
            bits = _bits;
            name = _name;
            // The constructor always sets one 64-bit word per row, so a row holds at most 64
            // columns.
            lwPerRow = 1;
            bitsPerRow = 64;
            }

        /// <summary>
        /// With 64 bits per row, 256 bits allows only 4 rows.
        /// </summary>
        static int kMaxBits { get { return 256; } }


        int getLwBitNums (
            int bitNum,
            out int row,
            out int lw,
            out int bit)
            {
            //
            // ... get row, lw, and bit for a bit number
            //
            // ... remember, "lw" is "64 bit word"
            //

            row = bitNum / bitsPerRow;
            int u = bitNum % bitsPerRow;

            // With bitsPerRow fixed at 64, lw is always 0.
            lw = u / 64;
            bit = u % 64;
            return u;
            }

        public bool isSet (int bitNum)
            {
            MyDebug.DoAssert (bitNum < kMaxBits,
                "Bit number too high, got: " + bitNum.ToString ());

            int row, lw, bit;

            getLwBitNums (bitNum, out row, out lw, out bit);

            // Testing bit 63 shifts a 1 into the sign bit of the long; the result is still correct
            // because it is only compared with zero.
            return (((long)bits [row, lw] & (((long)1) << bit)) != 0);
            }
        }
    }
