/*
 * A short example of the host editor's part: a canvas with one results block, a wire that sends
 * it data, a selection and a move, and the block's saved settings.
 * Run with --once to exit after it has printed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using BaseBlockControls;
using CustomDrawing;

namespace Example {
	// shows the text of the data it receives
	public class Blk_Text : ResultsBlock {
		private Label lblText = new Label { Dock = DockStyle.Fill };

		public Blk_Text() {
			pnlClient.Controls.Add(lblText);
		}


		public override bool ProcessData() {
			lblText.Text = pnlInput.Node(0).Data.Data.ToString();
			Console.WriteLine("Blk_Text shows: " + lblText.Text);
			return true;
		}
	}


	public static class Program {
		[STAThread]
		public static void Main(string[] args) {
			Form frm = new Form { Text = "BaseBlockControls example", ClientSize = new Size(400, 300) };
			BlockCanvas canvas = new BlockCanvas { Dock = DockStyle.Fill, AutoScroll = true };
			Blk_Text block = new Blk_Text { Location = new Point(20, 20), Size = new Size(160, 96) };
			canvas.Controls.Add(block);
			frm.Controls.Add(canvas);
			frm.Shown += (sender, e) => {
				OutputPortNode wire = new OutputPortNode(typeof(WireData));
				Console.WriteLine("connected: " + wire.Connect(block));
				foreach (string value in new[] { "first value", "second value" }) {
					wire.Send(new WireData(value));
					block.RefreshData();
				}
				Console.WriteLine("string wire connected: " + new OutputPortNode(typeof(string)).Connect(block)
					+ " (refused)");

				block.SetSelectState(true);
				OutlineBase outline = block.GetOutline();
				outline.Offset = new Point(40, 30);
				block.ApplyOutline(outline);
				Console.WriteLine("selected: " + block.Selected + ", moved to " + block.Location);

				XmlDocument doc = new XmlDocument();
				XmlElement elem = (XmlElement)doc.AppendChild(doc.CreateElement("Block"));
				block.SaveConfig(doc, elem);
				Console.WriteLine("settings: " + doc.OuterXml);
				if (Array.IndexOf(args, "--once") >= 0) {
					frm.Close();
				}
			};
			Application.Run(frm);
		}
	}
}
