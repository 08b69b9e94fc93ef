/*
 * Opens a link given as a string, logging the click first. On Windows, Mac and Linux it hands the
 * link to Process.Start. The iOS branch and any other platform do nothing.
 */
using System;
using System.Security.Cryptography;
using System.Diagnostics;
using TMA_Cloud;
using static FenvaTra.MyForms;
using DebugStuff;

using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MathNet.Numerics.LinearAlgebra;
using static FenvaTra.APP;

using Global = DebugStuff.Global;



namespace FenvaTra
{
    public static partial class APP
    {

        //######################################################################################

        public static async void GoToWebLink(string indent, string link)
        {
            try
            {
                MyDebug.DPrint(Global.sprintf("{0} clicked", indent));

                if (isWin || isMAC || isLnx)
                {
                    Process.Start(link);
                }
                else if (isIOS)
                {
                }

            }
            catch (Exception e)
            {
                // Any failure from Process.Start is dumped here and not rethrown.
                e.DumpException();
            }
        }
    }
}
