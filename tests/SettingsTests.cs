/*
 * Checks how blocks and their input port write and read settings as XML, how a changed setting
 * becomes one UserActionOccurred entry once a snapshot exists, and how the static
 * userSettingsContainer stores values, derives block offsets, notifies listeners and resizes live
 * nodes. Tests that change the shared static container put its values back afterwards.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using NUnit.Framework;

namespace BaseBlockControls.Tests {
	public class SettingsTests {
		/// <summary>
		/// Each call makes a new document rooted at a Block element, as SaveConfig and LoadConfig
		/// take both document and element.
		/// </summary>
		private static XmlElement NewBlockElement() {
			XmlDocument doc = new XmlDocument();
			return (XmlElement)doc.AppendChild(doc.CreateElement("Block"));
		}


		[Test]
		public void SaveConfigAndLoadConfigCarryTheInputPortSettings() {
			Blk_Probe source = new Blk_Probe(), target = new Blk_Probe();
			// The limit is raised on both blocks so the source can hold three nodes and the target
			// can take the saved count.
			source.Input.NodeMaxCount = target.Input.NodeMaxCount = 3;
			source.Input.NodeCount = 3;
			XmlElement elem = NewBlockElement();
			Assert.IsTrue(source.SaveConfig(elem.OwnerDocument, elem));
			Assert.AreEqual("3", elem.SelectSingleNode("PortSettings/InputPort/NodeCount").InnerText);
			Assert.IsTrue(target.LoadConfig(elem.OwnerDocument, elem));
			Assert.AreEqual(3, target.NodeCount);
			// a node added by the load checks data types like node 0
			Assert.IsFalse(new OutputPortNode(typeof(string)).Connect(target));
			Assert.IsTrue(new OutputPortNode(typeof(WireData)).Connect(target));
		}


		[Test]
		public void LoadConfigWithoutPortSettingsFails() {
			XmlElement elem = NewBlockElement();
			Assert.IsFalse(new Blk_Probe().LoadConfig(elem.OwnerDocument, elem));
			elem.AppendChild(elem.OwnerDocument.CreateElement("PortSettings"))
				.AppendChild(elem.OwnerDocument.CreateElement("InputPort"));
			// An InputPort element with no child settings fails to load just as a missing
			// PortSettings does.
			Assert.IsFalse(new InputPort().LoadConfig(elem.OwnerDocument, (XmlElement)elem.FirstChild.FirstChild));
		}


		[Test]
		public void ChangedSettingIsRecordedOnceASnapshotExists() {
			Blk_Probe block = new Blk_Probe();
			List<BlockSettingChange> actions = new List<BlockSettingChange>();
			int changes = 0;
			block.UserActionOccurred += (s, e) => actions.Add(e.Action);
			block.DataChanged += (s, e) => changes++;
			// No snapshot exists yet, so this change raises DataChanged but records no user
			// action.
			block.ChangeSetting("b");
			Assert.AreEqual(0, actions.Count);
			XmlElement elem = NewBlockElement();
			block.SaveConfig(elem.OwnerDocument, elem);
			block.LoadConfig(elem.OwnerDocument, elem);
			block.ChangeSetting("c");
			// Three calls give three DataChanged events but only one action, from the snapshot's
			// "b" to "c".
			block.ChangeSetting("c");
			Assert.AreEqual(3, changes);
			Assert.AreEqual(1, actions.Count);
			Assert.AreSame(block, actions[0].Block);
			Assert.AreEqual("Block", actions[0].ElementName);
			Assert.AreEqual("b", actions[0].OldConfig.SelectSingleNode("Block/Setting").InnerText);
			Assert.AreEqual("c", actions[0].NewConfig.SelectSingleNode("Block/Setting").InnerText);
		}


		[Test]
		public void LoadingTheBlockTakesTheFirstSnapshot() {
			Blk_Probe block = new Blk_Probe();
			int actions = 0;
			block.UserActionOccurred += (s, e) => actions++;
			using (Ui.Show(block)) {
				// Without an explicit save and load, showing the block is expected to take the
				// snapshot, so this change yields one action.
				block.ChangeSetting("b");
			}
			Assert.AreEqual(1, actions);
		}


		[Test]
		public void UserSettingSettersStoreAndPropagate() {
			Blk_Probe block = new Blk_Probe(), disposed = new Blk_Probe();
			disposed.Dispose();
			List<string> seen = new List<string>();
			userSettingsContainer.userSettingsChangedEventHandler changed = () => seen.Add("settings");
			userSettingsContainer.refreshViewsEventHandler refresh = () => seen.Add("views");
			userSettingsContainer.userSettingsChangedEvent += changed;
			userSettingsContainer.refreshViewsEvent += refresh;
			try {
				userSettingsContainer.showLogm = true;
				Assert.IsTrue(userSettingsContainer.showLogm);
				CollectionAssert.AreEqual(new[] { "settings", "views" }, seen);
				userSettingsContainer.nodeSizem = new Size(10, 8);
				// The asserted offsets fit twice the node dimension less 12: 2 × 10 − 12 = 8, 2 ×
				// 8 − 12 = 4, and height 9 gives 6.
				Assert.AreEqual(new Size(8, 4), new Size(userSettingsContainer.blockWidthOffsetm,
					userSettingsContainer.blockHeightOffsetm));
				userSettingsContainer.nodeHeightm = 9;
				Assert.AreEqual(6, userSettingsContainer.blockHeightOffsetm);
				// The live block's node takes the new size and records NodeSettings for node 0;
				// the disposed block records nothing.
				Assert.AreEqual(new Size(10, 9), block.Input.Node(0).Size);
				Assert.Contains("NodeSettings 0", block.Calls);
				CollectionAssert.IsEmpty(disposed.Calls);
			}
			finally {
				// Restored because userSettingsContainer is static, so its values outlive this
				// test.
				userSettingsContainer.userSettingsChangedEvent -= changed;
				userSettingsContainer.refreshViewsEvent -= refresh;
				userSettingsContainer.showLogm = false;
				userSettingsContainer.nodeSizem = new Size(6, 6);
			}
		}


		[Test]
		public void UserSettingsRoundTripThroughXml() {
			XmlElement elem = NewBlockElement();
			userSettingsContainer.printModem = userSettingsContainer.printAreaOptions.AllCanvases;
			userSettingsContainer.nodeWidthm = 12;
			Assert.IsTrue(userSettingsContainer.writeCfg(elem.OwnerDocument, elem));
			userSettingsContainer.printModem = userSettingsContainer.printAreaOptions.ActiveCanvas;
			userSettingsContainer.nodeWidthm = 6;
			Assert.IsTrue(userSettingsContainer.readCfg(elem.OwnerDocument, elem));
			Assert.AreEqual(userSettingsContainer.printAreaOptions.AllCanvases, userSettingsContainer.printModem);
			Assert.AreEqual(12, userSettingsContainer.nodeWidthm);
			Assert.AreEqual(12, userSettingsContainer.blockWidthOffsetm);
			userSettingsContainer.nodeWidthm = 6;
			// Removing one written setting element makes readCfg return false.
			elem.RemoveChild(elem["showBubble"]);
			Assert.IsFalse(userSettingsContainer.readCfg(elem.OwnerDocument, elem));
			userSettingsContainer.printModem = userSettingsContainer.printAreaOptions.ActiveCanvas;
		}
	}
}
