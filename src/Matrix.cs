[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("CalriZa.Tests")]    // MatrixFunctions is internal

namespace FenvaTra
{
    /// <summary>
    /// The numbers of a table, rows by columns (MyTable.myCoreMatrix).
    /// </summary>
    public partial class Matrix
    {
        public double[,] InnerMatrix;

        public Matrix(int rows, int cols)
        {
            InnerMatrix = new double[rows, cols];
        }
    }

    /// <summary>
    /// What MatrixFunctions.Eliminate hands back: the reduced matrix, its sizes and, for a system
    /// with one augmented column in reduced form, the solution found.
    /// </summary>
    public partial class MatrixEliminationResult
    {
        public double[,] FullMatrix;
        public int UnknownsCount;
        public int TotalRowCount;
        public int TotalColumnCount;
        public int AugmentedColumnCount;
        public int Rank;
        /// <summary> the augmented columns of FullMatrix, after the reduction </summary>
        public double[,] AugmentedColumns;
        /// <summary> one entry per unknown; null where the unknown got no pivot </summary>
        public double?[] Solution;
        public MatrixSolutionState SolutionState;
    }
}
