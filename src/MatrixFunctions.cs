using FenvaTra;
using System;
using System.Linq;

namespace FenvaTra
{
    internal static partial class MatrixFunctions
    {
		/// <summary>
		/// Checks for equality between two matrices.
		/// </summary>
		/// <param name="matrix1"></param>
		/// <param name="matrix2"></param>
		/// <returns></returns>
		public static bool Equals(double[,] matrix1, double[,] matrix2)
        {
            int rowCount = matrix1.GetLength(0);
            int colCount = matrix1.GetLength(1);
            // Shape mismatch is unequal; elements are then compared exactly, with no tolerance.
            if (rowCount != matrix2.GetLength(0) || colCount != matrix2.GetLength(1)) return false;

            for (int i = 0; i < rowCount; i++)
                for (int x = 0; x < colCount; x++)
                    if (matrix1[i, x] != matrix2[i, x]) return false;

            return true;
        }


		public static double[,] CreateCopy(double[,] input)
		{
			int rowCount = input.GetLength(0);
			int colCount = input.GetLength(1);

			double[,] copy = new double[rowCount, colCount];
			for (int row = 0; row < rowCount; row++)
			{
				for (int col = 0; col < colCount; col++)
				{
					copy[row, col] = input[row, col];
				}
			}

			return copy;
		}

		public static double[,] CreateCopyUnsafe(double[,] input)
		{
			int rowCount = input.GetLength(0);
			int colCount = input.GetLength(1);
			// len is computed but not read.
			int len = rowCount * colCount;

			double[,] copy = new double[rowCount, colCount];

			for (int row = 0; row < rowCount; row++)
			{
				int col = 0;
				while (col < colCount)
				{
					copy[row, col] = input[row, col];
					col++;
				}

			}

			return copy;
		}

		/// <summary>
		/// Adds all the elements in the row and returns it.
		/// </summary>
		/// <param name="input"></param>
		/// <param name="row"></param>
		/// <returns></returns>
		public static double RowSum(double[,] input, int row)
		{
			return RowSum(input, row, 0, input.GetLength(1) - 1);
		}

		public static double RowSum(double[,] input, int row, int startCol, int endCol)
		{
			double sum = 0;

			// Inclusive endCol, e.g. columns 0 to 2 add three elements.
			for (int i = startCol; i <= endCol; i++)
			{
				sum += input[row, i];
			}

			return sum;
		}


		/// <summary>
		/// Creates a matrix of the given size, filled with random values.
		/// </summary>
		/// <param name="numRows"></param>
		/// <param name="numCols"></param>
		/// <param name="maxValue">The maximum value for each number in the matrix.</param>
		/// <returns></returns>
		public static double[,] GenerateRandomMatrix(int numRows, int numCols, double maxValue = 1)
		{
			// A new Random per call is time-seeded, so calls close together can produce identical
			// matrices.
			Random rnd = new Random();
			double[,] res = new double[numRows, numCols];

			for (int i = 0; i < numRows; i++)
				for (int j = 0; j < numCols; j++)
					res[i, j] = rnd.NextDouble() * maxValue;

			return res;
		}


        public static double[,] Transpose(double[,] input)
        {
            double[,] transposed = new double[input.GetLength(1), input.GetLength(0)];

            for (int i = 0; i < input.GetLength(0); i++)
                for (int j = 0; j < input.GetLength(1); j++)
                    transposed[j, i] = input[i, j];

            return transposed;
        }


        public static double[,] Round(double[,] input, int decimals)
        {
            int rowCount = input.GetLength(0);
            int colCount = input.GetLength(1);

            double[,] result = new double[rowCount, colCount];

            for (int i = 0; i < rowCount; i++)
                for (int x = 0; x < colCount; x++)
                    result[i, x] = (decimals >= 0 && decimals <= 15) ? Math.Round(input[i, x], decimals) : Math.Round(input[i, x]);

            return result;
        }


        /// <summary>
        /// Creates an identity matrix with the specified height and length.
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>
        public static double[,] CreateIdentityMatrix(int length)
        {
            double[,] result = new double[length, length];

            for (int i = 0, x = 0; i < length; i++, x++)
            {
                result[i, x] = 1;
            }

            return result;
        }

		/// <summary>
		/// Creates the projection matrix from the given subspace. The subspace should contain all the basis vectors for the span.
		/// </summary>
		/// <param name="subspace"></param>
		/// <returns></returns>
		public static double[,] CreateProjectionMatrix(double[,] subspace)
		{
			// subspace (A)
			// projection of vector onto subspace (x^) is A(A^2)^(-1)A^Tx
			// (proj.matrix) |x^> = (A(A^2)^(-1)A^T) |x>
			double[,] A_transpose = Transpose(subspace);
			// A^T A, the Gram matrix, despite the name A2 and the A^2 in the comment above.
			double[,] A2 = Multiply(A_transpose, subspace);
			// Invert returns null for a singular Gram matrix, i.e. linearly dependent columns, and
			// the next multiply then fails.
			A2 = Invert(A2);

			var X = Multiply(A2, A_transpose);
			// Final product is A (A^T A)^-1 A^T, an n x n matrix for n-row vectors.
			var projMatrix = Multiply(subspace, X);

			return projMatrix;
		}

		/// <summary>
		/// The matrix to reflect the vertex along the given axis.
		/// </summary>
		/// <param name="axis"></param>
		/// <returns></returns>
		public static double[,] Create2DReflectionMatrix(MatrixAxis axis)
		{
			// A 2D reflection has only X and Y axes.
			if (axis == MatrixAxis.Z) DebugStuff.MyDebug.DoAssert(false);
			double[,] result = CreateIdentityMatrix(2);

			// the matrix to reflect points along the y axis is
			// [ -1 0
			//    0 1 ]
			// similarly, for x
			// [ 1 0
			//   0 -1 ]
			// multiply by the coordinate vector to get the new vector, with reflected axis
			// [ 1, 0
			//   0, -1 ] [x, y ] = [1x, -y] (Matrix.ReflectionVertically)
			if (axis == MatrixAxis.X)
			{
				result[1, 1] *= -1; // this is MatrixDirection.Vertical, since we're using a row vector
			}
			else if (axis == MatrixAxis.Y)
			{
				result[0, 0] *= -1;
			}

			return result;
		}

		/// <summary>
		/// The matrix to reflect a 3D matrix in the specified plane. This must be 4 dimensional since 3d coordinates are stored in x,y,z,k.
		/// </summary>
		/// <param name="axis"></param>
		/// <returns></returns>
		public static double[,] Create3DReflectionMatrix(Matrix3DReflectionPlane axis)
		{
			double[,] result = CreateIdentityMatrix(4);

			if (axis == Matrix3DReflectionPlane.XY)
			{
				// Negating z reflects in the XY plane; the fourth coordinate is left at 1.
				result[2, 2] *= -1;
			}
			else if (axis == Matrix3DReflectionPlane.YZ)
			{
				result[0, 0] *= -1;
			}
			else if (axis == Matrix3DReflectionPlane.ZX)
			{
				result[1, 1] *= -1;
			}

			return result;
		}

		/// <summary>
		/// Determines the matrix to rotate a vertex by the given angle.
		/// </summary>
		/// <param name="angle"></param>
		/// <param name="unit">Whether the value is specified in degress or radians.</param>
		/// <param name="direction">Whether the angle should be clockwise or counter clockwise.</param>
		/// <returns></returns>
		public static double[,] Create2DRotationMatrix(double angle, AngleUnit unit, MatrixRotationDirection direction)
		{
			double finalAngle = angle;
			if (unit == AngleUnit.Degrees) finalAngle = MathNet.Numerics.Trig.DegreeToRadian(finalAngle);

			double[,] result = new double[2, 2]; // x, y
												 // [cos(theta), sin(theta)
												 //  sin(theta), cos(theta)]
												 // theta is the angle in radians
												 // this is counter clockwise rotation. To find the clockwise rotation, just multiply sin by -1
												 // https://onlinemschool.com/math/library/matrix/rotation/

			result[0, 0] = Math.Cos(finalAngle); // 1, 1 = (0 + 0) (rows x cols)
			// Sine starts positive in both off-diagonal slots; one is negated below to set the
			// direction.
			result[1, 0] = Math.Sin(finalAngle); // 2, 1 = (rows 2, col 1) = (row 1 in vector, col 1 in vector)

			result[0, 1] = Math.Sin(finalAngle); // 1, 2 = (rows 1, col 2)
			result[1, 1] = Math.Cos(finalAngle); // 2, 2 = (row 2 x col 2)

			if (direction == MatrixRotationDirection.Clockwise)
			{
				// Negating the lower-left sine gives [cos, sin; -sin, cos], clockwise for column
				// vectors.
				result[1, 0] *= -1; // 2, 1 = (rows 2, col 1) = (row 1 in vector, col 1 in vector)
			}
			else
			{
				// Negating the upper-right sine gives [cos, -sin; sin, cos], counter-clockwise for
				// column vectors.
				result[0, 1] *= -1; // 1, 2 = (rows 1, col 2)
			}

			return result;
		}

		/// <summary>
		/// Determines the rotational matrix for the given axis.
		/// </summary>
		/// <param name="angle"></param>
		/// <param name="unit"></param>
		/// <param name="axis"></param>
		/// <returns></returns>
		public static double[,] Create3DRotationMatrix(double angle, AngleUnit unit, MatrixAxis axis)
		{
			double finalAngle = angle;
			if (unit == AngleUnit.Degrees) finalAngle = MathNet.Numerics.Trig.DegreeToRadian(finalAngle);

			// https://onlinemschool.com/math/library/matrix/rotation/

			double[,] result = new double[3, 3]; // x, y, z

			if (axis == MatrixAxis.X)
			{
				result[0, 0] = 1;

				result[1, 1] = Math.Cos(finalAngle);
				result[2, 1] = Math.Sin(finalAngle);

				result[1, 2] = -1 * Math.Sin(finalAngle);
				result[2, 2] = Math.Cos(finalAngle);
			}
			else if (axis == MatrixAxis.Y)
			{
				result[1, 1] = 1;

				result[0, 0] = Math.Cos(finalAngle);
				// For Y the sign is on the lower-left sine, the reverse of the X and Z cases.
				result[2, 0] = -1 * Math.Sin(finalAngle);

				result[0, 2] = Math.Sin(finalAngle);
				result[2, 2] = Math.Cos(finalAngle);
			}
			else if (axis == MatrixAxis.Z)
			{
				result[2, 2] = 1;

				result[0, 0] = Math.Cos(finalAngle);
				result[1, 0] = Math.Sin(finalAngle);

				result[0, 1] = -1 * Math.Sin(finalAngle);
				result[1, 1] = Math.Cos(finalAngle);
			}

			return result;
		}

		/// <summary>
		/// Determines the matrix which will shear the vertex by the given factors.
		/// </summary>
		/// <param name="factor"></param>
		/// <param name="axis"></param>
		/// <returns></returns>
		public static double[,] Create2DShearingMatrix(double factor, MatrixAxis axis)
		{
			if (axis == MatrixAxis.Z) DebugStuff.MyDebug.DoAssert(false);
			double[,] result = CreateIdentityMatrix(2);

			if (axis == MatrixAxis.X)
			{
				// Shear along X: x' = x + factor*y for column vectors.
				result[0, 1] = factor;
			}
			else if (axis == MatrixAxis.Y)
			{
				result[1, 0] = factor;
			}

			return result;
		}

		public static double[,] Create3DShearingMatrix(double factor, MatrixAxis axis)
		{
			// A 4x4 matrix, to match the x,y,z,k coordinates used for 3D reflection.
			double[,] result = CreateIdentityMatrix(4);

			if (axis == MatrixAxis.X)
			{
				// Column 0 gives y and z a share of x: y += factor*x and z += factor*x for column
				// vectors.
				result[1, 0] = factor;
				result[2, 0] = factor;
			}
			else if (axis == MatrixAxis.Y)
			{
				result[0, 1] = factor;
				result[2, 1] = factor;
			}
			else if (axis == MatrixAxis.Z)
			{
				result[0, 2] = factor;
				result[1, 2] = factor;
			}

			return result;
		}
    }
}
