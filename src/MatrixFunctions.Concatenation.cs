/*
 * Builds new matrices by dropping listed rows or columns, or by joining two matrices side by side
 * or one above the other. Each method allocates a fresh result and copies elements across, so the
 * inputs are left untouched. Removal sizes the result from the distinct indices and keeps the
 * surviving rows or columns in their original order.
 */
using System;
using System.Linq;

namespace FenvaTra
{
	internal static partial class MatrixFunctions
	{
		/// <summary>
		/// Removes the specified columns and returns a new matrix with the columns remaining.
		/// </summary>
		/// <param name="input"></param>
		/// <param name="colsToRemove"></param>
		/// <returns></returns>
		public static double[,] RemoveColumns(double[,] input, int[] colsToRemove)
		{
			int rowCount = input.GetLength(0);
			int colCount = input.GetLength(1);
			// Duplicate indices count once, so removing {1, 1} from a 4-column matrix leaves 3
			// columns.
			int finalColCount = colCount - colsToRemove.Distinct().Count();

			if (finalColCount <= 0)  DebugStuff.MyDebug.DoAssert(false);

			double[,] result = new double[rowCount, finalColCount];

			for (int i = 0; i < rowCount; i++)
			{
				// ci is the next free result column and advances only for kept columns, which
				// packs the survivors to the left.
				int ci = 0;
				for (int j = 0; j < colCount; j++)
				{
					if (!colsToRemove.Contains(j))
					{
						result[i, ci] = input[i, j];
						ci++;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Removes the specified rows and returns a new matrix with the rows remaining.
		/// </summary>
		/// <param name="input"></param>
		/// <param name="rowsToRemove"></param>
		/// <returns></returns>
		public static double[,] RemoveRows(double[,] input, params int[] rowsToRemove)
		{
			int rowCount = input.GetLength(0);
			int colCount = input.GetLength(1);
			// Because the parameter is params, callers can write RemoveRows(m, 0, 2). Duplicates
			// count once here too.
			int finalRowCount = rowCount - rowsToRemove.Distinct().Count();

			if (finalRowCount <= 0)  DebugStuff.MyDebug.DoAssert(false);

			double[,] result = new double[finalRowCount, colCount];

			for (int j = 0; j < colCount; j++)
			{
				int ri = 0;
				for (int i = 0; i < rowCount; i++)
				{
					if (!rowsToRemove.Contains(i))
					{
						result[ri, j] = input[i, j];
						ri++;
					}
				}
			}

			return result;
		}

		public static double[,] ConcatHorizontally(double[,] matrix1, double[,] matrix2)
		{
			int rowCount = matrix1.GetLength(0);
			if (rowCount != matrix2.GetLength(0)) DebugStuff.MyDebug.DoAssert(false);

			int colCount1 = matrix1.GetLength(1);
			int colCount2 = matrix2.GetLength(1);

			double[,] result = new double[rowCount, colCount1 + colCount2];
			for (int i = 0; i < rowCount; i++)
			{
				for (int j = 0; j < colCount1 + colCount2; j++)
				{
					if (j < colCount1)
					{
						result[i, j] = matrix1[i, j];
					}
					else
					{
						// Columns past colCount1 shift back by colCount1 to index matrix2; with 2
						// columns in matrix1, result column 3 reads matrix2 column 1.
						result[i, j] = matrix2[i, j - colCount1];
					}
				}
			}

			return result;
		}

		public static double[,] ConcatVertically(double[,] matrix1, double[,] matrix2)
		{
			int colCount = matrix1.GetLength(1);
			if (colCount != matrix2.GetLength(1)) DebugStuff.MyDebug.DoAssert(false);

			int rowCount1 = matrix1.GetLength(0);
			int rowCount2 = matrix2.GetLength(0);

			double[,] result = new double[rowCount1 + rowCount2, colCount];
			for (int j = 0; j < colCount; j++)
			{
				for (int i = 0; i < rowCount1 + rowCount2; i++)
				{
					if (i < rowCount1)
					{
						result[i, j] = matrix1[i, j];
					}
					else
					{
						// Rows past rowCount1 shift back by rowCount1 to index matrix2, stacking
						// it directly under matrix1.
						result[i, j] = matrix2[i - rowCount1, j];
					}
				}
			}

			return result;
		}
	}
}
