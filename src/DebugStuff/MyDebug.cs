namespace DebugStuff
{
    public static partial class MyDebug
    {
    }
}
