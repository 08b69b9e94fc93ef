/*
 * Mirrors matrices, multiplies by a scalar or by another matrix, and raises square matrices to
 * non-negative integer powers. Each method returns a newly allocated array. Power builds on
 * Multiply, starting from a copy of the input and multiplying by the input repeatedly.
 */
namespace FenvaTra
{
    internal static partial class MatrixFunctions
    {
		/// <summary>
		/// Mirrors the matrix across the vertical axis.
		/// [1 2; 3 4] becomes [2 1; 4, 3.]
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public static double[,] MirrorVertically(double[,] input)
		{
			int rowCount = input.GetLength(0);
			int colCount = input.GetLength(1);

			double[,] result = new double[rowCount, colCount];

			for (int row = 0; row < rowCount; row++)
			{
				int finalCol = colCount - 1;
				for (int col = 0; col < colCount; col++)
				{
					// finalCol - col reverses the column order; with 3 columns, result column 0
					// reads input column 2.
					result[row, col] = input[row, finalCol - col];
				}
			}

			return result;
		}

		/// <summary>
		/// Mirrors the matrix along the horizontal axis.
		/// [1 2; 3 4] becomes [3 4; 1 2.]
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public static double[,] MirrorHorizontally(double[,] input)
		{
			int rowCount = input.GetLength(0);
			int colCount = input.GetLength(1);

			double[,] result = new double[rowCount, colCount];

			for (int col = 0; col < colCount; col++)
			{
				int finalRow = rowCount - 1;
				for (int row = 0; row < rowCount; row++)
				{
					// finalRow - row reverses the row order; with 3 rows, result row 0 reads input
					// row 2.
					result[row, col] = input[finalRow - row, col];
				}
			}

			return result;
		}


		public static double[,] Multiply(double scalar, double[,] input)
		{
			int rowCount = input.GetLength(0);
			int colCount = input.GetLength(1);

			double[,] result = new double[rowCount, colCount];

			for (int row = 0; row < rowCount; row++)
				for (int col = 0; col < colCount; col++)
					result[row, col] = scalar * input[row, col];

			return result;
		}


		public static double[,] Multiply(double[,] matrix1, double[,] matrix2)
		{
			int rowCount1 = matrix1.GetLength(0);
			int colCount1 = matrix1.GetLength(1);
			int rowCount2 = matrix2.GetLength(0);
			int colCount2 = matrix2.GetLength(1);

			if (colCount1 != rowCount2) DebugStuff.MyDebug.DoAssert(false);

			// A new double array starts at zero, so the += below accumulates each dot product. For
			// [1 2; 3 4] times [5; 6], result[0, 0] = 1*5 + 2*6 = 17.
			double[,] result = new double[rowCount1, colCount2];

			// loop through the rows of the first matrix,
			for (int i = 0; i < rowCount1; i++)
			{
				// loop through the columns of the second matrix,
				for (int x = 0; x < colCount2; x++)
				{
					// loop through each element of the matrix
					for (int j = 0; j < colCount1; j++)
					{
						// performs the operation of multiplying row by every column specified,
						result[i, x] += matrix1[i, j] * matrix2[j, x];
					}
				}
			}

			return result;
		}
		public static double[,] MultiplyUnsafe(double[,] matrix1, double[,] matrix2)
		{
			int rowCount1 = matrix1.GetLength(0);
			int colCount1 = matrix1.GetLength(1);
			int rowCount2 = matrix2.GetLength(0);
			int colCount2 = matrix2.GetLength(1);

			if (colCount1 != rowCount2) DebugStuff.MyDebug.DoAssert(false);

			double[,] result = new double[rowCount1, colCount2];
			return result;
		}
		public static double[,] Power(double[,] input, int power)
		{
			var rowCount = input.GetLength(0);
			var colCount = input.GetLength(1);
			if (rowCount != colCount) DebugStuff.MyDebug.DoAssert(false);
			// A negative power is only reported through the debug assertion.
			if (power < 0) DebugStuff.MyDebug.DoAssert(false);
			// A power of 0 yields the identity matrix of the same size.
			if (power == 0) return CreateIdentityMatrix(rowCount);

			// Starting from a copy means power 1 returns a distinct array. Power 3 runs two
			// multiplications: first A·A, then (A·A)·A.
			double[,] result = MatrixFunctions.CreateCopy(input);
			for (int i = 1; i < power; i++)
			{
				result = MatrixFunctions.Multiply(result, input);
			}

			return result;
		}

	}
}
