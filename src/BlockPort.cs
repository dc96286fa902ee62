/*
 * A strip on a block that holds its connection nodes in a column. Setting NodeCount adds or
 * removes nodes within NodeMinCount and NodeMaxCount and raises NodeAdd for each node added. The
 * nodes raise their connect, data, disconnect, mouse and settings events through the port, with
 * the node as sender. The node count is the port's own setting in the block's XML.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DataTypes;

namespace BaseBlockControls {
	public class BlockPort : Control, IConfigLoad, IConfigSave {
		public delegate void NodeAddEventHandler(object Sender, NodeEventArgs e);

		public delegate void NodeConnectEventHandler(object Sender, NodeEventArgs e);

		public delegate void NodeDataChangeEventHandler(object Sender, NodeEventArgs e);

		public delegate void NodeDisconnectEventHandler(object Sender, NodeEventArgs e);

		public delegate void NodeMouseDownEventHandler(object Sender, NodeEventArgs e);

		public delegate void NodeMouseMoveEventHandler(object Sender, NodeEventArgs e);

		public delegate void NodeMouseUpEventHandler(object Sender, NodeEventArgs e);

		public delegate void NodeSettingsChangeEventHandler(object Sender, NodeEventArgs e);

		public event NodeAddEventHandler NodeAdd;
		public event NodeConnectEventHandler NodeConnect;
		public event NodeDataChangeEventHandler NodeDataChange;
		public event NodeDisconnectEventHandler NodeDisconnect;
		public event NodeMouseDownEventHandler NodeMouseDown;
		public event NodeMouseMoveEventHandler NodeMouseMove;
		public event NodeMouseUpEventHandler NodeMouseUp;
		public event NodeSettingsChangeEventHandler NodeSettingsChange;

		protected readonly List<InputPortNode> mNodes = new List<InputPortNode>();
		private int mNodeMaxCount = int.MaxValue;
		private int mNodeMinCount;
		private Size mNodeSize = new Size(6, 6);
		private int mNodeSpacing = 6;

		public int NodeCount {
			get { return mNodes.Count; }
			set {
				int count = Math.Max(mNodeMinCount, Math.Min(value, mNodeMaxCount));
				while (mNodes.Count > count) {
					InputPortNode node = mNodes[mNodes.Count - 1];
					node.Disconnect();
					mNodes.Remove(node);
					Controls.Remove(node);
					node.Dispose();
				}
				while (mNodes.Count < count) {
					InputPortNode node = new InputPortNode(this);
					node.Size = mNodeSize;
					mNodes.Add(node);
					Controls.Add(node);
					LayoutNodes();
					NodeAdd?.Invoke(this, Args(node));
				}
			}
		}


		// setting a limit brings the node count within it
		public int NodeMaxCount {
			get { return mNodeMaxCount; }
			set {
				mNodeMaxCount = value;
				NodeCount = NodeCount;
			}
		}


		public int NodeMinCount {
			get { return mNodeMinCount; }
			set {
				mNodeMinCount = value;
				NodeCount = NodeCount;
			}
		}


		public Size NodeSize {
			get { return mNodeSize; }
			set {
				mNodeSize = value;
				foreach (InputPortNode node in mNodes) {
					node.Size = value;
				}
				LayoutNodes();
			}
		}


		public int NodeSpacing {
			get { return mNodeSpacing; }
			set {
				mNodeSpacing = value;
				LayoutNodes();
			}
		}


		// the height that the column of nodes needs, spacing above, between and below them
		public int MinHeight => mNodeSpacing + mNodes.Count * (mNodeSize.Height + mNodeSpacing);


		/// <summary>
		/// Takes a new node size from the user settings; each node then reports a settings change.
		/// </summary>
		public void resizeNodes(Size Value) {
			NodeSize = Value;
			foreach (InputPortNode node in mNodes.ToArray()) {
				NodeSettingsChange?.Invoke(node, Args(node));
			}
		}


		public bool LoadConfig(XmlDocument xmlConfig, XmlElement xmlElem) {
			try {
				NodeCount = Convert.ToInt32(xmlElem["NodeCount"].FirstChild.Value);
			}
			catch (Exception) {
				return false;
			}
			return true;
		}


		public bool SaveConfig(XmlDocument xmlConfig, XmlElement xmlElem) {
			xmlElem.AppendChild(xmlConfig.CreateElement("NodeCount"))
				.AppendChild(xmlConfig.CreateTextNode(NodeCount.ToString()));
			return true;
		}


		protected override void OnResize(EventArgs e) {
			LayoutNodes();
			base.OnResize(e);
		}


		private void LayoutNodes() {
			for (int i = 0; i < mNodes.Count; i++) {
				mNodes[i].Location = new Point((Width - mNodeSize.Width) / 2,
					mNodeSpacing + i * (mNodeSize.Height + mNodeSpacing));
			}
		}


		private NodeEventArgs Args(InputPortNode Node) {
			return new NodeEventArgs(Node, mNodes.IndexOf(Node));
		}


		internal int IndexOf(InputPortNode Node) {
			return mNodes.IndexOf(Node);
		}


		internal void OnNodeConnect(InputPortNode Node) {
			NodeConnect?.Invoke(Node, Args(Node));
		}


		internal void OnNodeDataChange(InputPortNode Node) {
			NodeDataChange?.Invoke(Node, Args(Node));
		}


		internal void OnNodeDisconnect(InputPortNode Node) {
			NodeDisconnect?.Invoke(Node, Args(Node));
		}


		internal void OnNodeMouseDown(InputPortNode Node) {
			NodeMouseDown?.Invoke(Node, Args(Node));
		}


		internal void OnNodeMouseMove(InputPortNode Node) {
			NodeMouseMove?.Invoke(Node, Args(Node));
		}


		internal void OnNodeMouseUp(InputPortNode Node) {
			NodeMouseUp?.Invoke(Node, Args(Node));
		}
	} // BlockPort


	public class InputPort : BlockPort {
		public InputPortNode Node(int Index) {
			return mNodes[Index];
		}


		// true when every node is connected and holds data
		public bool DataReady() {
			return mNodes.TrueForAll(node => node.Connected && node.Data != null);
		}
	} // InputPort
}
