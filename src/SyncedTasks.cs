/*
 * Queues UI-timer requests from any thread into one shared FIFO and drains them on a single
 * background loop, which hands each request to an APP tick method, mostly on the UI thread. It
 * also provides a polling timer that calls an action on a thread-pool task every few milliseconds.
 * addItem is the producer side: it drops cursor requests while startup pauses the caret, and it
 * drops any request equal to the one at the tail of the queue. doConsumeEvents starts the consumer
 * loop. A MyTimerTasks instance shares its paused and stopped flags between the caller and its
 * loop: start or resume lets the action run, pause suppresses it, and stop ends the loop for good.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using DebugStuff;
using static DebugStuff.Global;

namespace FenvaTra
{
    /// <summary>
    /// Static-only holder for the request queue and the loop that consumes it; every member is
    /// static, so there is one queue per process.
    /// </summary>
    internal class MyToDoSemaphore
    {
        //
        //  implementes a FIFO queue shared between threads - BlockingCollection  https://docs.microsoft.com/en-us/dotnet/standard/collections/blockingcollection-overview
        //
        public enum eWhatAction { none, startup, background, task, cursor, button_touched, notifiy } // for Task.Run() 

        //
        //      counts consecutive duplicates of the same action that were not added
        // 
        private static int skipped = 0; 

        /// <summary>
        /// Backing field for bc; the collection is created on first access.
        /// </summary>
        private static BlockingCollection<eWhatAction> ___bc = null;
        public static BlockingCollection<eWhatAction> bc
        {
            get
            {
                // The default BlockingCollection is unbounded and backed by a ConcurrentQueue, so
                // Add never blocks and items come out in the order they were added.
                if (___bc == null) ___bc = new BlockingCollection<eWhatAction>();
                return ___bc;
            }
        }

        /// <summary>
        /// indent only prefixes debug output; m, s and n are filled in by the compiler with the
        /// caller's member name, file and line.
        /// </summary>
        public static void addItem(
                     string indent, eWhatAction eAct, 
                     [CallerMemberName] string m = "",
                     [CallerFilePath] string s = "", [CallerLineNumber] int n = 0)
        {
            //
            // pause cursor while startup doing extensive work.
            //
            if (eAct == eWhatAction.cursor)
            {
                // While startup has the caret paused, cursor requests are discarded instead of
                // queued, so caret ticks cannot pile up behind startup work.
                if (APP.StartupPauseCursorBlink)
                {
                    if (APP.Debug_TimerSemphore)
                    {
                        DebugStuff.MyDebug.DPrint(
                             sprintf("{0} skipped eWhatAction.cursor", 
                                     indent));
                    }
                    return;
                }
            }

            //
            //  don;t add 2 consecutive
            //
            if (bc.Count > 0)
            {
                // ToArray snapshots the queue in FIFO order, so the last element is the most
                // recently added request that is still pending.
                var ary = bc.ToArray();
                var n_last = ary.Length;
                if(APP.Debug_TimerSemphore ) DebugStuff.MyDebug.DPrint(sprintf(
                            "{0} ary.Length {1} ", indent, n_last));
                // The length is checked again because the consumer may have emptied the queue
                // between the Count test and the snapshot. Only the tail is compared: with [task,
                // cursor] pending, adding cursor is skipped, while adding task gives [task,
                // cursor, task].
                if (n_last > 0 && ary[n_last - 1] == eAct)
                {
                    // Counts a run of dropped duplicates; the count is reset when a request is
                    // actually queued.
                    ++skipped;
                    if (APP.Debug_TimerSemphore)
                    {
                        DebugStuff.MyDebug.DPrint(
                            sprintf("{0} skipped {1}", indent, eAct));
                    }
                    return; // don't add 2 consecutive 
                }
            }

            if (APP.Debug_TimerSemphore)
            {
                DebugStuff.MyDebug.DPrint_whereFrom(
                      sprintf("{0} addItem( {1} )  bc.count {2}", 
                                indent, eAct, bc.Count));
            }

            skipped = 0;
            bc.Add(eAct);
        }

        /// <summary>
        /// async void returns to the caller at the first await. Each call starts another consumer
        /// loop, which would then compete with the others for queued items.
        /// </summary>
        public static async void doConsumeEvents(string indent)
        {
            await BC_ConsumeEvents(indent);
        }
        private static async Task BC_ConsumeEvents(string indent)
        {
            // On isCrm the loop task is launched from inside a UI-thread callback and this method
            // returns without awaiting it. Otherwise the await below never completes, because the
            // loop never ends.
            if (APP.isCrm)
            {
                MyThread.myRunOnUIThread(() => { Task.Run(() => { doTheTimerLoop(); }); });
                return;
            }
            await Task.Run(() => { doTheTimerLoop(); });

        } // end of BC_ConsumeEvents()

        /// <summary>
        /// While set, the loop consumes and discards every request except background ones; they are
        /// not requeued.
        /// </summary>
        public static bool ios_notActivated = false;
        /// <summary>
        /// Only enables a debug line for each request discarded by ios_notActivated.
        /// </summary>
        public static bool Debug_notActivated = false;

        /// <summary>
        /// Runs forever on its own thread. GetConsumingEnumerable blocks while the queue is empty
        /// and yields requests in FIFO order. If a dispatch throws, the outer while starts a new
        /// enumeration, so one failure does not stop consumption.
        /// </summary>
        public static void doTheTimerLoop()
        {
            // Local switch for tracing this loop; it is false, so none of the debug_this prints
            // run.
            var debug_this = false;
            var indent = "TimerLoop: ";

            while (true)
            {
                try
                {
                    foreach (var Act in bc.GetConsumingEnumerable())
                    {
                        if (Act != eWhatAction.background && ios_notActivated)
                        {
                            if (Debug_notActivated)
                            {
                                DebugStuff.MyDebug.DPrint(
                                     sprintf("{0} ios_notActivated",
                                                 indent));
                            }
                            continue;
                        }
                        if (debug_this)
                        {
                            DebugStuff.MyDebug.DPrint(sprintf(
                                "{0} Got Item from Semaphore: {1}",
                                indent, Act.ToString()));
                        }

                        switch (Act)
                        {
                            // startup and task requests only schedule APP.StartupTimerTick or
                            // APP.TimerTick on the UI thread.
                            case eWhatAction.startup:
                                if (debug_this)
                                {
                                    DebugStuff.MyDebug.DPrint(sprintf(
                                      "{0} calling eWhatAction.startup", indent));
                                }
                                MyThread.myRunOnUIThread(() =>
                                {
                                    if (debug_this)
                                    {
                                        DebugStuff.MyDebug.DPrint(sprintf(
                                           "{0} calling APP.StartupTimerTick in UIThread", indent));
                                    }
                                    APP.StartupTimerTick();
                                });
                                break;

                            case eWhatAction.task:
                                if (debug_this)
                                {
                                    DebugStuff.MyDebug.DPrint(sprintf(
                                         "{0} calling eWhatAction.task", indent));
                                }
                                MyThread.myRunOnUIThread(() =>
                                {
                                    if (debug_this)
                                    {
                                        DebugStuff.MyDebug.DPrint(sprintf(
                                          "{0} calling APP.TimerTick in UIThread", indent));
                                    }
                                    APP.TimerTick("Task: ");
                                });
                                break;

                            case eWhatAction.cursor:

                                if (debug_this)
                                {
                                    DebugStuff.MyDebug.DPrint(
                                        sprintf("{0} calling eWhatAction.cursor   " +
                                                "APP.ToDoSync_FIFO.Count {1}", 
                                                indent, APP.ToDoSync_FIFO.Count));
                                }
                                // don't draw caret if its being replaced by a chacater item
                                //      at the end of Timer Tick
                                if (APP.StartupPauseCursorBlink)
                                {
                                    // In this switch, continue moves on to the next queued
                                    // request. The pause flag is checked again here because it may
                                    // have been set after the cursor request was queued.
                                    continue;
                                }

                                var there_is_button_char = false;
                                foreach(var item 
                                          in APP.ToDoSync_FIFO.ToArray())
                                {
                                    if (item == null) break;
                                    if (item._myToDo == APP.eToDo.eButton_Char)
                                    {
                                        there_is_button_char = true;
                                    }
                                }

                                if (there_is_button_char) continue;

                                // do cariet

                                MyThread.myRunOnUIThread(() =>
                                {
                                    if (debug_this)
                                    {
                                        DebugStuff.MyDebug.DPrint(sprintf(
                                            "{0} calling APP.CursorTick in UIThread", indent));
                                    }
                                    APP.CursorTick();
                                });
                                break;

                            case eWhatAction.notifiy:
                                // Unlike the other cases, NotifyTick runs directly on the consumer
                                // thread rather than through myRunOnUIThread.
                                APP.NotifyTick();
                                break;

                            case eWhatAction.background:
                                {
                                    if (debug_this)
                                    {
                                        DebugStuff.MyDebug.DPrint(sprintf(
                                            "{0} calling eWhatAction.background", indent));
                                    }
                                    // A background request is consumed but does nothing while
                                    // startup has the caret paused.
                                    if (!APP.StartupPauseCursorBlink)
                                    {
                                        MyThread.myRunOnUIThread(() =>
                                        {
                                            if (debug_this)
                                            {
                                                DebugStuff.MyDebug.DPrint(sprintf(
                                                  "{0} calling APP.BG__TimerTick", indent));
                                            }
                                            APP.BG__TimerTick();
                                        });
                                    }
                                    break;
                                }

                            // none and button_touched end up here and are consumed without any
                            // action.
                            default:
                                break;

                        } // end of switch

                    }// end of while getting data
                }
                catch (Exception ex)
                {
                    // Logs the exception; the outer while then resumes consuming.
                    DebugStuff.Global.DumpException_no_Assert(ex);
                }
            } // end of outer while(true)
        }  // end of doTheTimerLoop()
    }

    // ---------------------------------------------------



    //         C#     Timers   https://stackoverflow.com/questions/1548991/what-is-a-good-way-to-implement-a-timer-loop-in-c-sharp  
    //
    public class MyTimerTasks
    {
        /// <summary>
        /// Used only to build namedPtr for debug messages.
        /// </summary>
        private string my_name;
        /// <summary>
        /// Sleep period in milliseconds, read again on each pass of the loop.
        /// </summary>
        private int millis;
        private System.Action action;
        /// <summary>
        /// Starts true, so the loop sleeps without calling the action until resume clears it.
        /// </summary>
        private bool paused = true; // can call all the time
        /// <summary>
        /// One-way flag: once set, the loop exits after its current sleep, and resume asserts
        /// against it.
        /// </summary>
        private bool stopped = false; // call once

        public string namedPtr
        {
            get { return "Timer__" + my_name; }

        }


        //  Example:
        //          
        //      MyTimerTasks.CreateAndRun_Timer(indent, "my timer", 100, something_Tick); will call something_Tick() every 100 millisec.
        //
        public MyTimerTasks(string indent, string name, int ms, System.Action act)
        {
            // Only stores the settings; no loop runs until doRunTimer, and the action is not
            // called until start.
            millis = ms; action = act; paused = true; my_name = name;
        }
        /// <summary>
        /// Launches the loop first and then clears paused, on the UI thread when isCrm. With ms =
        /// 100, the first call comes about 100 ms after start, and each later call comes 100 ms
        /// plus the action's run time after the one before.
        /// </summary>
        public static MyTimerTasks CreateAndRun_Timer(string indent, string name, int ms, System.Action act)
        {
            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf(
                                 "{0}Start: {1}",
                                                  indent,  name));
            var timer = new MyTimerTasks(indent, name, ms, act);
            timer.doRunTimer(indent);
            if (APP.isCrm)
            {
                MyThread.myRunOnUIThread(() => 
                {
                    timer.start(indent);
                });

            }
            else
            {
                timer.start(indent);
            }
            return timer;
        }
        public void start(string indent)
        {
            resume(indent);
        }
        /// <summary>
        /// The loop notices the flag only after its current sleep, so the action is not called
        /// again but the task may live up to one more period.
        /// </summary>
        public void stop(string indent)
        {
            stopped = true;
        }
        /// <summary>
        /// The loop keeps sleeping and checking while paused; it just skips the action.
        /// </summary>
        public void pause(string indent)
        {
            paused = true;
        }
        public void resume(string indent)
        {
            DebugStuff.MyDebug.DPrint(sprintf(
                     "{0}Resume {1}", indent, namedPtr));
            DebugStuff.MyDebug.DoAssert(
                                !stopped, 
                                 sprintf("{0}Attempt to resume {1} which is a stopped timer", 
                                           indent,  namedPtr));

            paused = false;
        }

        /// <summary>
        /// Both fields are read by the running loop. The new period takes effect after the sleep
        /// already in progress, and the new action is used on the next pass that is not paused.
        /// </summary>
        public void newAction(string indent, System.Action _action, int new_ms)
        {
            DebugStuff.MyDebug.DPrint(sprintf(
              "{0}set new Action for {1}  new ms: {2}", indent, namedPtr, new_ms));
            action = _action;
            millis = new_ms;
        }


        //
        //
        public static void doDemo( string indent, System.Action act)
        {
            DebugStuff.MyDebug.DPrint(
                DebugStuff.Global.sprintf(
                         "{0}MyTimerTasks.doDemo ",  indent));
         
            // The returned timer is discarded, so this demo timer cannot be paused or stopped
            // later.
            CreateAndRun_Timer(indent, "demo", 2000, act);
            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf(
                                 "{0}MyTimerTasks.doDemo  called",  indent));
        }

        /// <summary>
        /// Blocks the calling thread; it does not yield asynchronously.
        /// </summary>
        public static void delay(int ms = 1)
        {
            System.Threading.Thread.Sleep(ms);
        }

        /// <summary>
        /// async void lets CreateAndRun_Timer continue as soon as the loop task has been queued.
        /// </summary>
        private async void doRunTimer(string indent)
        {
            await doTimer(indent);
        }

        private async Task doTimer(string indent)
        {
            DebugStuff.MyDebug.DPrint(sprintf(
              "{0} start {1}   {2} ms", indent, namedPtr, millis));
            // The loop blocks a thread-pool thread with Thread.Sleep for the whole life of the
            // timer.
            await Task.Run(async () =>
            {
                try
                {
                    DebugStuff.MyDebug.DPrint(sprintf(
                                 "{0} in Task.Run  {1}", indent, namedPtr));
                    while (true)
                    {
                        // Sleeps before checking the flags, so every call to the action, including
                        // the first, follows a full period.
                        System.Threading.Thread.Sleep(millis);
                        if (stopped)
                        {
                            DebugStuff.MyDebug.DPrint(sprintf(
                                "{0}{1} is stopped", indent, namedPtr));
                            break;
                        }

                        // The inner catch keeps the timer running after the action throws; the
                        // outer catch handles anything else, which ends the task.
                        try
                        {
                            if (!paused)
                            {
                                action();
                            }
                        }
                        catch (Exception ex)
                        {
                            DebugStuff.Global.DumpException_no_Assert(ex);
                        }
                    }// end of while()
                    DebugStuff.MyDebug.DPrint(sprintf(
                                 "{0}{1} is stopped, can end this task ", indent, namedPtr));
                }
                catch(Exception ex)
                {
                    DebugStuff.Global.DumpException(ex);
                }
            }); // end of Task.Run()
        }   // end of doTimer()
    } // end of class MyTimerTasks



}  // end of Namespace
