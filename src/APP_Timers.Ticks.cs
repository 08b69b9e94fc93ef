/*
 * Drives the app's periodic work. InitTimerAsync starts four timers once, and each of their
 * callbacks posts an action to MyToDoSemaphore. MyTimer_Tick moves TimerTick onto the UI thread,
 * where it tracks window size changes and then, once initialized, runs a fixed sequence of
 * handlers whose results mark the tick as active and reset the idle count. MiscTasks_background
 * queues autosaves for changed pages and, while a cloud user is connected, sends pings, flushes
 * pending cloud saves and recolors shared-file headers. CursorTick moves, blinks or hides the text
 * cursor, and the key-behavior helpers decide what to close after a key action.
 */
using System;
using System.Windows;

using Microsoft.Win32;
using System.Management;

using System.Security.Cryptography;

using System.Net.Sockets;
using System.Buffers;
using System.Runtime.CompilerServices;

using System.Windows.Forms;
using System.Drawing;
using System.Net.NetworkInformation;



using DebugStuff;


namespace FenvaTra
{
	public static partial class APP
	{

		/// <summary>
		/// When set, the next TimerTick that gets past the startup wait calls m_Quit(null).
		/// </summary>
		public static bool crashIt = false;

		/// <summary>
		/// Only does work once the startup wait is over and VerifyMainThread passes. InMainThread
		/// is cleared after the body, and also inside the catch before the exception is reported.
		/// </summary>
		public static void TimerTick(string indent)
		{
			InMainThread = true;
			if (waitForStartupTimer)
			{
				MyDebug.DPrint($"{indent}waitForStartupTimer ");
				return;
			}

			if (crashIt)
			{
				m_Quit(null);
			}

			if (Debug_TimerSemphore)
			{
				MyDebug.DPrint_Output($"{indent}TimerTick ");
			}

			if (!MyDebug.VerifyMainThread(indent))
			{
				MyDebug.DPrint($"{indent}TimerTick  {MyCurrentWindowSize.ToString()}         wrong thread that shouldn't happen but I can't find it so 'self protecting code' is used here");
				return;
			}

			try
			{
				Orientation_isPortrait_DoUpdate();

				// doResizeOnce forces one pass through the resize steps even when the stored size
				// already matches the window.
				if (MyCurrentWindowSize.Width != _myMainWindow.Width || MyCurrentWindowSize.Height != _myMainWindow.Height || doResizeOnce)
				{
					doResizeOnce = false;
					MyDebug.DPrint_Output($"{indent}Saw resized window  APP._myMainWindow:  {_myMainWindow.Width}:{_myMainWindow.Height} ");

					// A portrait shape is only logged; the resize below still goes ahead with
					// those dimensions.
					if (_myMainWindow.Width != 0 && _myMainWindow.Height != 0 && _myMainWindow.Width < _myMainWindow.Height)
					{
						MyDebug.DPrint($"{indent}window attempting to resize into a 'portrait' shape: {_myMainWindow.Width}:{_myMainWindow.Height}");
					}

					// Negative widths or heights are clamped to zero before they are stored.
					setMyCurrentWindowSize(indent, new MySize(Math.Max(0, _myMainWindow.Width), Math.Max(0, _myMainWindow.Height)));

					// Initialization happens on the first tick that sees a width above 1. Until
					// then, the handler block below is skipped on every tick.
					if (_myMainWindow.Width > 1 && !Initialized)
					{
						setInitialized(indent, true);
					}

					if (UserSpace_VS != null)
					{
						MyDebug.DPrint($"{indent}APP.UserSpace_VS != null");
						HandlePlatformResize(indent);
					}
				}

				// Runs on every tick, whether or not the app is initialized.
				HandleWindowsSizeStuff(indent);

				// Cleared before the handlers so the flag reflects only this tick's work.
				setdidSomething_inTimer(indent, false);

				if (Initialized)
				{
					// Every handler is called in turn; a true result from one does not skip the
					// rest.
					if (HandleBackgoundStartup(indent))
					{
						setdidSomething_inTimer(indent, true);
					}
					if (HandleTouches(indent))
					{
						setdidSomething_inTimer(indent, true);
					}
					if (HandleToDoTasks(indent))
					{
						setdidSomething_inTimer(indent, true);
					}
					if (HandleMiscTimedTasks())
					{
						setdidSomething_inTimer(indent, true);
					}
					if (HandleRepeating(indent))
					{
						setdidSomething_inTimer(indent, true);
					}
					if (HandleRepeating_IOS(indent))
					{
						setdidSomething_inTimer(indent, true);
					}
					if (HandleHighlight(indent))
					{
						setdidSomething_inTimer(indent, true);
					}

					// The idle count is saved before it is reset. For example, activity after 30
					// idle ticks leaves idleTickCnt_last at 30 and idleTickCnt at 0.
					if (didSomething_inTimer)
					{
						idleTickCnt_last = idleTickCnt;
						idleTickCnt = 0;
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions are reported through Global.DumpException and do not propagate to the
				// caller.
				InMainThread = false;
				Global.DumpException(ex, "");
			}

			InMainThread = false;
		} // TimerTick


		/// <summary>
		/// The project is resized only when Resize_MainWindow reports true. The method returns
		/// false, so it never marks the tick as active.
		/// </summary>
		public static bool HandlePlatformResize(string indent)
		{
			if (CalriZa.MainWindow.Resize_MainWindow(indent))
			{
				CalriZa.MainWindow.Resize_Project(indent, MyCurrentWindowSize);
			}
			return false;
		}


		/// <summary>
		/// Keeps the first child control's client area equal to the window's client area. It
		/// returns false even when it resizes.
		/// </summary>
		public static bool HandleWindowsSizeStuff(string indent)
		{
			if (_myMainWindow.Controls.Count > 0 && _myMainWindow.Controls[0].ClientSize != _myMainWindow.ClientSize)
			{
				_myMainWindow.Controls[0].ClientSize = _myMainWindow.ClientSize;
			}
			return false;
		}


		/// <summary>
		/// One-shot: the flag is cleared after eInit_Keyboards is queued, so the queuing happens
		/// once each time BackgoundStartup is set.
		/// </summary>
		public static bool HandleBackgoundStartup(string indent)
		{
			bool didSomething = false;
			if (BackgoundStartup)
			{
				addMyToDo(indent, eBG__ToDo.eInit_Keyboards);
				BackgoundStartup = false;
				didSomething = true;
			}
			return didSomething;
		}


		/// <summary>
		/// Returns false and does nothing else.
		/// </summary>
		public static bool HandleRepeating_IOS(string indent)
		{
			bool didSomething = false;
			return didSomething;
		}


		/// <summary>
		/// Auto-repeats a tap on the item held down in LB_Down_ForRepeat, once per
		/// keyRepeatInterval_ms.
		/// </summary>
		public static bool HandleRepeating(string indent)
		{
			bool didSomething = false;
			bool tapFlag = false;

			if (LB_Down_ForRepeat != null && MyClk.CurrentRunTime_millis() > keyDownTime_ms + keyRepeatInterval_ms)
			{
				// The base time advances by one interval rather than jumping to now, which keeps
				// repeats on a fixed grid. For example, with a press at 1000 ms and an interval of
				// 200, it fires after 1200, then after 1400. A late tick catches up by one
				// interval each tick.
				keyDownTime_ms += keyRepeatInterval_ms;
				MyDebug.DPrint_Output($"{indent}LB_down: {Dynamics.NamedPtr(LB_Down_ForRepeat)}");

				// A node is tapped directly. A button is tapped through its child node. A stack is
				// tapped only if it is editable or selectable.
				MyBase downItem = LB_Down_ForRepeat;
				if (downItem.myType.isMyNode)
				{
					((MyNode)downItem).MyNode_Tapped(indent, LB_Down_ForRepeatHandling_pt, tapFlag);
				}
				else if (downItem.myType.isMyButton)
				{
					MyDebug.DPrint($"{indent}isMyButton, get the node for action   {Dynamics.NamedPtr(downItem)} ");
					MyBase childNode = downItem.GetChild_myNode();
					if (childNode != null)
					{
						((MyNode)childNode).MyNode_Tapped(indent, LB_Down_ForRepeatHandling_pt, tapFlag);
					}
				}
				else if (downItem.myType.isMyStack)
				{
					MyDebug.DPrint($"{indent}isMyStack  {Dynamics.NamedPtr(downItem)} ");
					if (downItem.isEditable || downItem.isSelectable)
					{
						MyBase childNode = downItem.GetChild_myNode();
						if (childNode == null)
						{
							downItem.CreateBlankForCursor(indent, Entity.EmptyBox, null);
						}
						// The child is fetched again because CreateBlankForCursor may have just
						// created it.
						childNode = downItem.GetChild_myNode();
						if (childNode != null)
						{
							((MyNode)childNode).MyNode_Tapped(indent, LB_Down_ForRepeatHandling_pt, tapFlag);
						}
					}
					else
					{
						MyDebug.DPrint($"{indent}isMyStack  not editable or selectable {Dynamics.NamedPtr(downItem)} ");
					}
				}
				// Set whenever the repeat time has passed, even if no tap was delivered, such as
				// for a stack that is not editable.
				didSomething = true;
			}
			return didSomething;
		}


		public static bool HandleMiscTimedTasks()
		{
			bool didSomething = false;
			// Uses the main-thread prefix rather than a caller-supplied indent.
			string indent = kMainThreadPrefix;
			if (TouchStateHandler(indent))
			{
				didSomething = true;
			}
			return didSomething;
		}


		/// <summary>
		/// The page window that changed and waits for the background autosave below; none once
		/// that save is queued or the window has been closed.
		/// </summary>
		private static MyPageDiag this___PageChanged = null;
		/// <summary>
		/// Returns null once the page no longer has a parent, so changes from a closed window are
		/// dropped.
		/// </summary>
		public static MyPageDiag PageChanged { get => this___PageChanged?.hasParent == true ? this___PageChanged : null; set => this___PageChanged = value; }
		private static long autoSave_lastTime_sec = 0;
		/// <summary>
		/// The getter gives the seconds since the last autosave. The setter stores its value as the
		/// last autosave time, so assigning the current time restarts the count.
		/// </summary>
		private static long autoSave_timeSinceLast_sec { get => MyClk.CurrentRunTime_sec() - autoSave_lastTime_sec; set => autoSave_lastTime_sec = value; }

		public static bool MiscTasks_background()
		{
			// Autosave happens at most once every 5 seconds. For example, after a save at 100 s, a
			// change at 103 s waits until after 105 s. The pending page is cleared even when
			// autosave is disabled, which discards that change.
			if (PageChanged != null && autoSave_timeSinceLast_sec > 5L)
			{
				if (AutoSaveEnabled)
				{
					addMyToDo("background: ", eToDo.eAutoSaveFile_Local, PageChanged);
				}
				PageChanged = null;
				autoSave_timeSinceLast_sec = MyClk.CurrentRunTime_sec();
			}

			bool didSomething = false;
			string indent = kMainThreadPrefix;

			if (TMA_Cloud.xCloud.isConnected_User(null))
			{
				// A non-negative span means the scheduled ping time has been reached; a chat message
				// just sent asks for one at once. A ping is skipped while the TCP client is busy and
				// is tried again on a later pass.
				TimeSpan sincePing = DateTime.UtcNow - nextPingToSendTime;
				if (!TMA_Cloud.MyTcpClient.isBusy && (sincePing.TotalSeconds >= 0 || DoChatPingNow))
				{
					DoChatPingNow = false;
					if (Debug_BackgroundPing)
					{
						MyDebug.DPrint_Output($"{indent} do ping ------------ {nextPingToSendTime.ToLocalTime().ToString()}");
					}
					TMA_Cloud.xCloud.Send_MyPing_Async(indent);
				}

				// The pending cloud save runs once the time is more than 50 ms past its schedule,
				// and the next time is then recomputed.
				if ((DateTime.UtcNow - nextPendingSaveTime).TotalMilliseconds > 50)
				{
					MyForms.Form_Picker.PendingCloudFileSave.doTheAutoSave("Timer: ");
					TMA_Cloud.xCloud.UpdateNextPendingSaveTime();
				}

				if ((DateTime.UtcNow - nextShareFileCheckTime).TotalSeconds > 0)
				{
					// The next check time is advanced before the scan, so a slow scan does not
					// trigger another check on the next pass.
					TMA_Cloud.xCloud.UpdateNextShareFileCheckTime();
					MyLinkedList<MyPageDiag> sharedFiles = MyForms.Form_Editor.getOpenSharedFiles_OtherOwners(indent);
					if (isValid(sharedFiles, 1))
					{
						foreach (MyPageDiag page in sharedFiles)
						{
							MyGrabBar.HandleHeaderColors(indent, page, false);
						}
					}
				}
			}
			return didSomething;
		}


		/// <summary>
		/// Clears a pressed button's highlight after keyHightlightInterval_ms. When touch display
		/// is on and a touch point is shown, it uses a quarter of that time, for example 100 ms
		/// instead of 400.
		/// </summary>
		public static bool HandleHighlight(string indent)
		{
			bool didSomething = false;
			if (Button_DownAt > 0L && Selected_Button != null)
			{
				long interval_ms = keyHightlightInterval_ms;
				if (Enable_ShowTouches && ShowTouchPt != null)
				{
					interval_ms /= 4L;
				}

				if (MyClk.calcDeltaTime_ms(Button_DownAt) > interval_ms)
				{
					MyView_Stk button = Selected_Button;
					if (button != null)
					{
						MyForms.MyControl_Button controlButton = button.getMyControlButton();
						// A button marked leaveHighlighted keeps its highlight. Returning true
						// makes the check repeat on each tick and marks the tick as active.
						if (controlButton != null && controlButton.leaveHighlighted)
						{
							return true;
						}

						setSelected_Button(indent, null);
						setShowTouchPt(indent, null);
						setShowTouchPt_mod(indent, eShowTouchType.eNormal);
						Button_DownAt = 0L;
						// A refresh is queued after the selection is cleared, so the button
						// redraws without its highlight.
						addMyToDo(indent, eToDo.eRefreshMB, button);
					}
					didSomething = true;
				}
			}
			return didSomething;
		}


		#region TimerTasks


		public static void NotifyTick()
		{
		}

		/// <summary>
		/// Priority: a paused cursor is left as is; a pending new node comes next; then blinking
		/// when enabled; otherwise the cursor is turned off.
		/// </summary>
		public static void CursorTick()
		{
			string indent = @"CursorTick: ";
			if (Debug_CursorBlink)
			{
				MyDebug.DPrint($"{indent}here");
			}

			if (PauseCursorBlink)
			{
				if (Debug_CursorBlink)
				{
					MyDebug.DPrint($"{indent}CursorBlink is paused");
				}
				// do nothing, just leave it as it is
			}
			else if (New_ActiveNode != null)
			{
				if (Debug_CursorBlink)
				{
					MyDebug.DPrint($"{indent}SetupNew_Cursor: {Dynamics.NamedPtr(New_ActiveNode)}  ");
				}

				// The old cursor is turned off before the new one is set up. The new cursor is
				// then forced on and unpaused, and New_ActiveNode is cleared so the switch happens
				// once.
				TurnCurrentCursorOff(indent);

				SetupNew_Cursor(indent);

				// Force the On state
				setPauseCursorBlink(indent, false);        // not paused
				setisCursorOn(indent, true);

				setNew_ActiveNode(indent, null);

				if (Debug_CursorBlink)
				{
					MyDebug.DPrint($"{indent}After SetupNew_Cursor");
				}
			}
			else if (isCursorEnabled)
			{
				if (Debug_CursorBlink)
				{
					MyDebug.DPrint($"{indent}Before BlinkCursor   BlinkCursor_On: {BlinkCursor_On}");
				}

				if (Debug_CursorBlink)
				{
					Dump_UserSpace(indent);
				}

				BlinkCursor(indent);

				if (Debug_CursorBlink)
				{
					MyDebug.DPrint($"{indent}After BlinkCursor:      {(BlinkCursor_On ? "On" : "Off")}    {Dynamics.NamedPtr(ActiveNode)}");
				}
			}
			else
			{
				if (Debug_CursorBlink)
				{
					MyDebug.DPrint($"{indent}!isCursorEnabled");
				}

				// The cursor is turned off once; later ticks find isCursorOn false and only log.
				if (isCursorOn)
				{
					// then we need to turn it off, and just leave it that way
					TurnCurrentCursorOff(indent);

					setisCursorOn(indent, false);
				}
				else
				{
					if (Debug_CursorBlink)
					{
						MyDebug.DPrint($"{indent}!isCursorOn");
					}
				}
			}

		} // CursorTick


		/// <summary>
		/// Integer division truncates. For example, 250 ms with a 100 ms interval gives 2 ticks. A
		/// zero interval throws DivideByZeroException.
		/// </summary>
		public static int TimerTicksForMS(int ms)
		{
			return (int)ms / StartupTimerInterval_ms;
		}



		public static void timer_2_sec()
		{
			// The counter is post-incremented, so each message shows the count before this call.
			MyDebug.DPrint($"triggered {my_tick_cnt++} times");
		}

		private static void MyProgressTimer_Tick()
		{
		}

		/// <summary>
		/// Timer callbacks only post an action; the work runs wherever MyToDoSemaphore items are
		/// consumed.
		/// </summary>
		private static void MyCursorTimer_Tick()
		{
			MyToDoSemaphore.addItem("cursor-timer-tick: ", MyToDoSemaphore.eWhatAction.cursor);
		}

		public static void MyStartupTimer_Tick()
		{
			MyToDoSemaphore.addItem("startup-timer-tick: ", MyToDoSemaphore.eWhatAction.startup);
		}

		private static void MyCrm__Timer_Tick()
		{
			MyDebug.DPrint($"{""} MyCrm__Timer_Tick");
			// The message body runs on the UI thread through myRunOnUIThread.
			MyThread.myRunOnUIThread(() =>
			{
				MyDebug.DPrint($"{""} APP.DoNothing(null); ");
				APP.DoNothing(null);
				MyDebug.DPrint($"{""} after APP.DoNothing(null); ");
			});

			MyDebug.DPrint($"{""} MyCrm__Timer_Tick --------------- Ended");
		}

		private static void MyBG__Timer_Tick()
		{
			MyToDoSemaphore.addItem("background-timer-tick: ", MyToDoSemaphore.eWhatAction.background);
		} // MyBG__Timer_Tick

		private static void MyTimer_Tick()
		{
			// This method uses a dispatcher so that it gets called on the apps main thread to do whatever things it doesn't want to do in the background.
			MyThread.myRunOnUIThread(() => { TimerTick($"MyTimer_Tick: "); });
		} // MyTimer_Tick





		/// <summary>
		/// Created once by InitTimerAsync.
		/// </summary>
		private static MyTimerTasks myProgressTimer = null, myStartupTimer = null, myBG_Timer = null, myCursorTimer = null;

		public static void InitTimerAsync(string indent)
		{
			MyDebug.DPrint($"{indent}");

			MyDebug.DPrint($"{indent} InitTimerAsync");

			// The guard is cleared before the timers are created, so later calls only log.
			if (APP.InitTimerAsync_ONCE)
			{
				InitTimerAsync_ONCE = false;

				MyDebug.DPrint($"{indent} Start all the timers");

				myProgressTimer = MyTimerTasks.CreateAndRun_Timer(indent, "Progress", ProgressTimerInterval_ms, MyProgressTimer_Tick);

				myStartupTimer = MyTimerTasks.CreateAndRun_Timer(indent, "Startup", StartupTimerInterval_ms, MyStartupTimer_Tick);

				myBG_Timer = MyTimerTasks.CreateAndRun_Timer(indent, "Background", BG__TimerInterval_ms, MyBG__Timer_Tick);

				myCursorTimer = MyTimerTasks.CreateAndRun_Timer(indent, "Cursor", CursorTimerInterval_ms, MyCursorTimer_Tick);

				MyDebug.DPrint($"{indent} Started all the timers");


			} // InitTimerAsync (only once)




		} // InitTimerAsync



		#endregion



		public static MyRectangle Init_Screen_Size(MyMainWindow _this_)
		{
			_this_.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			_this_.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			// A placeholder name and text are set first and replaced after ClientSize is set.
			_this_.Name = " ";
			_this_.Text = " ";

			var new_wh = new MySize(SystemInformation.PrimaryMonitorSize.Width, SystemInformation.PrimaryMonitorSize.Height);


			MyDebug.DPrint($"Monitor: {new_wh.ToString()}");

			// The client size is 2500 by 1200, or the monitor's size where that is smaller.
			var new_MainWindow_WH = new MyRectangle(0, 0, Math.Min(2500, new_wh.Width), Math.Min(1200, new_wh.Height));
			_this_.ClientSize = new System.Drawing.Size(new_MainWindow_WH.Width, new_MainWindow_WH.Height);
			_this_.Name = "MainWindow";
			_this_.Text = kTMATitle + kWindowTitle;

			// ResumeLayout(false) resumes layout without forcing an immediate layout pass.
			_this_.ResumeLayout(false);

			// The returned rectangle starts at the origin and carries the chosen client size.
			return new_MainWindow_WH;

		}



		/// <summary>
		/// Each keyBehavior helper tests its mask bits and is true when any of them is set in the
		/// value.
		/// </summary>
		public static bool keyBehavior_DoNothing(eKeyBehavior e)
		{
			// eDoNothing
			var tmp = (e & eKeyBehavior.DoNothing) != 0;
			return tmp;
		}


		public static bool keyBehavior_MenusOff(eKeyBehavior e)
		{
			var tmp = (e & eKeyBehavior.Menus_Off) != 0;
			return tmp;
		}


		public static bool keyBehavior_EverythingOff(eKeyBehavior e)
		{
			var tmp = (e & eKeyBehavior.EverythingOff) != 0;
			return tmp;
		}

		public static bool keyBehavior_IgnoreKeyboard(eKeyBehavior e)
		{
			var tmp = (e & eKeyBehavior.LeaveKeyboard_On) != 0;
			return tmp;
		}
		public static bool keyBehavior_KeyboardOff(eKeyBehavior e)
		{
			var tmp = (e & eKeyBehavior.TurnKeyboard_Off) != 0;
			return tmp;
		}
		public static bool keyBehavior_IgnoreMenus(eKeyBehavior e)
		{
			var tmp = (e & eKeyBehavior.LeaveMenus_On) != 0;
			return tmp;
		}
		public static bool keyBehavior_LeaveToolTip_On(eKeyBehavior e)
		{
			var tmp = (e & eKeyBehavior.LeaveToolTip_On) != 0;
			return tmp;
		}


		/// <summary>
		/// The DoNothing bit skips every step. EverythingOff closes menus and the keyboard with its
		/// cursor unless the matching Leave bit is set. Menus_Off and TurnKeyboard_Off then act
		/// regardless of those Leave bits, so EverythingOff, LeaveMenus_On and Menus_Off together
		/// still close the menus. The current menu's dialog closes unless LeaveToolTip_On is set.
		/// </summary>
		public static void ProcessKeyBehaviorRet(string indent, eKeyBehavior keyBehavior)
		{
			if (!keyBehavior_DoNothing(keyBehavior))
			{
				if (keyBehavior_EverythingOff(keyBehavior))
				{
					if (!keyBehavior_IgnoreMenus(keyBehavior))
						AllMenus_Off(indent);

					if (!keyBehavior_IgnoreKeyboard(keyBehavior))
					{
						Keyboard_Off(indent);
						TurnCurrentCursorOff(indent);

					}
				}
				if (keyBehavior_MenusOff(keyBehavior))
				{
					AllMenus_Off(indent);
				}
				if (keyBehavior_KeyboardOff(keyBehavior))
				{
					Keyboard_Off(indent);
					TurnCurrentCursorOff(indent);
				}
				if (Current_Menu != null)
				{
					if (!keyBehavior_LeaveToolTip_On(keyBehavior))
					{
						Dialog_Off(indent, Current_Menu);
					}

				}
			}
		}



		/// <summary>
		/// Returns a fixed text.
		/// </summary>
		public static string compiledTime
		{
			get
			{
				return "Mon 06/23/2025: 7:23 am";
			}
		}

		/// <summary>
		/// Returns a fixed multi-line block of working-copy text unchanged, including its leading
		/// tabs and padding spaces.
		/// </summary>
		public static string svn_raw
		{
			get
			{
				return "\t\t\t\t                                       \r\nPath: .\r\nWorking Copy Root Path: C:\\Users\\devuser\\TMA\\__nTrunk__\r\nURL: https://svn.build.example:8443/svn/trunk\r\nRelative URL: ^/\r\nRepository Root: https://svn.build.example:8443/svn/trunk\r\nRepository UUID: 00000000-0000-0000-0000-000000000000\r\nRevision: 6148\r\nNode Kind: directory\r\nSchedule: normal\r\nLast Changed Author: builduser\r\nLast Changed Rev: 6148\r\nLast Changed Date: 2025-06-22 20:19:55 -0700 (Sun, 22 Jun 2025)\r\n\r\n                           ";
			}
		}

	}


}
