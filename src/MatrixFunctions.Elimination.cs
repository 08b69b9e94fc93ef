/*
 * Performs Gaussian elimination. Eliminate works on a copy and walks the unknown columns left to
 * right. For each column it takes the first nonzero entry at or below the current pivot row,
 * scales that row to a leading 1, swaps it up, and clears the column below it, and also above it
 * in reduced form. The result records the matrix, its dimensions, the augmented block and the
 * pivot count as rank. For reduced form with augmented columns, FindSolution then reads off
 * variable values. The remaining helpers slice rows or columns, split matrices into vectors, and
 * convert to and from comma-separated text.
 */
using System;
using System.Globalization;
using System.Linq;

namespace FenvaTra
{
	internal static partial class MatrixFunctions
	{
		/// <summary>
		/// Computes the reduced form for the matrix, as specified.
		/// </summary>
		/// <param name="input"></param>
		/// <param name="form"></param>
		/// <returns></returns>
		public static double[,] Reduce(double[,] input, MatrixReductionForm form)
		{
			return Eliminate(input, form).FullMatrix;
		}

		/// <summary>
		/// Reads a solution only when there is exactly one augmented column. Otherwise soln stays
		/// null, the state stays None, and Rank is set to the number of unknown columns, replacing
		/// the pivot count from Eliminate.
		/// </summary>
		private static MatrixEliminationResult FindSolution(MatrixEliminationResult result)
		{
			double?[] soln = null;
			MatrixSolutionState state = MatrixSolutionState.None;

			if (result.AugmentedColumnCount == 1)
			{
				// More unknowns than rows guarantees free variables, so Infinite is set before any
				// column is inspected.
				if (result.UnknownsCount > result.TotalRowCount)
					state = MatrixSolutionState.Infinite;
				else state = MatrixSolutionState.Unique;

				soln = new double?[result.UnknownsCount];
				int r = 0;
				for (int c = 0; c < result.UnknownsCount; c++)
				{
					// r is the row where the next pivot is expected. For reduced rows [1 0 | 2]
					// and [0 1 | 3], column 0 finds 1 at row 0 and column 1 finds 1 at row 1, so
					// soln = {2, 3} and r ends at 2. A column without a pivot leaves soln[c] null.
					double val = r < result.TotalRowCount ? result.FullMatrix[r, c] : 0;
					double ans = r < result.TotalRowCount ? result.FullMatrix[r, result.TotalColumnCount - 1] : 0;

					// This is an exact comparison with 1, and it depends on ReduceRow having
					// scaled each pivot row to a leading 1.
					if (val == 1)
					{
						soln[c] = ans;
						r++;
					}
					else if (state == MatrixSolutionState.Unique)
					{
						// A missing pivot leaves a free variable.
						state = MatrixSolutionState.Infinite;
					}
				}

				// Rows past the last pivot have all-zero unknowns; a nonzero right-hand side there
				// means the system has no solution.
				for (; r < result.TotalRowCount; r++)
				{
					if (result.FullMatrix[r, result.TotalColumnCount - 1] != 0) state = MatrixSolutionState.None;
				}
			}

			if (soln != null)
			{
				// Rank counts the unknowns that received a value, which is the number of pivots
				// found by the walk.
				result.Rank = soln.Where(s => s.HasValue).Count();
			}
			else
			{
				result.Rank = result.TotalColumnCount - result.AugmentedColumnCount;
			}

			result.Solution = soln;
			result.SolutionState = state;

			return result;
		}

		public static int GetRank(double[,] input, int augmentedCols = 0)
		{
			var matrix = Eliminate(input, MatrixReductionForm.RowEchelonForm, augmentedCols);
			return matrix.Rank;
		}

		public static MatrixEliminationResult Eliminate(double[,] input, MatrixReductionForm form, int augmentedCols = 0)
		{
			int rowCount = input.GetLength(0);
			int colCount = input.GetLength(1);

			// At least one column must remain an unknown after the augmented columns are set
			// aside.
			if (augmentedCols >= colCount) DebugStuff.MyDebug.DoAssert(false);

			MatrixEliminationResult result = new MatrixEliminationResult();
			// Elimination mutates this copy, so the caller's array is left unchanged.
			double[,] matrix = CreateCopy(input);
			int pivotRow = 0;

			for (int pivotCol = 0; pivotCol < colCount - augmentedCols; pivotCol++)
			{
				int? pivot = FindPivot(matrix, pivotRow, pivotCol, rowCount);
				if (pivot != null)
				{
					// The row is scaled at its found position before the swap, so the row that
					// arrives at pivotRow already has a leading 1.
					ReduceRow(matrix, pivot.Value, pivotCol, colCount);
					SwitchRows(matrix, pivot.Value, pivotRow, colCount);
					// pivot now names the row's new position, and pivotRow advances so that later
					// columns search only the rows below.
					pivot = pivotRow;
					pivotRow++;

					if (form == MatrixReductionForm.ReducedRowEchelonForm)
					{
						// Reduced form also clears the rows above, which leaves the pivot as the
						// only nonzero entry in its column.
						for (int row = 0; row < pivot; row++)
						{
							EliminateRow(matrix, row, pivot.Value, pivotCol, colCount);
						}
					}

					// The loop starts at the pivot row itself, and EliminateRow skips that row.
					for (int row = pivot.Value; row < rowCount; row++)
					{
						EliminateRow(matrix, row, pivot.Value, pivotCol, colCount);
					}
				}
			}

			result.FullMatrix = matrix;
			result.UnknownsCount = colCount - augmentedCols;
			result.TotalRowCount = rowCount;
			result.TotalColumnCount = colCount;
			result.AugmentedColumnCount = augmentedCols;
			// The augmented block is columns UnknownsCount through colCount - 1; for Invert this
			// block is the right-hand half.
			result.AugmentedColumns = ExtractColumns(matrix, result.UnknownsCount, colCount - 1);
			// Rank is the number of pivots found across the unknown columns.
			result.Rank = pivotRow;

			if (augmentedCols > 0 && form == MatrixReductionForm.ReducedRowEchelonForm)
			{
				result = FindSolution(result);
			}

			return result;
		}

		private static int? FindPivot(double[,] input, int startRow, int col, int rowCount)
		{
			for (int row = startRow; row < rowCount; row++)
			{
				// Any nonzero value qualifies, using an exact test with no tolerance.
				if (input[row, col] != 0) return row;
			}

			return null;
		}

		private static void SwitchRows(double[,] input, int row1, int row2, int colCount)
		{
			if (row1 == row2) return; // avoids setting each element of the rows to the old element, when the rows are equal

			for (int col = 0; col < colCount; col++)
			{
				double content = input[row1, col];
				input[row1, col] = input[row2, col];
				input[row2, col] = content;
			}
		}

		private static void ReduceRow(double[,] input, int row, int col, int colCount)
		{
			// Scaling begins at the pivot column because entries to its left in rows at or below
			// pivotRow were already cleared by earlier pivots.
			double coEfficient = 1 / input[row, col];
			if (coEfficient == 1) return;

			for (; col < colCount; col++)
			{
				input[row, col] *= coEfficient;
			}
		}

		private static void EliminateRow(double[,] input, int row, int pivotRow, int pivotCol, int colCount)
		{
			if (pivotRow == row) return;
			if (input[row, pivotCol] == 0) return;

			// The pivot row has a leading 1, so subtracting it times this coefficient zeroes the
			// pivot column. For example, row [3, 5] against pivot [1, 2] becomes [0, -1].
			double coEfficient = input[row, pivotCol];
			for (int col = pivotCol; col < colCount; col++)
			{
				input[row, col] -= input[pivotRow, col] * coEfficient;
			}
		}


		public static double[,] ExtractColumns(double[,] input, int startCol, int endCol)
		{
			// The range is inclusive, so columns 2 to 4 become {2, 3, 4}.
			return ExtractColumns(input, Enumerable.Range(startCol, endCol - startCol + 1).ToArray());
		}

		public static double[,] ExtractColumns(double[,] input, int[] cols)
		{
			// Duplicates are dropped, and the output follows the input's column order rather than
			// the order in cols.
			cols = cols.Distinct().ToArray();

			int totalRow = input.GetLength(0);
			int totalCol = input.GetLength(1);

			double[,] result = new double[totalRow, cols.Length];

			for (int row = 0; row < totalRow; row++)
			{
				int j = 0;
				for (int col = 0; col < totalCol; col++)
				{
					if (cols.Contains(col))
					{
						result[row, j] = input[row, col];
						j++;
					}
				}
			}

			return result;
		}

		public static double[,] ExtractRows(double[,] input, int startRow, int endRow)
		{
			int totalCol = input.GetLength(1);

			// endRow is inclusive, so the result has endRow - startRow + 1 rows.
			double[,] result = new double[endRow - startRow + 1, totalCol];

			for (int col = 0; col < totalCol; col++)
			{
				int i = startRow;
				int j = 0;
				while (i <= endRow)
				{
					result[j, col] = input[i, col];

					i++;
					j++;
				}
			}

			return result;
		}

		public static double[,] ExtractRows(double[,] input, int[] rows)
		{
			// Duplicates are dropped, and the output keeps the input's row order.
			rows = rows.Distinct().ToArray();

			int totalRow = input.GetLength(0);
			int totalCol = input.GetLength(1);

			double[,] result = new double[rows.Length, totalCol];

			for (int col = 0; col < totalCol; col++)
			{
				int i = 0;
				for (int row = 0; row < totalRow; row++)
				{
					if (rows.Contains(row))
					{
						result[i, col] = input[row, col];
						i++;
					}
				}
			}

			return result;
		}

		public static double[][] GetColumnVectors(double[,] input)
		{
			int maxRows = input.GetLength(0);
			int maxCols = input.GetLength(1);

			double[][] result = new double[maxCols][];
			for (int col = 0; col < maxCols; col++)
			{
				result[col] = new double[maxRows];
				for (int row = 0; row < maxRows; row++)
				{
					result[col][row] = input[row, col];
				}
			}

			return result;
		}

		public static double[][] GetRowVectors(double[,] input)
		{
			int maxRows = input.GetLength(0);
			int maxCols = input.GetLength(1);

			double[][] result = new double[maxRows][];
			for (int row = 0; row < maxRows; row++)
			{
				result[row] = new double[maxCols];
				for (int col = 0; col < maxCols; col++)
				{
					result[row][col] = input[row, col];
				}
			}

			return result;
		}

		/// <summary>
		/// Parses a matrix from the given string.
		/// It's important that each element is comma seperated, and each row is separated by a new line.
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		internal static double[,] FromString(string str)
		{
			// Rows split on Environment.NewLine, and the column count is taken from the first row.
			string[] rows = str.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
			double[,] result = new double[rows.Length, rows[0].Split(new char[] { ',' }).Count()];

			for (int row = 0; row < rows.Length; row++)
			{
				string[] cols = rows[row].Split(new char[] { ',' });

				for (int col = 0; col < cols.Length; col++)
				{
					string content = cols[col].Trim();

					// Double.Parse uses the invariant culture; an empty cell or a row longer than
					// the first throws.
					result[row, col] = Double.Parse(content, CultureInfo.InvariantCulture);
				}
			}

			return result;
		}

		/// <summary>
		/// Returns this matrix in its string representation.
		/// Each element is comma seperated.
		/// Each row is separated by a new line.
		/// </summary>
		/// <param name="matrix"></param>
		/// <returns></returns>
		internal static string ToString(double[,] matrix, int augmentedCols = 0)
		{
			string str = string.Empty;
			int rowCount = matrix.GetLength(0);
			int colCount = matrix.GetLength(1);
			// aug marks where the augmented block begins. With 4 columns and 1 augmented, " | "
			// follows index 2, giving "1, 2, 3 | 4".
			int aug = matrix.GetLength(1) - augmentedCols;

			for (int row = 0; row < rowCount; row++)
			{
				for (int col = 0; col < colCount; col++)
				{
					str += matrix[row, col].ToString(CultureInfo.InvariantCulture);
					if (col == aug - 1) str += " | ";
					else str += ", ";
				}

				// This strips the separator appended after the last element of the row.
				str = str.TrimEnd(new[] { ',', ' ', '|' });
				if (row + 1 != rowCount) str += Environment.NewLine;
			}

			return str;
		}
	}
}
