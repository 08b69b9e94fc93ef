/*
 * Holds an open project's list of page panels, asserted to contain fewer than two entries, and
 * resolves which panel is current through APP.CurrentPageIdx. BuildPhysPages attaches each panel
 * to the user-space view after a load, temporarily pointing the loading index at that panel and
 * restoring the user's index afterwards. ResizeSections moves every section back to the origin and
 * lets page layout recompute positions with painting disabled. The static helpers search
 * APP.OpenProject, not this instance, for the page that shows a given file name, and can close
 * that page.
 */
using DebugStuff;
using System;
using System.Linq;
using System.Windows.Forms.VisualStyles;

namespace FenvaTra
{
    public class MyProject : MyPage
    {
        public MyProject(string indent, string name)
            : base(indent, null)
        {
            // The counter is static and shared by all projects. The first project named "Main"
            // becomes "Main_0", and the next becomes "Main_1".
            NamedPtr = name + "_" + instanceCount.ToString();
            ++instanceCount;
        }
        public MyLinkedList<MyPageDiag> PanelList = new MyLinkedList<MyPageDiag>("PanelList");
        public static int page_num = 0;
        static int instanceCount = 0;
        public  string NamedPtr;
        public MyPageDiag getCurrentPagePanel()
        {       
            // Checks that the current index is in range. With one panel, index 0 returns that
            // panel and index 1 falls through to null.
            if(PanelList.Count >= APP.CurrentPageIdx + 1)
            {
                MyPageDiag pd = PanelList.AtIndex(APP.CurrentPageIdx);
                return pd;
            }
            MyDebug.DoAssert(PanelList.Count < 2, "should be able to replace this panel list with a single PageDiag");
            return null;
        }
        /// <summary>
        /// Returns the page inside the current panel, or null when no panel exists at the current
        /// index.
        /// </summary>
        public MyPage getCurrentPage()
        {
            MyPage ret = null;
            MyPageDiag mpd = getCurrentPagePanel();

            if (mpd != null)
            {
                return mpd.GetChild_myPage();
            }

            return ret;
        }
        // reset after a file load
        public void BuildPhysPages()
        {
            Boolean debug = false;
            string indent = MyDebug.GetIndent();
            if (debug) MyDebug.DPrint($"{indent}  =========== Build the Physical Page =============================================");

            // remember location of current page
            int saved_CurrentPageIdx = APP.CurrentPageIdx;
            
            try
            {
                MySize svPgSize = new MySize(MyMainWindow.MyWidth, MyMainWindow.MyHeight);
                
                MyDebug.DoAssert(PanelList.Count < 2, "should be able to replace this panel list with a single PageDiag");
                for (int i = 0; i < PanelList.Count; i++)
                {
                    MyPageDiag pd = PanelList.AtIndex(i);
                    // Points the current page index at panel i while it is attached, so code that
                    // reads the current page during loading sees this panel.
                    APP.Set_CurPageIdx_Loading(indent, i);
                    MySize sz = svPgSize;
                    MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(pd)}        svPgSize: {svPgSize.ToString()}");

                    // Only panels without a parent are added to the user space, aligned center and
                    // bottom. Panels that already have a parent are only logged, so running this
                    // again does not add them twice.
                    if (!pd.hasParent)
                    {
                        APP.UserSpace_VS.addLogicalDiag(indent, pd, null, eHorzAlign.Center, eVertAlign.Bottom, false);
                    }
                    else
                    {
                        MyDebug.DPrint($"{indent}{Dynamics.NamedPtr(pd)}        parent: {pd._myParent.ToString()}");
                    }
                }
            }
            catch (Exception e)
            {
                DebugStuff.Global.DumpException(e);
            }

            // return to user's prerefresh page location
            APP.Set_CurPageIdx_Loading(indent, saved_CurrentPageIdx);
            if (debug) MyDebug.DPrint($"{indent}done: ");
        }
        /// <summary>
        /// Returns the view stack of the last panel's page, or null when there are no panels.
        /// </summary>
        public MyView_Stk ResizeSections(eDebug debug_action)
        {
            MyView_Stk ret = null;
            var indent = MyDebug.GetIndent();
            bool debug = false;
            bool ood = DebugStuff.Global.Disable_OnPaint;
            try
            {
                if (debug) MyDebug.DPrint($"{indent}");
                // Painting is suppressed while sections are repositioned and the old flag is
                // restored afterwards, also when an exception is thrown.
                DebugStuff.Global.Disable_OnPaint = true;
                int W_Max = 0;
                
                MyDebug.DoAssert(PanelList.Count < 2, "should be able to replace this panel list with a single PageDiag");
                for (int i = 0; i < PanelList.Count; i++)
                {
                    MyPageDiag pd = PanelList.AtIndex(i);
                    // The page is taken as the first child of the panel's scrollable area.
                    var page = (MyPage)pd.getScrollablePage().ChildFirst();

                    ret = page?.Get_myView_Stk(false);

                    if (debug) MyDebug.DPrint($"{indent}PageNumber: {Dynamics.NamedPtr(page)}    ========================================================");

                    int max_y = APP.TopLeft_EditorWindow.Y;

                    for (int j = 0; j < page.Count; j++)
                    {
                        MySection sec = (MySection)page.ChildAt(j);
                        if (debug) MyDebug.DPrint($"{indent}at {j}   {Dynamics.NamedPtr(sec)} ");

                        // Every section is reset to the origin so that CalcSizeLayout below
                        // computes positions from scratch and not from stale offsets.
                        sec.myLoc_X = 0;
                        sec.myLoc_Y = 0;
                   
                        if (debug) MyDebug.DPrint($"{indent}Done with: {Dynamics.NamedPtr_rect(sec)} ");
                    }

                    page.CalcSizeLayout(indent, debug_action, false, false, false, false, false);
                    W_Max = Math.Max(W_Max, page.myWidth);
                }
                DebugStuff.Global.Disable_OnPaint = ood;

                if (debug) MyDebug.DPrint($"{indent} ============ MyRefresh Done ============================================");
            }
            catch (Exception e)
            {
                DebugStuff.Global.Disable_OnPaint = ood;
                DebugStuff.Global.DumpException(e);
            }
            return ret;
        }
        /// <summary>
        /// Does nothing when no open page shows that file. Otherwise it removes the page's window.
        /// </summary>
        public static void closePageForFileName(string indent, string filename)
        {
            MyDebug.DPrint($"{indent} {filename} -----------------------------------");
            var page = getPageForFileName(indent, filename);
            var pd = page?.myLogDiagWinBase;
            pd?.RemoveMe(indent, false);
        }
        /// <summary>
        /// Matches fileInfo.FileName with exact string equality, so a path written differently does
        /// not match. It returns the first matching page, or null.
        /// </summary>
        public static MyPage getPageForFileName(string indent, string filename)
        {
            MyDebug.DPrint($"{indent} {filename} -----------------------------------");
            if (APP.OpenProject != null)
            {
                MyDebug.DPrint($"{indent} {filename}       openProject.PageList.Count {APP.OpenProject.PanelList.Count} -----------------------------------");
                MyDebug.DoAssert(APP.OpenProject.PanelList.Count < 2, "should be able to replace this panel list with a single PageDiag");
                for (int i = 0; i < APP.OpenProject.PanelList.Count; i++)
                {
                    MyPageDiag pd = APP.OpenProject.PanelList.AtIndex(i);
                    var page = (MyPage)pd.getScrollablePage().ChildFirst();

                    if ((pd.fileInfo != null) && (pd.fileInfo.FileName == filename))
                    {
                        MyDebug.DPrint($"{indent} {filename}    Found page !!!!!!!!!!!!!!!");
                        return page;
                     }                
                }
            }
            MyDebug.DPrint($"{indent} {filename} not found -----------------------------------");
            return null;
        }
        /// <summary>
        /// Prints only the blank line and the banner.
        /// </summary>
        public void DumpAll_Phys()
        {
            var indent = MyDebug.GetIndent(); ;
            try
            {
                MyDebug.DPrint($"{indent}");
                MyDebug.DPrint($"{indent} ============ Done ============================================");
            }
            catch (Exception e)
            {
                DebugStuff.Global.DumpException(e);
            }
        }
        /// <summary>
        /// Dumps the whole top-level view tree from depth 0. Any exception is logged and not
        /// rethrown.
        /// </summary>
        public void DumpAll(string indent)
        {
            try
            {
                MyDebug.DPrint($"{indent}");
                APP.TopLevel_VS.DumpAll(indent, 0, true);
                MyDebug.DPrint($"{indent} ============ Done ============================================");
            }
            catch (Exception e)
            {
                DebugStuff.Global.DumpException(e);
            }
        }
    }

}
