/*
 * Decides invertibility from a nonzero determinant. Inversion joins the matrix with an identity of
 * the same size, reduces the result to reduced row echelon form, and returns the right-hand half.
 */
namespace FenvaTra
{
	internal static partial class MatrixFunctions
	{
		public static bool IsInvertible(double[,] input)
		{
			int rowCount = input.GetLength(0);
			int colCount = input.GetLength(1);
			if (rowCount != colCount) return false;

			// The determinant is compared with exactly zero, with no tolerance.
			return Determinant(input) != 0;
		}


		/// <summary>
		/// Inverts a matrix by using the reduced row echelon form.
		/// </summary>
		/// <param name="matrix"></param>
		/// <returns></returns>
		public static double[,] Invert(double[,] matrix)
		{
			int rowCount = matrix.GetLength(0);
			int colCount = matrix.GetLength(1);
			if (rowCount != colCount) DebugStuff.MyDebug.DoAssert(false);

			double[,] withIdentity = MatrixFunctions.ConcatHorizontally(matrix, CreateIdentityMatrix(rowCount));
			MatrixEliminationResult result = Eliminate(withIdentity, MatrixReductionForm.ReducedRowEchelonForm, rowCount);

			// Fewer pivots than columns means the matrix is singular, so null is returned.
			if (result.Rank != colCount) return null;
			return result.AugmentedColumns;
		}
	}
}
