/*
 * Test doubles: Blk_Probe is a ResultsBlock that records calls to its overrides and what
 * ProcessData read from its first input node, and it makes its protected panels and requests
 * public. Ui shows a control in a form and calls protected event methods by reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace BaseBlockControls.Tests {
	// A block as the editor's scripts define them, with its panels opened up for the tests.
	public class Blk_Probe : ResultsBlock {
		public readonly List<string> Calls = new List<string>();
		public string Setting = "a";
		public bool SetupReady = true;
		public object ProcessedData;
		public object ProcessedSettings;

		public BlockHeader Header => pnlHeader;
		public BlockPanel Client => pnlClient;
		public BlockResizer Resizer => pnlResizer;
		public InputPort Input => pnlInput;

		/// <summary>
		/// Hides the inherited ShowAboutDialog with a public one so that tests can set it; the
		/// value is kept by the base property.
		/// </summary>
		public new bool ShowAboutDialog {
			get { return base.ShowAboutDialog; }
			set { base.ShowAboutDialog = value; }
		}


		/// <summary>
		/// Changes the value that OnSaveConfig writes, then calls NotifyDataChange.
		/// </summary>
		public void ChangeSetting(string Value) {
			Setting = Value;
			NotifyDataChange();
		}


		public void RequestStop() => OnStopRequest(EventArgs.Empty);

		public void RequestScriptChange() => OnScriptChangeRequest(EventArgs.Empty);


		protected override bool OnSaveConfig(XmlDocument xmlConfig, XmlElement xmlElem) {
			// Written before the base settings, so Setting precedes them inside the block's
			// element.
			xmlElem.AppendChild(xmlConfig.CreateElement("Setting")).InnerText = Setting;
			return base.OnSaveConfig(xmlConfig, xmlElem);
		}


		public override bool CheckSetup() => SetupReady;


		public override bool ProcessData() {
			Calls.Add("ProcessData");
			// Expects input node 0 to hold data when this runs.
			ProcessedData = pnlInput.Node(0).Data.Data;
			ProcessedSettings = GetInputDataSettings(typeof(Color));
			return true;
		}


		public override void NotifyChecksFailed() => Calls.Add("NotifyChecksFailed");


		protected override void OnNodeSettingsChanged(object Sender, NodeEventArgs e) => Calls.Add("NodeSettings " + e.Index);
	}


	public static class Ui {
		// raises a control's protected OnXxx method as the toolkit would
		public static void Raise(Control Target, string Method, EventArgs e) {
			// Finds the one-parameter OnXxx declared on Control by its name; the call throws if no
			// such method exists.
			typeof(Control).GetMethod(Method, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(Target, new object[] { e });
		}


		/// <summary>
		/// A left single click at 1,1 with no wheel delta.
		/// </summary>
		public static MouseEventArgs Press => new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0);


		public static Form Show(Control Block) {
			// Puts the control at the top left of a 400 by 300 form and pumps pending messages so
			// that handles exist before a test goes on; disposing the returned form also disposes
			// the control.
			Form frm = new Form { ClientSize = new Size(400, 300), StartPosition = FormStartPosition.Manual,
				Location = new Point(0, 0) };
			frm.Controls.Add(Block);
			frm.Show();
			Application.DoEvents();
			return frm;
		}
	}
}
