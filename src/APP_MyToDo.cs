using DebugStuff;
using MyForms;
using TMA_Cloud;
using Math_objects.Matrices;


namespace FenvaTra
{
    public static partial class APP
    {






        //######################################################################################

    }
}
