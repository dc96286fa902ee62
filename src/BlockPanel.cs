/*
 * The panels a block is built from. A BlockPanel raises its mouse presses, moves and releases
 * again as BlockMouseDown, BlockMouseMove and BlockMouseUp, which the block subscribes to through
 * AddPanelHandlers. A BlockHeader is such a panel that paints a caption.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BaseBlockControls {
	public class BlockPanel : Panel {
		public event MouseEventHandler BlockMouseDown;
		public event MouseEventHandler BlockMouseMove;
		public event MouseEventHandler BlockMouseUp;

		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			BlockMouseDown?.Invoke(this, e);
		}


		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			BlockMouseMove?.Invoke(this, e);
		}


		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			BlockMouseUp?.Invoke(this, e);
		}
	} // BlockPanel


	public class BlockHeader : BlockPanel {
		private string mCaption = "";

		public BlockHeader() {
			SetStyle(ControlStyles.ResizeRedraw, true);
		}


		public string Caption {
			get { return mCaption; }
			set {
				mCaption = value;
				Invalidate();
			}
		}


		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			using (Brush brush = new SolidBrush(ForeColor)) {
				e.Graphics.DrawString(mCaption, Font, brush, 2, 1);
			}
		}
	} // BlockHeader
}
