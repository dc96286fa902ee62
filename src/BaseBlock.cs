/*
 * A base user control for a diagram block: an outline panel with a resizer strip along its bottom
 * edge. Mouse events from the panels and the resizer are raised again as the block's own events,
 * with positions in block coordinates. Settings are written through the overridable OnSaveConfig
 * into a snapshot XML document. NotifyDataChange takes a new snapshot and, if its XML differs from
 * the previous one, raises UserActionOccurred with both snapshots, then raises DataChanged.
 * Selection and size changes go through cancellable Changing events before they are applied.
 */
using System;
using RALDAREN.Scripting;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using CustomForms;
using CustomDrawing;
using DataTypes;

namespace BaseBlockControls {
	public class BaseBlock : UserControl, IConfigLoad, IConfigSave, ISelectableObject,
		IMoveableObject, IResizeableObject, IStatusNotifier, IUserActionProvider, IScriptable {
		public delegate void DataChangedEventHandler(object Sender, EventArgs e);

		public delegate void DataRefreshedEventHandler(object Sender, EventArgs e);

		// mouse interaction does not seem to be very stable,
		// so this is a little safety
		protected enum MouseState {
			Normal,
			Moving,
			Resizing
		}

		public delegate void ResizerMouseDownEventHandler(object Sender, ResizeMouseEventArgs e);

		public delegate void ResizingEventHandler(object Sender, BlockResizeCancelEventArgs e);

		public delegate void StopRequestEventHandler(object Sender, EventArgs e);

		#region EventDefs

		public event EventHandler ScriptChangeRequest;

		// notifies the form of a data change in this block
		public event DataChangedEventHandler DataChanged;
		// notifies the form of a data refresh in this block
		public event DataRefreshedEventHandler DataRefreshed;

		// mouse event handling on the resizer
		public event ResizerMouseDownEventHandler ResizerMouseDown;
		// notifies parent canvas
		public event ResizingEventHandler Resizing;

		public event SelectChangedEventHandler SelectChanged;
		public event SelectChangingEventHandler SelectChanging;

		public event StopRequestEventHandler StopRequest;

		public event UserActionOccurredEventHandler UserActionOccurred;

		#endregion

		#region Data members

		private bool mShowAboutDialog = true;

		/// <summary>
		/// Size limits copied from the resizer. When the minimum is clamped, a maximum of zero or
		/// below (the designer sets -1) counts as no upper bound.
		/// </summary>
		private Size mMaxSize;

		private Size mMinSize;

		private bool mRefreshed;

		private bool mSelected;
		// controls if we refresh block data automatically during idle time!
		private bool mAutoRefresh;
		// interface link for status update communication
		private IStatusNotify mStatusNotify;
		private Color mSelectColor;

		/// <summary>
		/// A delegate for _NotifyRefreshData, built once in the constructor so that
		/// NotifyRefreshData can queue it with BeginInvoke.
		/// </summary>
		private MethodInvoker mRefreshBinder;

		// the resize mode of the block
		private ResizeMode mResizeMode;
		/// <summary>
		/// Snapshot of the block's settings, written by StoreConfig and compared by
		/// NotifyDataChange. mMyElem is its root Block element, and its name goes into the
		/// setting-change record.
		/// </summary>
		private XmlDocument mMyConfig;
		private XmlElement mMyElem;

		/// <summary>
		/// _base_scr_name is set once from GetBaseScriptName. _scr_name starts as a copy of it and
		/// can be changed later through ScriptName or Name.
		/// </summary>
		private string _base_scr_name;
		private string _scr_name;
		private string _scr_desc;

		/// <summary>
		/// Tracks whether the pointer is over any of the block's panels, so moving from one panel
		/// to another raises MouseEnter only once.
		/// </summary>
		private bool mMouseOver;
		#endregion

		#region Windows generated code

		private System.ComponentModel.Container components;
		protected BlockResizer pnlResizer;
		protected BlockPanel pnlOutline;

		#endregion


		/// <summary>
		/// Limits and cursor are read after InitializeComponent, because the resizer does not exist
		/// before then. With the designer's AllowResize set to false, the cursor falls back to the
		/// block's own cursor. GetBaseScriptName is virtual and called here, so a derived override
		/// runs before the derived constructor body. The subscription is to an event on the
		/// userSettingsContainer type itself, not on an instance.
		/// </summary>
		public BaseBlock() {
			mSelectColor = Color.LightBlue;
			mRefreshBinder = _NotifyRefreshData;
			InitializeComponent();
			pnlResizer.Cursor = pnlResizer.AllowResize ? Cursors.SizeNS : Cursor;
			mMaxSize = new Size(pnlResizer.MaxBlockWidth, pnlResizer.MaxBlockHeight);
			mMinSize = new Size(pnlResizer.MinBlockWidth, pnlResizer.MinBlockHeight);
			_SetBaseScriptName(GetBaseScriptName());
			_scr_name = BaseScriptName;
			_scr_desc = "(Description not provided)";
			userSettingsContainer.userSettingsChangedEvent += new userSettingsContainer.userSettingsChangedEventHandler(implementUserProp);
		}


		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			userSettingsContainer.userSettingsChangedEvent -= new userSettingsContainer.userSettingsChangedEventHandler(implementUserProp);
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			pnlResizer = new BlockResizer();
			pnlResizer.ResizerMouseDown += new BlockResizer.ResizerMouseDownEventHandler(pnlResizer_ResizerMouseDown);
			pnlResizer.MaxHeightChanged += new BlockResizer.MaxHeightChangedEventHandler(pnlResizer_MaxSizeChanged);
			pnlResizer.MaxWidthChanged += new BlockResizer.MaxWidthChangedEventHandler(pnlResizer_MaxSizeChanged);
			pnlResizer.MinHeightChanged += new BlockResizer.MinHeightChangedEventHandler(pnlResizer_MinSizeChanged);
			pnlResizer.MinWidthChanged += new BlockResizer.MinWidthChangedEventHandler(pnlResizer_MinSizeChanged);
			pnlOutline = new BlockPanel();
			pnlOutline.SuspendLayout();
			SuspendLayout();
			// 
			// pnlResizer
			// 
			pnlResizer.AllowResize = false;
			pnlResizer.Anchor = AnchorStyles.None;
			pnlResizer.BackColor = Color.WhiteSmoke;
			pnlResizer.Cursor = Cursors.SizeNS;
			pnlResizer.ForeColor = Color.WhiteSmoke;
			pnlResizer.Location = new Point(0, 88);
			pnlResizer.MaxBlockHeight = -1;
			pnlResizer.MaxBlockWidth = -1;
			pnlResizer.MinBlockHeight = 96;
			pnlResizer.MinBlockWidth = 96;
			pnlResizer.Name = "pnlResizer";
			pnlResizer.ResizeMode = ResizeMode.Vertical;
			pnlResizer.ResizeStepSize = 16;
			pnlResizer.Size = new Size(96, 8);
			pnlResizer.TabIndex = 15;
			// 
			// pnlOutline
			// 
			pnlOutline.Anchor = AnchorStyles.None;
			pnlOutline.BorderStyle = BorderStyle.FixedSingle;
			pnlOutline.Controls.Add(pnlResizer);
			pnlOutline.Location = new Point(0, 0);
			pnlOutline.Name = "pnlOutline";
			pnlOutline.Size = new Size(96, 96);
			pnlOutline.TabIndex = 16;
			// 
			// CanvasItemBase
			// 
			Controls.Add(pnlOutline);
			Name = "CanvasItemBase";
			Size = new Size(96 + userSettingsContainer.blockWidthOffsetm, 96 + userSettingsContainer.blockHeightOffsetm);
			pnlOutline.ResumeLayout(false);
			ResumeLayout(false);
		} //InitializeComponent

		#endregion


		protected internal bool ShowAboutDialog {
			get { return mShowAboutDialog; }
			set { mShowAboutDialog = value; }
		}


		// ReSharper disable once ConvertPropertyToExpressionBody
		// designer disables me.
		internal bool AutoRefresh {
			get { return mAutoRefresh; }
			set { mAutoRefresh = value; }
		}


		// ReSharper disable once ConvertPropertyToExpressionBody
		// designer disables me.
		internal bool Refreshed {
			get { return mRefreshed; }
			set { mRefreshed = value; }
		}


		internal bool AllowResize => pnlResizer.AllowResize;


		/// <summary>
		/// Receives the refresh data message from the current block script.
		/// </summary>
		/// <remarks>Simply forwards to _NotifyRefreshData.</remarks>
		public void NotifyRefreshData() {
			// BeginInvoke queues the work on the thread that owns the control's handle and returns
			// before _NotifyRefreshData runs. This lets a script call it from another thread.
			BeginInvoke(mRefreshBinder);
		}


		/// <summary>
		/// Cause the current block script to refresh its data.
		/// </summary>
		private void _NotifyRefreshData() {
			// Validation runs only while a child control has focus, which commits an edit in
			// progress through its validating events. With no active control, nothing happens.
			if (ActiveControl != null) {
				Validate();
			}
		}

		public void RefreshData() {
			OnDataRefresh(new EventArgs());
		}


		/// <summary>
		/// Raise the DataChanged event.
		/// </summary>
		/// <remarks>
		/// This method is protected, allowing for a derived class
		/// to raise the event.
		/// </remarks>
		protected void NotifyDataChange() {
			// The previous snapshot is kept before StoreConfig replaces it. A user action is
			// raised only when a previous snapshot exists and its XML text differs from the new
			// one. Before OnLoad or LoadConfig, oldConfig is null, so only DataChanged fires.
			// DataChanged is raised even when nothing differs.
			var oldConfig = mMyConfig;
			StoreConfig();
			if (oldConfig != null && !oldConfig.InnerXml.Equals(mMyConfig.InnerXml) &&
				UserActionOccurred != null) {
				UserActionOccurred(this, new UserActionEventArgs(new BlockSettingChange(this, oldConfig,
					mMyConfig, mMyElem.Name)));
			}
			OnDataChanged(new EventArgs());
		}


		/// <summary>
		/// Called when NotifyDataChange (or derived) is called, which allows a
		/// block to inform the canvas that the data has been changed and therefor
		/// a refresh may be needed.
		/// </summary>
		/// <param name="e">Standard Event Args.</param>
		protected virtual void OnDataChanged(EventArgs e) {
			if (DataChanged != null) {
				DataChanged(this, e);
			}
		}


		/// <summary>
		/// Called when this block receives a data refresh event.
		/// </summary>
		/// <remarks>This event is expected to update the block based upon retrieved data.</remarks>
		/// <param name="e">Standard Event Args.</param>
		protected virtual void OnDataRefresh(EventArgs e) {
			if (DataRefreshed != null) {
				DataRefreshed(this, e);
			}
		}


		/// <summary>
		/// Our event handler for changes in the size
		/// </summary>
		/// <param name="e">Standard Event Args.</param>
		protected override void OnResize(EventArgs e) {
			// Keeps the resizer as a strip at the bottom of the outline's client area. With the
			// 96x96 bordered outline (client area 94x94), the bounds are (-1, 86, 94, 9).
			pnlResizer.SetBounds(-1, pnlOutline.ClientSize.Height - 8, pnlOutline.ClientSize.Width, 9);
			base.OnResize(e);
		}


		/// <summary>
		/// The block's event handler for a pending resize.  This is mostly
		/// a wrapper around Resizing
		/// </summary>
		/// <param name="e">The event argument which reveals information about this pending resize.</param>
		protected virtual void OnResizing(BlockResizeCancelEventArgs e) {
			// If Cancel is already set on entry, handlers are not asked. A handler that sets
			// Cancel stops the pending resize for the caller.
			if (!e.Cancel && Resizing != null) {
				Resizing(this, e);
			}
		}


		/// <summary>
		/// Our event handler for a block requesting system stop.
		/// </summary>
		/// <param name="e">Standard EventArgs</param>
		protected virtual void OnStopRequest(EventArgs e) {
			if (StopRequest != null) {
				StopRequest(this, e);
			}
		}


		private void OnResizerMouseDown(ResizeMouseEventArgs e) {
			if (ResizerMouseDown != null) {
				ResizerMouseDown(this, e);
			}
		} // OnResizerMouseDown


		// get the block's notification of a resizer mouse-down event(as defined by multiple blocks!)
		private void pnlResizer_ResizerMouseDown(object sender, ResizeMouseEventArgs e) {
			// Swaps the resizer-relative coordinates for the current cursor position in block
			// coordinates. It records which resize mode started, then focuses the resizer before
			// raising the event again.
			var position = PointToClient(MousePosition);
			var eNewArgs = new ResizeMouseEventArgs(e.ResizeMode,
				e.Button,
				e.Clicks,
				position.X,
				position.Y,
				e.Delta);
			mResizeMode = e.ResizeMode;
			((Panel)sender).Select();
			OnResizerMouseDown(eNewArgs);
		}


		// gets the display panels NotifyBlockBase event message
		protected void PanelMouseDown(object Sender, MouseEventArgs e) {
			// Like the other panel handlers, this rebuilds the event with the cursor position in
			// block coordinates, because the panel's own coordinates are relative to the panel.
			Point Position = PointToClient(MousePosition);
			MouseEventArgs eNewArgs = new MouseEventArgs(e.Button, e.Clicks, Position.X, Position.Y, e.Delta);
			((Panel)Sender).Select();
			OnMouseDown(eNewArgs);
		} // PanelMouseDown


		protected void PanelMouseEnter(object Sender, EventArgs e) {
			// Only the first panel entered raises MouseEnter. Later entries see the flag already
			// set.
			if (!mMouseOver) {
				mMouseOver = true;
				OnMouseEnter(e);
			}
		} // PanelMouseEnter


		protected void PanelMouseLeave(object Sender, EventArgs e) {
			// MouseLeave is suppressed only when the pointer is still inside the display rectangle
			// and the flag is set, meaning it moved between panels. Otherwise the flag is cleared
			// and MouseLeave is raised.
			if (!(DisplayRectangle.Contains(PointToClient(MousePosition)) && mMouseOver)) {
				mMouseOver = false;
				OnMouseLeave(e);
			}
		} // PanelMouseLeave


		protected void PanelMouseMove(object Sender, MouseEventArgs e) {
			Point Position = PointToClient(MousePosition);
			MouseEventArgs eNewArgs = new MouseEventArgs(e.Button, e.Clicks, Position.X, Position.Y, e.Delta);
			OnMouseMove(eNewArgs);
		} // PanelMouseMove


		protected void PanelMouseUp(object Sender, MouseEventArgs e) {
			Point Position = PointToClient(MousePosition);
			MouseEventArgs eNewArgs = new MouseEventArgs(e.Button, e.Clicks, Position.X, Position.Y, e.Delta);
			OnMouseUp(eNewArgs);
		} // PanelMouseUp


		/// <summary>
		/// Derived blocks call this for each display panel so its mouse activity appears as the
		/// block's own. Calling it twice for one panel attaches each handler twice.
		/// </summary>
		protected void AddPanelHandlers(BlockPanel Pn) {
			Pn.BlockMouseDown += PanelMouseDown;
			Pn.MouseEnter += PanelMouseEnter;
			Pn.MouseLeave += PanelMouseLeave;
			Pn.BlockMouseMove += PanelMouseMove;
			Pn.BlockMouseUp += PanelMouseUp;
		} // AddPanelHandlers


		/// <summary>
		/// Create a dialog to show more info about the block
		/// </summary>
		/// <returns>The completed form.</returns>
		protected virtual Form GetAboutForm() {
			return new BlockAboutForm(this);
		} // GetAboutForm


		// set the configuration
		private void StoreConfig() {
			// A new document is built on every call instead of clearing the old one, so the
			// previous snapshot held by NotifyDataChange stays intact for the change record.
			mMyConfig = new XmlDocument();
			mMyConfig.AppendChild(mMyConfig.CreateXmlDeclaration("1.0", "", ""));
			mMyElem = (XmlElement)mMyConfig.AppendChild(mMyConfig.CreateElement("Block"));
			SaveConfig(mMyConfig, mMyElem);
		} // StoreConfig


		// the load configuration operation
		public bool LoadConfig(XmlDocument xmlConfig, XmlElement xmlElem) {
			// The derived load runs first, then a fresh snapshot is taken so later changes are
			// compared against the loaded settings. The snapshot is taken even when OnLoadConfig
			// returns false.
			var ret = OnLoadConfig(xmlConfig, xmlElem);
			StoreConfig();
			return ret;
		}


		// a wrapper function to load block configuration
		protected virtual bool OnLoadConfig(XmlDocument xmlConfig, XmlElement xmlElem) {
			return true;
		}


		// the save configuration function
		public bool SaveConfig(XmlDocument xmlConfig, XmlElement xmlElem) {
			return OnSaveConfig(xmlConfig, xmlElem);
		} // SaveConfig


		// a wrapper function to save block configuration
		protected virtual bool OnSaveConfig(XmlDocument xmlConfig, XmlElement xmlElem) {
			// The base writes nothing, so unless this is overridden every snapshot is an empty
			// Block element and no user action is ever raised.
			return true;
		}


		// INTERFACE ISelectableObject
		public bool Selected => mSelected;


		/// <summary>
		/// Setting the current value raises nothing. SelectChanging gets the requested state; a
		/// handler that sets Cancel leaves the state as it was and suppresses SelectChanged.
		/// </summary>
		public void SetSelectState(bool Value) {
			// if the value is different, raise some events!
			if (mSelected != Value) {
				SelectCancelEventArgs ea = new SelectCancelEventArgs(Value,
					false); // Block is passed automatically via Sender.
				OnSelectChanging(ea);
				if (!(ea.Cancel)) {
					mSelected = Value;
					OnSelectChanged(ea);
				}
			}
		} // SetSelectState


		protected virtual void OnScriptChangeRequest(EventArgs e) {
			ScriptChangeRequest?.Invoke(this, e);
		}


		protected virtual void OnSelectChanged(SelectEventArgs e) {
			if (SelectChanged != null) {
				SelectChanged(this, e);
			}
		} // OnSelectChanged


		protected virtual void OnSelectChanging(SelectCancelEventArgs e) {
			if (SelectChanging != null) {
				SelectChanging(this, e);
			}
		} // OnSelectChanging


		public Color SelectColor {
			get { return mSelectColor; }
			set { mSelectColor = value; }
		} // SelectColor


		// INTERFACE IMoveableObject
		public bool DrawsOutline => true;


		// override to define other drawn points
		public bool DrawOutline(Graphics Gr) {
			// Draws a 4-pixel rectangle in the selection color at Bounds, which is given in the
			// parent's client coordinates.
			using (Pen pen = new Pen(mSelectColor, 4)) {
				Gr.DrawRectangle(pen, Bounds);
			}
			return true;
		}


		public bool IntersectsWith(Rectangle Rect) {
			return Bounds.IntersectsWith(Rect);
		} // IntersectsWith(Rectangle)


		public bool IntersectsWith(Rectangle Rect, Point Offset) {
			// Tests the block shifted by Offset at its current size. For example, Left 10 and Top
			// 20 with offset (5, -5) test a rectangle whose corner is at (15, 15).
			Rectangle NewRect = new Rectangle(new Point(Left + Offset.X, Top + Offset.Y), Size);
			return NewRect.IntersectsWith(Rect);
		} // IntersectsWith(Rectangle, Point)


		public bool IntersectsWith(Rectangle Rect, Size NewSize) {
			// Tests the block at its current location but with the proposed size.
			Rectangle NewRect = new Rectangle(Location, NewSize);
			return NewRect.IntersectsWith(Rect);
		} // IntersectsWith(Rectangle, Size)


		public bool ApplyOutline(OutlineBase Value) {
			// Only rectangle outlines are applied; any other outline type returns false and leaves
			// the block unchanged. A size change first passes through OnResizing, where it can be
			// cancelled, while a pure move skips that step. The position is the outline's corner
			// plus its Offset, so an outline at (40, 60) with offset (8, 0) places the block at
			// (48, 60).
			if (Value is OutlineRectangle) {
				OutlineRectangle ORect = (OutlineRectangle)Value;
				if (!ORect.Size.Equals(Size)) {
					BlockResizeCancelEventArgs ea = new BlockResizeCancelEventArgs(ORect.Size);
					OnResizing(ea);
					if (ea.Cancel) {
						return false;
					}
				}
				SetBounds(ORect.Left + Value.Offset.X, ORect.Top + Value.Offset.Y, ORect.Width,
					ORect.Height);
				return true;
			}
			return false;
		} // ApplyOutline


		public OutlineBase GetOutline() {
			// The outline starts at the current bounds with a border width of 2.
			OutlineBase Ret = new OutlineRectangle(Bounds);
			Ret.BorderWidth = 2;
			return Ret;
		} // GetOutline


		// INTERFACE IResizeableObject
		public Size MaxSize => mMaxSize;


		public Size MinSize => mMinSize;


		// Recalculate Size and notify
		private void pnlResizer_MaxSizeChanged(object Sender, EventArgs e) {
			// Each maximum is raised to at least the current minimum. With a resizer maximum width
			// of -1 and a minimum of 96, the stored maximum width becomes 96.
			mMaxSize = new Size(Math.Max(pnlResizer.MaxBlockWidth, mMinSize.Width),
				Math.Max(pnlResizer.MaxBlockHeight, mMinSize.Height));
		}


		// Recalculate size and notify
		private void pnlResizer_MinSizeChanged(object Sender, EventArgs e) {
			// The minimum is clamped to the maximum only when the maximum is positive. A maximum
			// height of 80 with a resizer minimum of 96 gives 80, while a maximum of -1 leaves 96.
			var MinHeight = mMaxSize.Height > 0 ? Math.Min(pnlResizer.MinBlockHeight, mMaxSize.Height) : pnlResizer.MinBlockHeight;
			var MinWidth = mMaxSize.Width > 0 ? Math.Min(pnlResizer.MinBlockWidth, mMaxSize.Width) : pnlResizer.MinBlockWidth;
			mMinSize = new Size(MinWidth, MinHeight);
		}


		// IUIObject
		public void SetNotify(IStatusNotify obj) {
			mStatusNotify = obj;
		}


		public IStatusNotify StatusNotify => mStatusNotify;


		public ResizeMode ResizeMode => mResizeMode;


		protected override void OnLoad(EventArgs e) {
			// Takes the first snapshot when the control loads, giving NotifyDataChange a baseline
			// to compare against.
			StoreConfig();
			base.OnLoad(e);
		}


		/// <summary>
		/// Empty hook that derived blocks can override.
		/// </summary>
		protected internal virtual void NotifyRemove() {}


		/// <summary>
		/// Runs whenever the user settings change, through the constructor's subscription. The base
		/// does nothing.
		/// </summary>
		protected virtual void implementUserProp() { }

		public string Description {
			get { return ScriptDescription; }
			set { ScriptDescription = value; }
		}

		public string ScriptDescription {
			get { return _scr_desc; }
			set { _scr_desc = value; }
		}

		/// <summary>
		/// Hides Control.Name and maps to ScriptName, while code holding the block as a Control
		/// still sees Control.Name. The Name set in InitializeComponent lands in _scr_name, and the
		/// constructor then overwrites it with BaseScriptName.
		/// </summary>
		public string Name {
			get { return ScriptName; }
			set { ScriptName = value; }
		}

		public string ScriptName {
			get { return _scr_name; }
			set { _scr_name = value; }
		}

		// ReSharper disable once ConvertPropertyToExpressionBody
		// Can't, because disabled by the designer.
		public string BaseScriptName {
			get { return _base_scr_name; }
		}

		protected void _SetBaseScriptName(string value) {
			_base_scr_name = value;
		}

		/// <summary>
		/// Uses the runtime type name with everything up to and including the first underscore
		/// removed. For example, Blk_Filter gives Filter, and a name without an underscore is
		/// returned whole.
		/// </summary>
		protected virtual string GetBaseScriptName() {
			var block_name = GetType().Name;
			int ln = block_name.IndexOf("_");
			if (ln > -1) {
				return block_name.Remove(0, ln + 1);
			}
			return block_name;
		}

		protected BlockPanel get_pnlOutline() {
			return pnlOutline;
		}

		protected BlockResizer get_pnlResizer() {
			return pnlResizer;
		}
	} // BaseBlock
}
