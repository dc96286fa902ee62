/*
 * A small dialog that tells about a block: the name its type gives, the name it is known by and
 * its description, closed with an OK button.
 */
using System.Drawing;
using System.Windows.Forms;
using BaseBlockControls;

namespace CustomForms {
	public class BlockAboutForm : Form {
		public BlockAboutForm(BaseBlock Block) {
			Label lblInfo = new Label();
			Button btnOK = new Button();
			lblInfo.Location = new Point(12, 12);
			lblInfo.Size = new Size(268, 72);
			lblInfo.Name = "lblInfo";
			lblInfo.Text = "Block: " + Block.BaseScriptName + "\nName: " + Block.ScriptName + "\n" +
				Block.Description;
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point(205, 92);
			btnOK.Name = "btnOK";
			btnOK.Text = "OK";
			Controls.Add(lblInfo);
			Controls.Add(btnOK);
			AcceptButton = btnOK;
			CancelButton = btnOK;
			ClientSize = new Size(292, 124);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "About " + Block.ScriptName;
		}
	}
}
