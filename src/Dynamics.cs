namespace FenvaTra
{
    public static partial class Dynamics
    {
    }
}
