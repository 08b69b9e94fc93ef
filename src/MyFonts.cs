namespace FenvaTra
{
    public partial class MyFonts
    {
    }
}
