/*
 * NUnit tests that drive a Blk_Probe block through its panels, selection, outline, size limits,
 * resizer, script identity and about dialog, and check the events and values it gives back. Some
 * tests show the block in a form through Ui.Show and push input by calling the protected OnXxx
 * methods through Ui.Raise. Before such input they set Cursor.Position, because the expected mouse
 * locations follow the cursor rather than the 1,1 carried by Ui.Press. The other tests work on a
 * block that is never shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CustomDrawing;
using CustomForms;
using NUnit.Framework;

namespace BaseBlockControls.Tests {
	public class BlockTests {
		/// <summary>
		/// An outline of a type other than OutlineRectangle, which ApplyOutline is expected to
		/// refuse.
		/// </summary>
		private class OtherOutline : OutlineBase {
		}


		/// <summary>
		/// Presses, moves and releases on the header and the client are expected to come out as the
		/// block's own mouse events, and passing from one panel to the other gives only one enter
		/// and one leave for the whole block.
		/// </summary>
		[Test]
		public void PanelMouseEventsBecomeTheBlocksOwn() {
			Blk_Probe block = new Blk_Probe { Location = new Point(30, 40), Size = new Size(120, 100) };
			using (Ui.Show(block)) {
				List<string> seen = new List<string>();
				block.MouseDown += (s, e) => seen.Add("down " + e.Location);
				block.MouseMove += (s, e) => seen.Add("move " + e.Location);
				block.MouseUp += (s, e) => seen.Add("up " + e.Location);
				block.MouseEnter += (s, e) => seen.Add("enter");
				block.MouseLeave += (s, e) => seen.Add("leave");
				Cursor.Position = block.PointToScreen(new Point(10, 20));
				Ui.Raise(block.Header, "OnMouseEnter", EventArgs.Empty);
				Ui.Raise(block.Header, "OnMouseDown", Ui.Press);
				Ui.Raise(block.Header, "OnMouseLeave", EventArgs.Empty);
				Ui.Raise(block.Client, "OnMouseEnter", EventArgs.Empty);
				Ui.Raise(block.Client, "OnMouseMove", Ui.Press);
				Ui.Raise(block.Client, "OnMouseUp", Ui.Press);
				// The header's leave stays silent while the cursor is still over the block; only
				// after the cursor is moved out to 200,200 does the client's leave become the
				// block's leave.
				Cursor.Position = block.PointToScreen(new Point(200, 200));
				Ui.Raise(block.Client, "OnMouseLeave", EventArgs.Empty);
				CollectionAssert.AreEqual(new[] { "enter", "down {X=10,Y=20}", "move {X=10,Y=20}",
					"up {X=10,Y=20}", "leave" }, seen);
			}
		}


		[Test]
		public void SelectionAsksChangingThenRaisesChanged() {
			Blk_Probe block = new Blk_Probe();
			List<string> seen = new List<string>();
			bool cancel = true;
			// The first request is cancelled, so Selected stays false and no Changed follows;
			// asking again for a state already set raises nothing, which is why three calls give
			// two changing entries.
			block.SelectChanging += (s, e) => { seen.Add("changing " + e.Value); e.Cancel = cancel; };
			block.SelectChanged += (s, e) => seen.Add("changed " + e.Value);
			block.SetSelectState(true);
			Assert.IsFalse(block.Selected);
			cancel = false;
			block.SetSelectState(true);
			block.SetSelectState(true);
			Assert.IsTrue(block.Selected);
			CollectionAssert.AreEqual(new[] { "changing True", "changing True", "changed True" }, seen);
		}


		[Test]
		public void SelectListKeepsTheSelectableEntriesInOrder() {
			Blk_Probe first = new Blk_Probe(), second = new Blk_Probe();
			// SelectList is expected to drop the string and keep the two blocks in their order.
			MoveList items = new MoveList { first, "not selectable", second };
			SelectList list = new SelectList(items);
			Assert.AreEqual(2, list.Count);
			Assert.AreSame(first, list[0]);
			Assert.AreSame(second, list[1]);
		}


		[Test]
		public void DrawOutlineDrawsInTheSelectColor() {
			Blk_Probe block = new Blk_Probe { Location = new Point(10, 10), SelectColor = Color.Red };
			using (Bitmap bmp = new Bitmap(200, 200))
			using (Graphics gr = Graphics.FromImage(bmp)) {
				Assert.IsTrue(block.DrawOutline(gr));
				// A new Bitmap starts fully transparent, so 0 at 50,50 means nothing was drawn
				// inside, while the left edge at x 10 is drawn red.
				Assert.AreEqual(Color.Red.ToArgb(), bmp.GetPixel(10, 50).ToArgb());
				Assert.AreEqual(0, bmp.GetPixel(50, 50).ToArgb());
			}
		}


		[Test]
		public void OutlineMovesAndResizesTheBlock() {
			Blk_Probe block = new Blk_Probe { Location = new Point(40, 60), Size = new Size(120, 100) };
			OutlineRectangle outline = (OutlineRectangle)block.GetOutline();
			Assert.AreEqual(block.Bounds, new Rectangle(outline.Left, outline.Top, outline.Width, outline.Height));
			// The outline copies the block's bounds and has a 2-pixel border; with Offset 8,0
			// applied, the block moves from 40,60 to 48,60 and keeps its size.
			Assert.AreEqual(2, outline.BorderWidth);
			outline.Offset = new Point(8, 0);
			Assert.IsTrue(block.ApplyOutline(outline));
			Assert.AreEqual(new Rectangle(48, 60, 120, 100), block.Bounds);

			List<Size> asked = new List<Size>();
			// Each new size goes through Resizing first; the handler cancels widths above 200, so
			// 150x120 is applied with location 0,0, and the 250-wide outline is refused and leaves
			// the bounds unchanged.
			block.Resizing += (s, e) => { asked.Add(e.Size); e.Cancel = e.Size.Width > 200; };
			Assert.IsTrue(block.ApplyOutline(new OutlineRectangle(new Rectangle(0, 0, 150, 120))));
			Assert.IsFalse(block.ApplyOutline(new OutlineRectangle(new Rectangle(5, 5, 250, 120))));
			CollectionAssert.AreEqual(new[] { new Size(150, 120), new Size(250, 120) }, asked);
			Assert.AreEqual(new Rectangle(0, 0, 150, 120), block.Bounds);
			Assert.IsFalse(block.ApplyOutline(new OtherOutline()));
		}


		[Test]
		public void ResultsBlockRefusesAHeightBelowItsInputPort() {
			Blk_Probe block = new Blk_Probe { Size = new Size(120, 100) };
			// The least height is the input port's top plus the height its column of nodes needs;
			// one pixel less is refused, and that exact value is applied.
			int least = block.Input.MinHeight + block.Input.Top;
			Assert.IsFalse(block.ApplyOutline(new OutlineRectangle(new Rectangle(0, 0, 120, least - 1))));
			Assert.IsTrue(block.ApplyOutline(new OutlineRectangle(new Rectangle(0, 0, 120, least))));
			Assert.AreEqual(least, block.Height);
		}


		[Test]
		public void IntersectsWithTestsMovedAndResizedBounds() {
			Blk_Probe block = new Blk_Probe { Location = new Point(10, 20), Size = new Size(100, 100) };
			// The target starts at x 112, past the block's right edge at 110; shifting by 5,-5 or
			// widening to 105 both move that edge to 115, so both hit.
			Rectangle target = new Rectangle(112, 20, 10, 10);
			Assert.IsFalse(block.IntersectsWith(target));
			Assert.IsTrue(block.IntersectsWith(target, new Point(5, -5)));
			Assert.IsTrue(block.IntersectsWith(target, new Size(105, 100)));
		}


		[Test]
		public void SizeLimitsFollowTheResizer() {
			Blk_Probe block = new Blk_Probe();
			Assert.AreEqual(new Size(96, 96), block.MinSize);
			block.Resizer.MaxBlockWidth = -1;
			block.Resizer.MaxBlockHeight = 200;
			Assert.AreEqual(new Size(96, 200), block.MaxSize);
			// Minimum limits of 120 and 300 are expected to come back as 96 wide and 200 high, no
			// larger than the maximum in force.
			block.Resizer.MinBlockHeight = 300;
			block.Resizer.MinBlockWidth = 120;
			Assert.AreEqual(new Size(96, 200), block.MinSize);
		}


		[Test]
		public void ResizerPressIsRaisedOnlyWhileResizeIsAllowed() {
			Blk_Probe block = new Blk_Probe { Location = new Point(30, 40), Size = new Size(120, 100) };
			using (Ui.Show(block)) {
				List<string> seen = new List<string>();
				block.ResizerMouseDown += (s, e) => seen.Add(e.ResizeMode + " " + e.Location);
				Cursor.Position = block.PointToScreen(new Point(50, 95));
				// The first press is expected to raise nothing and leave ResizeMode at None; after
				// AllowResize is set, the press arrives as Vertical at the cursor point 50,95.
				Ui.Raise(block.Resizer, "OnMouseDown", Ui.Press);
				Assert.AreEqual(ResizeMode.None, block.ResizeMode);
				block.Resizer.AllowResize = true;
				Ui.Raise(block.Resizer, "OnMouseDown", Ui.Press);
				CollectionAssert.AreEqual(new[] { "Vertical {X=50,Y=95}" }, seen);
				Assert.AreEqual(ResizeMode.Vertical, block.ResizeMode);
			}
		}


		[Test]
		public void ScriptIdentityAndRequests() {
			Blk_Probe block = new Blk_Probe();
			// Probe is expected for Blk_Probe and SignalBlock for SignalBlock; ScriptName and Name
			// are expected to be the same value, and so are Description and ScriptDescription.
			Assert.AreEqual("Probe", block.BaseScriptName);
			Assert.AreEqual("SignalBlock", new SignalBlock().BaseScriptName);
			block.Name = "probe 1";
			Assert.AreEqual("probe 1", block.ScriptName);
			block.ScriptName = "probe 2";
			Assert.AreEqual("probe 2", block.Name);
			block.Description = "a probe";
			Assert.AreEqual("a probe", block.ScriptDescription);
			List<string> seen = new List<string>();
			block.StopRequest += (s, e) => seen.Add("stop");
			block.ScriptChangeRequest += (s, e) => seen.Add("script");
			block.RequestStop();
			block.RequestScriptChange();
			CollectionAssert.AreEqual(new[] { "stop", "script" }, seen);
		}


		[Test]
		public void HeaderDoubleClickOpensTheAboutDialog() {
			Blk_Probe block = new Blk_Probe { ScriptName = "probe 1", Description = "a probe" };
			using (Ui.Show(block))
			using (Timer timer = new Timer { Interval = 100 }) {
				List<string> shown = new List<string>();
				// ShowDialog blocks the test, so this timer, ticking inside the dialog's message
				// loop, reads the label and presses OK; it walks a copy of OpenForms because that
				// collection can change as the dialog closes.
				timer.Tick += (s, e) => {
					foreach (Form frm in new System.Collections.ArrayList(Application.OpenForms)) {
						if (frm is BlockAboutForm) {
							shown.Add(frm.Controls["lblInfo"].Text);
							((Button)frm.Controls["btnOK"]).PerformClick();
						}
					}
				};
				timer.Start();
				Ui.Raise(block.Header, "OnDoubleClick", EventArgs.Empty);
				// With ShowAboutDialog off, the second double-click opens nothing, so exactly one
				// text is recorded.
				block.ShowAboutDialog = false;
				Ui.Raise(block.Header, "OnDoubleClick", EventArgs.Empty);
				CollectionAssert.AreEqual(new[] { "Block: Probe\nName: probe 1\na probe" }, shown);
			}
		}
	}
}
