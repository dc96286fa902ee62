/*
 * A block with a caption header along its top and a client panel for its content, both inside the
 * outline panel. A double-click on the header opens the block's about dialog when
 * ShowAboutDialog is on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BaseBlockControls {
	public class SignalBlock : BaseBlock {
		protected BlockHeader pnlHeader;
		protected BlockPanel pnlClient;

		public SignalBlock() {
			InitializeComponent();
		}


		private void InitializeComponent() {
			pnlHeader = new BlockHeader();
			pnlClient = new BlockPanel();
			pnlOutline.SuspendLayout();
			// 
			// pnlHeader
			// 
			pnlHeader.BorderStyle = BorderStyle.FixedSingle;
			pnlHeader.Location = new Point(-1, -1);
			pnlHeader.Name = "pnlHeader";
			pnlHeader.Size = new Size(96, 17);
			pnlHeader.DoubleClick += new EventHandler(pnlHeader_DoubleClick);
			// 
			// pnlClient
			// 
			pnlClient.BackColor = Color.White;
			pnlClient.BorderStyle = BorderStyle.FixedSingle;
			pnlClient.Location = new Point(-1, 15);
			pnlClient.Name = "pnlClient";
			pnlClient.Size = new Size(96, 74);
			pnlOutline.Controls.Add(pnlHeader);
			pnlOutline.Controls.Add(pnlClient);
			pnlOutline.ResumeLayout(false);
		}


		private void pnlHeader_DoubleClick(object Sender, EventArgs e) {
			if (ShowAboutDialog) {
				using (Form frm = GetAboutForm()) {
					frm.ShowDialog(this);
				}
			}
		}
	} // SignalBlock
}
