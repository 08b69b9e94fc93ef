namespace FenvaTra
{
    public partial class MySection : MyStack
    {
    }
}
