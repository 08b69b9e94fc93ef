/*
 * Element-wise addition and subtraction of same-shaped matrices share one routine. It adds
 * matrix2, scaled by +1 or -1, to matrix1 and writes into a newly allocated array, so neither
 * input is changed.
 */
namespace FenvaTra
{
    internal static partial class MatrixFunctions
    {
		/// <summary>
		/// Adds the two matrices.
		/// </summary>
		/// <param name="matrix1"></param>
		/// <param name="matrix2"></param>
		/// <returns>
		/// </returns>
		public static double[,] Add(double[,] matrix1, double[,] matrix2)
        {
            return InternalAdd(matrix1, matrix2, 1);
        }
        public static double[,] Subtract(double[,] matrix1, double[,] matrix2)
        {
            // Subtraction reuses the addition loop with coefficient -1, so [5, 3] minus [2, 1]
            // gives 5 + (-1)(2) = 3 and 3 + (-1)(1) = 2.
            return InternalAdd(matrix1, matrix2, -1);
        }
        private static double[,] InternalAdd(double[,] matrix1, double[,] matrix2, double coeffecient)
        {
			var rowCount = matrix1.GetLength(0);
			var colCount = matrix1.GetLength(1);
            // A shape mismatch is only reported through the debug assertion, and the loops below
            // index both inputs by matrix1's row and column counts.
            if ((rowCount != matrix2.GetLength(0)) || (colCount != matrix2.GetLength(1)))  DebugStuff.MyDebug.DoAssert(false);

            double[,] result = new double[matrix1.GetLength(0), matrix2.GetLength(1)];
            // loop through the rows
            for (int i = 0; i < rowCount; i++)
			{
                // loop through the columns
                for (int x = 0; x < colCount; x++)
                    result[i, x] = matrix1[i, x] + coeffecient * matrix2[i, x];
            }

            return result;
        }
    }
}
