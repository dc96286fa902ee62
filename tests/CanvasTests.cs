/*
 * Shows a scrolling BlockCanvas in a form and checks that SetDisplayRectLocation moves its display
 * rectangle, scroll position and child block together.
 */
using System.Drawing;
using System.Windows.Forms;
using NUnit.Framework;

namespace BaseBlockControls.Tests {
	public class CanvasTests {
		[Test]
		public void SetDisplayRectLocationScrollsTheView() {
			using (Form frm = new Form()) {
				BlockCanvas canvas = new BlockCanvas { AutoScroll = true, Size = new Size(200, 150) };
				Blk_Probe block = new Blk_Probe { Location = new Point(500, 400) };
				canvas.Controls.Add(block);
				frm.Controls.Add(canvas);
				frm.Show();
				canvas.SetDisplayRectLocation(new Point(-300, -250));
				Application.DoEvents();
				Assert.AreEqual(new Point(-300, -250), canvas.DisplayRectangle.Location);
				Assert.AreEqual(new Point(-300, -250), canvas.AutoScrollPosition);
				Assert.IsTrue(canvas.HorizontalScroll.Visible && canvas.VerticalScroll.Visible);
				// Child locations are relative to the scrolled view: 500 - 300 = 200 and 400 - 250
				// = 150.
				Assert.AreEqual(new Point(200, 150), block.Location);
			}
		}
	}
}
