/*
 * Outlines that the editor draws while an object is moved or resized. An outline is placed at its
 * own position plus Offset, with a border of BorderWidth pixels.
 */
using System.Drawing;

namespace CustomDrawing {
	public abstract class OutlineBase {
		private Point mOffset;
		private int mBorderWidth = 1;

		public Point Offset {
			get { return mOffset; }
			set { mOffset = value; }
		}


		public int BorderWidth {
			get { return mBorderWidth; }
			set { mBorderWidth = value; }
		}
	}


	public class OutlineRectangle : OutlineBase {
		private Rectangle mRect;

		public OutlineRectangle(Rectangle Value) {
			mRect = Value;
		}


		public Size Size => mRect.Size;

		public int Left => mRect.Left;

		public int Top => mRect.Top;

		public int Width => mRect.Width;

		public int Height => mRect.Height;
	}
}
