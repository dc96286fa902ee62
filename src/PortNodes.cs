/*
 * The ends of a wire between blocks. An OutputPortNode, held by a source block, connects to the
 * first free node of a block's input (IBlockInput) when that node's check delegate accepts the
 * data type it carries. Sending WireData hands it to each connected input node, which raises
 * NodeDataChange through its port; connect and disconnect are raised the same way.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BaseBlockControls {
	public delegate void Input_NodeConnectEventHandler(object Sender, NodeEventArgs e);

	public delegate void Input_NodeDataChangeEventHandler(object Sender, NodeEventArgs e);

	public delegate void Input_NodeDisconnectEventHandler(object Sender, NodeEventArgs e);

	public delegate void Input_NodeMouseDownEventHandler(object Sender, NodeEventArgs e);

	public delegate void Input_NodeMouseMoveEventHandler(object Sender, NodeEventArgs e);

	public delegate void Input_NodeMouseUpEventHandler(object Sender, NodeEventArgs e);


	public interface IBlockInput {
		// the index of a free node for the output node, or -1
		int CheckDataType(OutputPortNode Node);

		int CheckDataType(OutputPortNode Node, int StartIndex);

		InputPortNode Node(int Index);

		int NodeCount { get; }
	}


	/// <summary>
	/// The data carried on a wire, with the settings objects that describe it.
	/// </summary>
	public class WireData {
		private object mData;
		private object[] mSettings;

		public WireData(object Data, params object[] Settings) {
			mData = Data;
			mSettings = Settings;
		}


		public object Data => mData;


		// the first settings object of the given type, or null
		public object GetDataSettings(Type SettingsType) {
			foreach (object setting in mSettings) {
				if (SettingsType.IsInstanceOfType(setting)) {
					return setting;
				}
			}
			return null;
		}
	} // WireData


	public class InputPortNode : Control {
		public delegate bool CheckInputDataType(int Index, Type DataType);

		private BlockPort mPort;
		private CheckInputDataType mCheckDelegate;
		private BaseBlock mParentBlock;
		private OutputPortNode mSource;
		private WireData mData;

		internal InputPortNode(BlockPort Port) {
			mPort = Port;
			SetStyle(ControlStyles.ResizeRedraw, true);
		}


		public void SetCheckDelegate(CheckInputDataType Check) {
			mCheckDelegate = Check;
		}


		public void SetParentBlock(BaseBlock Block) {
			mParentBlock = Block;
		}


		public BaseBlock ParentBlock => mParentBlock;

		public bool Connected => mSource != null;

		public WireData Data => mData;


		public object GetDataSettings(Type SettingsType) {
			return mData?.GetDataSettings(SettingsType);
		}


		// a node takes one wire, and only of a type its check delegate accepts
		internal bool Connect(OutputPortNode Source) {
			if (Connected || (mCheckDelegate != null && !mCheckDelegate(mPort.IndexOf(this), Source.DataType))) {
				return false;
			}
			mSource = Source;
			Invalidate();
			mPort.OnNodeConnect(this);
			return true;
		}


		internal void SetData(WireData Data) {
			mData = Data;
			mPort.OnNodeDataChange(this);
		}


		internal void Disconnect() {
			if (mSource != null) {
				mSource.Remove(this);
				mSource = null;
				mData = null;
				Invalidate();
				mPort.OnNodeDisconnect(this);
			}
		}


		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			using (Brush brush = new SolidBrush(Connected ? ForeColor : BackColor))
			using (Pen pen = new Pen(ForeColor)) {
				e.Graphics.FillRectangle(brush, 0, 0, Width - 1, Height - 1);
				e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
			}
		}


		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			mPort.OnNodeMouseDown(this);
		}


		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			mPort.OnNodeMouseMove(this);
		}


		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			mPort.OnNodeMouseUp(this);
		}
	} // InputPortNode


	public class OutputPortNode {
		private Type mDataType;
		private List<InputPortNode> mTargets = new List<InputPortNode>();

		public OutputPortNode(Type DataType) {
			mDataType = DataType;
		}


		// the type of data this node sends
		public Type DataType => mDataType;


		/// <summary>
		/// Connects to the first free node of the block that accepts this node's data type.
		/// </summary>
		/// <returns>false when the block has no such node.</returns>
		public bool Connect(IBlockInput Block) {
			int index = Block.CheckDataType(this);
			if (index < 0 || !Block.Node(index).Connect(this)) {
				return false;
			}
			mTargets.Add(Block.Node(index));
			return true;
		}


		public void Send(WireData Data) {
			foreach (InputPortNode node in mTargets.ToArray()) {
				node.SetData(Data);
			}
		}


		public void Disconnect() {
			foreach (InputPortNode node in mTargets.ToArray()) {
				node.Disconnect();
			}
		}


		internal void Remove(InputPortNode Node) {
			mTargets.Remove(Node);
		}
	} // OutputPortNode
}
