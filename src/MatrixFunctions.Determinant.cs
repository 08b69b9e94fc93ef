using System.Linq;

namespace FenvaTra
{
    internal static partial class MatrixFunctions
    {
		/// <summary>
		/// Determinant. Only works with square matrix.
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public static double Determinant(double[,] input)
		{
			// | 1 2 3 |
			// | 4 5 6 |
			// | 7 8 9 |
			// = 1(5*9-8*6) - 2(4*9-7*6) + 3(4*8-7*5) 
			double[] cross = CrossProduct(input);
			// Cofactor expansion along the first row, recursive, so cost grows factorially with
			// size.
			return cross.Sum();
		}

		/// <summary>
		/// Converts a matrix into a uni-dimensional vector by multiplying across the matrix.
		/// If the input is square, this gives the determinant of the matrix.
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public static double[] CrossProduct(double[,] input)
		{
			// Returns the signed first-row cofactor terms, one per column; their sum is the
			// determinant.
			int rowCount = input.GetLength(0);
			int colCount = input.GetLength(1);

			if (rowCount != colCount) DebugStuff.MyDebug.DoAssert(false);
			// An empty matrix yields 1, so the determinant of a 0x0 matrix is 1.
			if (rowCount == 0) return new double[] { 1 };
			if (rowCount == 1) return new double[] { input[0, 0] };
			if (rowCount == 2) return new double[] { input[0, 0] * input[1, 1] - input[0, 1] * input[1, 0] };

			double[] cross = new double[colCount];

			for (int col = 0; col < colCount; col++)
			{
				// Signs alternate +, -, + along row 0, e.g. columns 0,1,2 give +1,-1,+1.
				double sign = col % 2 == 0 ? 1 : -1;
				double multiplier = input[0, col];
				double[,] subMatrix = GetCrossMatrix(input, 0, col);
				double crossDet = Determinant(subMatrix);
				cross[col] = sign * (multiplier * crossDet);
			}

			return cross;
		}

		/// <summary>
		/// Minor: copies every element except row skipRow and column skipCol, giving an (n-1)x(n-1)
		/// matrix.
		/// </summary>
		public static double[,] GetCrossMatrix(double[,] input, int skipRow, int skipCol)
		{
			int rowCount = input.GetLength(0);
			int colCount = input.GetLength(1);

			double[,] result = new double[rowCount - 1, colCount - 1];
			int ri = 0;
			for (int i = 0; i < rowCount; i++)
			{
				if (i != skipRow)
				{
					int ci = 0;
					for (int j = 0; j < colCount; j++)
					{
						if (j != skipCol)
						{
							result[ri, ci] = input[i, j];
							ci++;
						}
					}
					ri++;
				}
			}

			return result;
		}
	}
}
