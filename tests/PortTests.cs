/*
 * Drives a Blk_Probe input port through OutputPortNode wires and checks what the block records and
 * raises: the RefreshData check gate, the AutoRefresh switch, connect, data and disconnect events,
 * type and capacity checks, a call from a worker thread, and forwarded node mouse events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace BaseBlockControls.Tests {
	public class PortTests {
		[Test]
		public void RefreshDataRunsTheCheckGate() {
			Blk_Probe block = new Blk_Probe();
			OutputPortNode wire = new OutputPortNode(typeof(WireData));
			// With nothing connected the checks fail; the Send below adds no call because
			// AutoRefresh is still off.
			block.RefreshData();
			wire.Connect(block);
			wire.Send(new WireData("x"));
			// Data alone is not enough: SetupReady false still fails the checks, and only true
			// reaches ProcessData.
			block.SetupReady = false;
			block.RefreshData();
			block.SetupReady = true;
			block.RefreshData();
			CollectionAssert.AreEqual(new[] { "NotifyChecksFailed", "NotifyChecksFailed", "ProcessData" }, block.Calls);
		}


		[Test]
		public void NotifyRefreshDataQueuesItsWorkFromAnotherThread() {
			Blk_Probe block = new Blk_Probe();
			using (Ui.Show(block)) {
				Exception error = null;
				Thread other = new Thread(() => {
					try {
						block.NotifyRefreshData();
					}
					catch (Exception e) {
						error = e;
					}
				});
				other.Start();
				// the UI thread is busy here, so the call returns only if it does not wait for it
				Assert.IsTrue(other.Join(5000));
				Assert.IsNull(error);
				// Pumps messages so any work NotifyRefreshData queued runs before the form is
				// disposed.
				Application.DoEvents();
			}
		}


		[Test]
		public void OutputNodeFeedsTheResultsBlock() {
			Blk_Probe block = new Blk_Probe();
			List<string> seen = new List<string>();
			// Appending the comparison gives "True" only when the sender is the block, so "connect
			// 0True" checks index and sender at once.
			block.NodeConnect += (s, e) => seen.Add("connect " + e.Index + (s == block));
			block.NodeDataChange += (s, e) => seen.Add("data " + e.Node.Data.Data);
			block.NodeDisconnect += (s, e) => seen.Add("disconnect " + e.Index);
			OutputPortNode wire = new OutputPortNode(typeof(WireData));
			Assert.IsTrue(wire.Connect(block));
			// With AutoRefresh off, NodeDataChange still fires with "x" but nothing is processed.
			wire.Send(new WireData("x", "text settings", Color.Red));
			Assert.AreEqual(0, block.Calls.Count);
			block.AutoRefresh = true;
			wire.Send(new WireData("y", Color.Blue));
			Assert.AreEqual("y", block.ProcessedData);
			Assert.AreEqual(Color.Blue, block.ProcessedSettings);
			wire.Disconnect();
			Assert.IsFalse(block.Input.Node(0).Connected);
			CollectionAssert.AreEqual(new[] { "connect 0True", "data x", "data y", "disconnect 0" }, seen);
		}


		[Test]
		public void ConnectRefusesOtherDataTypesAndAFullPort() {
			Blk_Probe block = new Blk_Probe();
			// Index 1 gets -1, as does the index-free check at the end once node 0 holds a wire.
			Assert.AreEqual(-1, block.CheckDataType(new OutputPortNode(typeof(WireData)), 1));
			Assert.IsFalse(new OutputPortNode(typeof(string)).Connect(block));
			Assert.IsFalse(block.Input.Node(0).Connected);
			Assert.IsTrue(new OutputPortNode(typeof(WireData)).Connect(block));
			Assert.IsFalse(new OutputPortNode(typeof(WireData)).Connect(block));
			Assert.AreEqual(-1, block.CheckDataType(new OutputPortNode(typeof(WireData))));
		}


		[Test]
		public void NodeMouseEventsReachTheBlock() {
			Blk_Probe block = new Blk_Probe();
			List<string> seen = new List<string>();
			block.NodeMouseDown += (s, e) => seen.Add("down " + e.Index);
			block.NodeMouseMove += (s, e) => seen.Add("move " + e.Index);
			block.NodeMouseUp += (s, e) => seen.Add("up " + e.Index);
			InputPortNode node = ((IBlockInput)block).Node(0);
			Ui.Raise(node, "OnMouseDown", Ui.Press);
			Ui.Raise(node, "OnMouseMove", Ui.Press);
			Ui.Raise(node, "OnMouseUp", Ui.Press);
			// Each node event reaches the block's matching event with the node index 0.
			CollectionAssert.AreEqual(new[] { "down 0", "move 0", "up 0" }, seen);
			Assert.AreSame(block, node.ParentBlock);
		}
	}
}
