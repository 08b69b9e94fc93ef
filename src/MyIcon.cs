/*
 * Holds a named icon as a grid of integers indexed by row, then column, with the row and column
 * counts stored separately.
 */
namespace FenvaTra
{
    public class MyIcon
        {
        public int cols;
        public int rows;
        public int[,] lineAry_new;                  // ... [row, col]
        public string name;

        public MyIcon (
            int _rows,
            int _cols,
            int[,] _lineAry_new,
            string _name
            )
            {
            cols = _cols;
            rows = _rows;
            lineAry_new = _lineAry_new;
            name = _name;
            }
        }
    }
