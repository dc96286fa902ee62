/*
 * The strip along a block's bottom edge. It holds the block's size limits and the resize mode
 * and step, raises a Changed event when a limit is set, and, while AllowResize is on, turns a
 * mouse press into ResizerMouseDown with its resize mode.
 */
using System;
using System.Windows.Forms;

namespace BaseBlockControls {
	public class BlockResizer : Panel {
		public delegate void ResizerMouseDownEventHandler(object Sender, ResizeMouseEventArgs e);

		public delegate void MaxHeightChangedEventHandler(object Sender, EventArgs e);

		public delegate void MaxWidthChangedEventHandler(object Sender, EventArgs e);

		public delegate void MinHeightChangedEventHandler(object Sender, EventArgs e);

		public delegate void MinWidthChangedEventHandler(object Sender, EventArgs e);

		public event ResizerMouseDownEventHandler ResizerMouseDown;
		public event MaxHeightChangedEventHandler MaxHeightChanged;
		public event MaxWidthChangedEventHandler MaxWidthChanged;
		public event MinHeightChangedEventHandler MinHeightChanged;
		public event MinWidthChangedEventHandler MinWidthChanged;

		private bool mAllowResize = true;
		private int mMaxBlockWidth = -1;
		private int mMaxBlockHeight = -1;
		private int mMinBlockWidth;
		private int mMinBlockHeight;
		private ResizeMode mResizeMode = ResizeMode.Vertical;
		private int mResizeStepSize = 1;

		public bool AllowResize {
			get { return mAllowResize; }
			set { mAllowResize = value; }
		}


		public int MaxBlockWidth {
			get { return mMaxBlockWidth; }
			set {
				mMaxBlockWidth = value;
				MaxWidthChanged?.Invoke(this, EventArgs.Empty);
			}
		}


		public int MaxBlockHeight {
			get { return mMaxBlockHeight; }
			set {
				mMaxBlockHeight = value;
				MaxHeightChanged?.Invoke(this, EventArgs.Empty);
			}
		}


		public int MinBlockWidth {
			get { return mMinBlockWidth; }
			set {
				mMinBlockWidth = value;
				MinWidthChanged?.Invoke(this, EventArgs.Empty);
			}
		}


		public int MinBlockHeight {
			get { return mMinBlockHeight; }
			set {
				mMinBlockHeight = value;
				MinHeightChanged?.Invoke(this, EventArgs.Empty);
			}
		}


		public ResizeMode ResizeMode {
			get { return mResizeMode; }
			set { mResizeMode = value; }
		}


		// the step in pixels that the host snaps a resize to
		public int ResizeStepSize {
			get { return mResizeStepSize; }
			set { mResizeStepSize = value; }
		}


		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			if (mAllowResize) {
				ResizerMouseDown?.Invoke(this, new ResizeMouseEventArgs(mResizeMode, e));
			}
		}
	} // BlockResizer
}
