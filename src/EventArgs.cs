/*
 * Event argument types used by blocks: one carries the block, one carries a proposed size, and a
 * cancellable variant lets handlers veto a resize by setting Cancel. Another is a mouse event that
 * also records the resize mode in which the press began.
 * Below them stand the selection, user-action and port-node event arguments.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BaseBlockControls {
	public class BlockEventArgs : EventArgs {
		private BaseBlock mBlock;

		public BlockEventArgs(BaseBlock value) {
			mBlock = value;
		}


		public BaseBlock Block => mBlock;
	}


	public class BlockResizeEventArgs : EventArgs {
		private Size mSize;

		public BlockResizeEventArgs(Size Value) {
			mSize = Value;
		}


		public Size Size => mSize;
	}


	public class BlockResizeCancelEventArgs : BlockResizeEventArgs {
		private bool mbCancel;

		public BlockResizeCancelEventArgs(Size Value) : base(Value) {
		}


		public bool Cancel {
			get { return mbCancel; }
			set { mbCancel = value; }
		}
	}


	public class ResizeMouseEventArgs : MouseEventArgs {
		private ResizeMode mResizeMode;

		/// <summary>
		/// Copies the button, clicks, position and wheel delta from an existing mouse event and
		/// adds only the resize mode.
		/// </summary>
		public ResizeMouseEventArgs(ResizeMode ResizeMode, MouseEventArgs e)
			: this(ResizeMode, e.Button, e.Clicks, e.X, e.Y, e.Delta) {}

		public ResizeMouseEventArgs(ResizeMode ResizeMode, MouseButtons button, int clicks, int x, int y,
			int delta)
			: base(button, clicks, x, y, delta) {
			mResizeMode = ResizeMode;
		} // ResizeMouseEventArgs


		public ResizeMode ResizeMode => mResizeMode;
	} // ResizeMouseEventArgs


	public class SelectEventArgs : EventArgs {
		private bool mValue;

		public SelectEventArgs(bool value) {
			mValue = value;
		}


		// the requested selection state
		public bool Value => mValue;
	}


	public class SelectCancelEventArgs : SelectEventArgs {
		private bool mbCancel;

		public SelectCancelEventArgs(bool value, bool cancel) : base(value) {
			mbCancel = cancel;
		}


		public bool Cancel {
			get { return mbCancel; }
			set { mbCancel = value; }
		}
	}


	public class UserActionEventArgs : EventArgs {
		private BlockSettingChange mAction;

		public UserActionEventArgs(BlockSettingChange Action) {
			mAction = Action;
		}


		public BlockSettingChange Action => mAction;
	}


	/// <summary>
	/// Carries an input port node and its index in the port.
	/// </summary>
	public class NodeEventArgs : EventArgs {
		private InputPortNode mNode;
		private int mIndex;

		public NodeEventArgs(InputPortNode Node, int Index) {
			mNode = Node;
			mIndex = Index;
		}


		public InputPortNode Node => mNode;

		public int Index => mIndex;
	}
}
