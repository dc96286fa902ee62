/*
 * A scrollable panel that hosts blocks, drawn with double buffering and fully repainted on resize,
 * and able to take focus. Its one added method moves the visible area and then brings the scroll
 * bars in line with it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BaseBlockControls {
	// panel for block container
	public class BlockCanvas : Panel {
		public BlockCanvas(IContainer Container) : this() {
			Container.Add(this);
		}
		
		public BlockCanvas() {
			InitializeComponent();
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw
				| ControlStyles.Selectable | ControlStyles.UserPaint, true);
		}
		
   		private void InitializeComponent() {
   			components = new System.ComponentModel.Container();
   		}
   		
   		public void SetDisplayRectLocation(Point location)
		{
			SetDisplayRectLocation(location.X, location.Y);
			// The scroll bars are updated after the move so that they match the new display
			// position.
			AdjustFormScrollbars(true);
		}
		
		// required for container
		private System.ComponentModel.Container components;
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null ) components.Dispose();
			}
			base.Dispose(disposing);
		}
	} // BlockCanvas
}
