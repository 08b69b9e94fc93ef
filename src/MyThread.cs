using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

using DebugStuff;

namespace FenvaTra {
//! MyThread -- manage thread code.
   public static class MyThread {

      /// <summary>
      /// Counter for numbering threads; this class does no locking on it.
      /// </summary>
      public static int    ThreadNum = 1;

      public static string theThreadName {
         get {
            return Thread.CurrentThread.Name;
         }
         set {
            var curnm = "";
            try {
               // Empty or invalid names are ignored, and a name equal to the current one is not
               // written again. A failed write is logged, not thrown.
               if (value.isValid()) {
                  curnm = Thread.CurrentThread.Name;
                  if (curnm != value) {
                     Thread.CurrentThread.Name = value;
                  }
               }

            } catch (Exception ex) {
               MyDebug.DPrint(Global.sprintf(" Error writing CurrentThread.Name with '{0}'       was: '{1}'" , value , curnm));
               MyDebug.DPrint_whereFrom(Global.sprintf(" Exception reason: {0}" , ex.Message));
            }
         }
      }

      public static string PushedThread_Name = "";


      //! MyThread.myRunOnUIThread( Action action ) -- runs the action on the physical view's UI thread.

      public static void myRunOnUIThread(Action action) {

         // Nothing runs if the page view is missing or its window handle does not exist yet; the
         // action is silently dropped. Invoke blocks until the UI thread has run it.
         if (MyView_Stk_Page.__THE_ONLY_PHYS_VIEW__ != null && MyView_Stk_Page.__THE_ONLY_PHYS_VIEW__.IsHandleCreated) {
            MyView_Stk_Page.__THE_ONLY_PHYS_VIEW__.Invoke(action);
         }

      }  // end myRunOnUIThread - first overload

      //! MyThread.myRunOnUIThread( ISynchronizeInvoke sync, Action action ) -- 

      public static void myRunOnUIThread(ISynchronizeInvoke sync , Action action) {
         // When already on the sync object's thread, the action runs directly and its exceptions
         // are logged. A marshalled call lets exceptions propagate to the caller.
         if (sync != null && ! sync.InvokeRequired) {
            try {
               action();
            } catch (System.Exception ex) {
               Global.DumpException(ex);
            }
            return;
         }

         // A null sync object means the action never runs.
         if (sync != null) {
            sync.Invoke(action , null);
         }

      }  // end myRunOnUIThread - second overload


      //! MyThread.doInBackground( indent, Func<string, bool> action, System.Action onComplete ) --  ...async void executes and doesn't await, used for launching

      public static async void doInBackground(string indent , Func<string , bool> action , System.Action onComplete) {
         await __doInBackground(indent , action , onComplete);
      }

      private static async Task __doInBackground(string indent , Func<string , bool> action , System.Action onComplete) {

         await Task.Run(() => {
            try {
               // onComplete runs on the pool thread, and only if the action did not throw. The
               // action's bool result is ignored.
               action(indent);

               if (onComplete != null) {
                  onComplete();
               }
            } catch (Exception ex) {
               Global.DumpException(ex);
            }
         });

      }  // end __doInBackground

   }  // end class MyThread
}
