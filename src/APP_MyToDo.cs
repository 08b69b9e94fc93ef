using DebugStuff;
using static FenvaTra.MyForms;
using TMA_Cloud;


namespace FenvaTra
{
    public static partial class APP
    {






        //######################################################################################

    }
}
