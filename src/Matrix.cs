namespace FenvaTra
{
    public partial class Matrix
    {
    }

    public partial class MatrixEliminationResult
    {
    }
}
