/*
 * Wraps one off-screen System.Drawing Bitmap of a given MySize together with a Graphics created
 * from it, so callers draw through GetGraphics and read the image through Bitmap; ClearBitmaps
 * disposes the image and drops the reference.
 */
using System.Drawing;
using DebugStuff;
using static DebugStuff.Global;
using static FenvaTra.Dynamics;

namespace FenvaTra {
	public class MyBitMap {
		private Bitmap _theBitMap;
		public Graphics __Graphics;

		public void ClearBitmaps(string indent) {
			MyDebug.DPrint(sprintf("{0} Clear Bitmaps", indent));
			if(_theBitMap != null) {
				_theBitMap.Dispose();
			}
			_theBitMap = null;
		}
		public Bitmap Bitmap { get { return _theBitMap; } }
		public Graphics GetGraphics() { return __Graphics; }

		public MyBitMap(string indent,
						object layout_owner,
						string name,
						MySize size) {
			MyDebug.DPrint(sprintf("{0}{1}         size: {2}", indent, NamedPtr(layout_owner), size.ToString()));
			if(_theBitMap != null) {
				_theBitMap.Dispose();
			}
			_theBitMap = new Bitmap(size.Width, size.Height);
			// The Graphics draws into _theBitMap, so anything drawn through GetGraphics ends up in
			// the image the Bitmap property returns.
			__Graphics = Graphics.FromImage(_theBitMap);
		}
	}
}
