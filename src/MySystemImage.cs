namespace FenvaTra
{
    public partial class MySystemImage : MyStack
    {
    }
}
