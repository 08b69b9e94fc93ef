/*
 * Static helpers that treat double arrays as vectors for arithmetic, products, magnitudes, angles,
 * projections and conversions to and from one-row or one-column matrices. Each array or matrix
 * returned is newly allocated, and no input array is written. Length mismatches are reported
 * through MyDebug.DoAssert. The cross product is built as a 3x3 matrix and handed to
 * MatrixFunctions.CrossProduct.
 */
#region Header

using System;

#endregion // Header

namespace FenvaTra
{
  // A bunch of functions that take in and return a vector.
  internal static class VectorFunctions
  {
    public static double[] Add ( double[] vector1, double[] vector2 )
    {
      // Uses a coefficient of 1, so each result element is the sum of the matching elements.
      return InternalAdd ( vector1, vector2, 1 );
    }

    public static double[] Subtract ( double[] vector1, double[] vector2 )
    {
      // Uses a coefficient of -1; for example, {3,4} minus {1,1} gives {2,3}.
      return InternalAdd ( vector1, vector2, -1 );
    }

    private static double[] InternalAdd (
        double[] vector1, double[] vector2, double coeffecient )
    {
      // The result length is taken from vector1.
      int dimension = vector1.GetLength ( 0 );
      if ( dimension != vector2.Length )
        DebugStuff.MyDebug.DoAssert ( false,
            "You cannot add vectors of different sizes" );

      double[] results = new double[dimension];
      for ( int index = 0; index < dimension; index++ )
      {
        results[index] = vector1[index] + coeffecient * vector2[index];
      }

      return results;
    }

    public static double AngleBetween (
        double[] vector1, double[] vector2, AngleUnit unit )
    {
      if ( vector1.Length != vector2.Length )
        DebugStuff.MyDebug.DoAssert ( false,
            "This angle cannot be calculated." );

      double dotProduct = DotProduct ( vector1, vector2 );
      double magnitudeProduct = GetMagnitude ( vector1 ) * GetMagnitude ( vector2 );

      // A zero-length input makes the magnitude product zero and the result NaN, and the ratio is
      // clamped to [-1, 1] so rounding cannot push it out of range. Example: {1,0} and {0,1} give
      // acos(0) = pi/2.
      double ratio = Math.Max ( -1.0, Math.Min ( 1.0, dotProduct / magnitudeProduct ) );
      double output = Math.Acos ( ratio );

      // Only Degrees converts the result; any other unit leaves radians, so pi/2 becomes 90 only
      // when Degrees is asked for.
      if ( unit == AngleUnit.Degrees )
        output = MathNet.Numerics.Trig.RadianToDegree ( output );

      return output;
    }

    /// <summary>
    /// Copying doubles copies the values themselves, so later changes to either array do not affect
    /// the other.
    /// </summary>
    public static double[] Clone ( double[] input )
    {
      int numElements = input.Length;
      double[] output = new double[numElements];

      Array.Copy ( input, output, numElements );

      return output;
    }

    public static bool Equals ( double[] input1, double[] input2 )
    {
      int numElements = input1.Length;

      if ( numElements != input2.Length )
      {
        return false;
      }

      for ( int index = 0; index < numElements; index++ )
      {
        // Comparison is exact. For example, 0.1 + 0.2 does not equal 0.3 here, and a NaN element
        // makes the vectors unequal even to themselves.
        if ( input1[index] != input2[index] )
          return false;
      }

      return true;
    }

    public static double[] GenerateRandomVector ( int dimension, double maxValue = 1 )
    {
      Random rand = new Random ();
      double[] output = new double[dimension];

      // NextDouble returns values in [0, 1), so each element lies in [0, maxValue) for a positive
      // maxValue.
      for ( int index = 0; index < dimension; index++ )
        output[index] = rand.NextDouble () * maxValue;
      
      return output;
    }

    public static string ToString ( double[] input )
    {
      string output = string.Empty;

      for ( int index = 0; index < input.GetLength ( 0 ); index++ )
      {
        output += input[index].ToString () + ", ";
      }
      // Strips the trailing ", " left by the loop; for example, {1, 2.5} gives "1, 2.5", and an
      // empty array gives an empty string.
      output = output.TrimEnd ( new char[] { ',', ' ' } );

      return output;
    }

    public static double[] ToUnitVector ( double[] input )
    {
      int numElements = input.Length;
      double[] output = new double[numElements];

      // For {3,4} the magnitude is 5 and the result is {0.6, 0.8}. A zero vector makes the factor
      // infinite and every element NaN.
      double factor = 1 / GetMagnitude ( input );
      for ( int index = 0; index < numElements; index++ )
        output[index] = factor * input[index];

      return output;
    }

    public static double GetMagnitude ( double[] input )
    {
      double result = 0;

      // Euclidean length: the square root of the sum of squares, which is 0 for an empty array.
      for ( int index = 0; index < input.Length; index++ )
        result += input[index] * input[index];

      result = Math.Sqrt ( result );

      return result;
    }

    public static double[,] ToMatrix ( double[] input )
    {
      // Produces a column matrix with one row per element.
      double[,] theMatrix = new double[input.Length, 1];

      for ( int ii = 0; ii < input.Length; ii++ )
        theMatrix[ii, 0] = input[ii];

      return theMatrix;
    }

    internal static double[] Round ( double[] input, int decimals )
    {
      int dimension = input.Length;
      double[] result = new double[dimension];

      // Math.Round with a decimal count rounds midpoints to the even digit, so 2.5 with 0 decimals
      // gives 2.
      for ( int ii = 0; ii < dimension; ii++ )
        result[ii] = Math.Round ( input[ii], decimals );

      return result;
    }

    public static double[] ToVector ( double[,] matrix )
    {
      int numRows = matrix.GetLength ( 0 );
      int numCols = matrix.GetLength ( 1 );

      if ( numRows != 1 && numCols != 1 )
      {
        DebugStuff.MyDebug.DoAssert ( false,
            "You can only convert a single dimensional matrix into a vector." );
      }

      // A 1xN matrix is read along its row and an Nx1 matrix down its column; a 1x1 matrix gives a
      // one-element vector.
      int dimension = numRows == 1 ? numCols : numRows;
      double[] output = new double[dimension];
      for ( int index = 0; index < dimension; index++ )
        output[index] = numRows == 1 ? matrix[0, index] : matrix[index, 0];

      return output;
    }

    public static double DotProduct ( double[] vector1, double[] vector2 )
    {
      if ( vector1.Length != vector2.Length )
      {
        // This is a real world use of assert.
        DebugStuff.MyDebug.DoAssert ( false,
           "You cannot take the Dot Product of 2 vectors with different magnitudes." );

      }

      double result = 0;
      // Example: {1,2,3} and {4,5,6} give 4 + 10 + 18 = 32.
      for ( int i = 0; i < vector1.Length; i++ )
        result += vector1[i] * vector2[i];

      return result;
    }

    public static double[] Scale ( double scalar, double[] vector )
    {
      double[] result = new double[vector.Length];

      for ( int i = 0; i < vector.Length; i++ )
        result[i] = scalar * vector[i];

      return result;
    }

    public static double[] CrossProduct ( double[] vector1, double[] vector2 )
    {
      int dimension = 3;
      if ( dimension != vector1.Length ||
          dimension != vector2.Length )
      {
        DebugStuff.MyDebug.DoAssert ( false,
          "Can only calculate cross product for 3 dimensional vectors." );
      }

      // Row 0 is all ones and rows 1 and 2 hold the two vectors, so MatrixFunctions.CrossProduct
      // receives the determinant layout whose first-row cofactors are the cross product.
      double[,] values = new double[dimension, dimension];
      for ( int row = 0; row < dimension; row++ )
      {
        for ( int col = 0; col < dimension; col++ )
        {
          if ( row == 0 )
            values[row, col] = 1;
          else if ( row == 1 )
            values[row, col] = vector1[col];
          else if ( row == 2 )
            values[row, col] = vector2[col];
        }
      }

      return MatrixFunctions.CrossProduct ( values );
    }

    public static double ProjectionFactor ( double[] vector1, double[] vector2 )
    {
      // Divides v1·v2 by v2·v2. For {2,3} onto {1,0} the factor is 2/1 = 2, and a zero vector2
      // gives 0/0, which is NaN.
      return ( DotProduct ( vector1, vector2 ) / DotProduct ( vector2, vector2 ) );
    }

    public static double[] Projection ( double[] vector1, double[] vector2 )
    {
      double factor = ProjectionFactor ( vector1, vector2 );
      // Scales vector2 by the factor, so the example above yields {2,0}.
      return Scale ( factor, vector2 );
    }
  }
}
