using DebugStuff;
using static FenvaTra.MyForms;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace FenvaTra
{
	public static partial class APP
	{
		public static void clr_DoNothings(string indent)
		{
			MyToDo[] fifo_array = ToDoSync_FIFO.ToArray();
			try
			{
				if (fifo_array != null && fifo_array.Length > 0)
				{
					for (int ii = 0; ii < fifo_array.Length; ii++)
					{
						MyToDo fifo_item = fifo_array[ii];

						if (fifo_item._myToDo == eToDo.eDoNothing)
						{
							ToDoSync_FIFO.Remove(fifo_item);
						}
					}
				}
			}
			catch (Exception except)
			{
				// Failures are logged and swallowed, so entries not yet reached stay in the queue.
				Global.DumpException(except);
			}
		}

		public static int Init_Main(MyMainWindow _this_)
		{
			string indent = MyDebug.GetIndent();
			try
			{
				MyDebug.DPrint(Global.sprintf("starting  w:h {0}:{1}", MyMainWindow.MyWidth, MyMainWindow.MyHeight));

				if (Restarting)
				{
					MyDebug.DPrint(Global.sprintf("{0}   time for Build_MainMenu()", indent));
				}
				int width = MyMainWindow.MyWidth;

				MyDebug.DPrint(Global.sprintf("{0}NavBar:      time from start: {1}", indent, MyClk.CurrentRunTime_str()));

				LoadBars_sv(0);

				MyDebug.DPrint(Global.sprintf("done with setup"));
			}
			catch (Exception except)
			{
				Global.DumpException(except);
			}
			MyDebug.DPrint(Global.sprintf("============================== Done with initialization ================================="));
			MyDebug.DPrint(Global.sprintf("============================== Done with initialization ================================="));
			MyDebug.DPrint(Global.sprintf("============================== Done with initialization ================================="));
			MyDebug.DPrint(Global.sprintf("============================== Done with initialization ================================="));
			MyDebug.DPrint(Global.sprintf("============================== Done with initialization ================================="));
			MyDebug.DPrint(Global.sprintf("============================== Done with initialization ================================="));
			MyDebug.DPrint(Global.sprintf("============================== Done with initialization ================================="));
			MyDebug.DPrint(Global.sprintf("============================== Done with initialization ================================="));
			MyDebug.DPrint(Global.sprintf("============================== Done with initialization ================================="));
			MyDebug.DPrint(Global.sprintf("============================== Done with initialization ================================="));

			// These run after the try/catch, so painting is enabled and the ready flag is set even
			// when setup threw; the method returns 0 on every path.
			Global.Disable_OnPaint = false;
			Global.isGlobalReady = true;
			setAfterDoneWithInitialization(indent, true);
			return 0;
		}

		public static void InitializeButtons()
		{
			MyDebug.DPrint(Global.sprintf("here:"));
		}

		public static void DrawScreenBitmap(string indent, MyBase top_lb, object graphics)
		{
			// The parameter is cast directly, so anything other than a Graphics throws
			// InvalidCastException here.
			Graphics gfx = (Graphics)graphics;
			gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			MyColor tmp_clr = null;
			MyBase.DrawChildList(indent, gfx, top_lb, ref tmp_clr);
			if (top_lb is MyPage)
			{
				// Note shapes are drawn after the child list, so they paint over it.
				MyBase.DrawNoteShapes(indent, gfx, top_lb as MyPage);
			}
		}

		private static MyRectangle ___ScreenSize_Rect = null;
		public static MyRectangle ScreenSize_Rect
		{
			get
			{
				if (___ScreenSize_Rect == null)
				{
					// Built once on first read; every caller gets this same 1024 by 800 instance.
					___ScreenSize_Rect = new MyRectangle(0, 0, 1024, 800);
				}
				return ___ScreenSize_Rect;
			}
		}
	}
}
