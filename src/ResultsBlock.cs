/*
 * Runs a sink block whose single input port feeds incoming data into an overridable
 * check-then-process sequence. The constructor builds the inherited header, client and resizer
 * panels plus the input port, and routes the port's node events to private forwarders. Each
 * existing node gets a type-check delegate, and so does each node added later. When a node's data
 * changes, subscribers to the block's own node events are told first. Then, if AutoRefresh is on,
 * CheckInputData and CheckSetup decide between ProcessData and NotifyChecksFailed, and
 * OnDataRefresh runs that same gate on request. Layout follows resizes, and port configuration
 * follows XML load and save.
 */
#region

using System;

#endregion

namespace BaseBlockControls
{

    /// <summary>
    /// Abstract base class for a block that accepts input data (in the form of a WireData object),
    /// but does not have any block pin outputs...this is essentially like a result block like XYGraph
    /// from the lib script, or Scope, etc.
    /// </summary>
    /// <remarks>
    /// Inherit from this class to implement a result or sink type block, and override ProcessData
    /// to perform your custom data processing.
    /// </remarks>
    public class ResultsBlock : SignalBlock ,IBlockInput
	{

        #region class variables

        /// <summary>
        /// Used to prevent layout loops resulting from chaning the size of
        /// some of the control (e.g. the pnlInput require a certain size pnlOutline and its
        /// children controls, but changing the size of pnlInput would trigger a resize event
        /// for pnlOutline, etc.
        /// </summary>
        private bool mbResize;

        /// <summary>
        /// The collection of controls associated with this usercontrol.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Handlers attached to the public node events.
        /// </summary>
        private Input_NodeConnectEventHandler Input_NodeConnectEvent;
        /// <summary>
        /// Each of these fields backs one public event below through custom add and remove
        /// accessors. A field stays null until a handler subscribes, which is why every forwarder
        /// checks it before invoking.
        /// </summary>
        private Input_NodeDataChangeEventHandler Input_NodeDataChangeEvent;
        private Input_NodeDisconnectEventHandler Input_NodeDisconnectEvent;
        private Input_NodeMouseDownEventHandler Input_NodeMouseDownEvent;
        private Input_NodeMouseMoveEventHandler Input_NodeMouseMoveEvent;
        private Input_NodeMouseUpEventHandler Input_NodeMouseUpEvent;

        #endregion

        #region class constructor(s)

        /// <summary>
        /// Constructor, which initializes our components collection and also adds
        /// our event handlers for the panels we created in the designer.
        /// </summary>
        protected internal ResultsBlock()
        {
            //This call is required by the Windows.Forms Designer.
            this.InitializeComponent();

            //By default we can resize our layout.
            this.mbResize = true;

            //Add handlers to the controls on our block
            int i = 0;
            // This scan relies on InitializeComponent having already filled pnlOutline. Only
            // children that are BlockPanel get the shared panel handlers, and any other child is
            // skipped.
            for (; i <= this.pnlOutline.Controls.Count - 1; i++)
            {
                if (this.pnlOutline.Controls[i] is BlockPanel)
                {
                    this.AddPanelHandlers((BlockPanel)this.pnlOutline.Controls[i]);
                }
            }

            //Set the CheckDataType delegate of our input ports.
            for (i = 0; i <= this.pnlInput.NodeCount - 1; i++)
            {
                // Nodes present at construction get the delegate here, and nodes added later get
                // it in OnNodeAdd, so both places must stay in step. With the designer values
                // (NodeCount 1, minimum and maximum 1), this loop runs once, for node 0.
                this.pnlInput.Node(i).SetCheckDelegate(
                    new InputPortNode.CheckInputDataType(this.CheckInputDataType));
            }

            // Fix the look of our control
            this.Refresh();

        }
        #endregion

        #region class methods

        /// <summary>
        /// Overridden to dispose of the components held by the class.
        /// </summary>
        /// <param name="disposing">Whether or not we are disposing of managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless something assigns it, so the check keeps Dispose from
            // calling through null. base.Dispose runs in either case.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.pnlInput = new  BaseBlockControls.InputPort();
			this.pnlInput.NodeAdd += new BaseBlockControls.BlockPort.NodeAddEventHandler(this.pnlInput_NodeAdd);
			this.pnlInput.NodeConnect += new BaseBlockControls.BlockPort.NodeConnectEventHandler(this.pnlInput_NodeConnect);
			this.pnlInput.NodeDataChange += new BaseBlockControls.BlockPort.NodeDataChangeEventHandler(this.pnlInput_NodeDataChange);
			this.pnlInput.NodeDisconnect += new BaseBlockControls.BlockPort.NodeDisconnectEventHandler(this.pnlInput_NodeDisconnect);
			this.pnlInput.NodeMouseDown += new BaseBlockControls.BlockPort.NodeMouseDownEventHandler(this.pnlInput_NodeMouseDown);
			this.pnlInput.NodeMouseMove += new BaseBlockControls.BlockPort.NodeMouseMoveEventHandler(this.pnlInput_NodeMouseMove);
			this.pnlInput.NodeMouseUp += new BaseBlockControls.BlockPort.NodeMouseUpEventHandler(this.pnlInput_NodeMouseUp);
			this.pnlInput.NodeSettingsChange += new BaseBlockControls.BlockPort.NodeSettingsChangeEventHandler(this.pnlInput_NodeSettingsChange);
			this.pnlOutline.SuspendLayout();
			// 
			// pnlResizer
			// 
			this.pnlResizer.Name = "pnlResizer";
			// 
			// pnlClient
			// 
			this.pnlClient.Location = new System.Drawing.Point(0, 16);
			this.pnlClient.Name = "pnlClient";
			// 
			// pnlOutline
			// 
			this.pnlOutline.Controls.Add(this.pnlInput);
			this.pnlOutline.Name = "pnlOutline";
			this.pnlOutline.Controls.SetChildIndex(this.pnlClient, 0);
			this.pnlOutline.Controls.SetChildIndex(this.pnlResizer, 0);
			this.pnlOutline.Controls.SetChildIndex(this.pnlInput, 0);
			this.pnlOutline.Controls.SetChildIndex(this.pnlHeader, 0);
			// 
			// pnlInput
			// 
			this.pnlInput.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.pnlInput.BackColor = System.Drawing.Color.WhiteSmoke;
			this.pnlInput.ForeColor = System.Drawing.Color.Gray;
			this.pnlInput.Location = new System.Drawing.Point(0, 16);
			this.pnlInput.Name = "pnlInput";
			this.pnlInput.NodeCount = 1;
			this.pnlInput.NodeMaxCount = 1;
			this.pnlInput.NodeMinCount = 1;
			this.pnlInput.NodeSize = new System.Drawing.Size(userSettingsContainer.nodeWidthm, userSettingsContainer.nodeHeightm);
			this.pnlInput.NodeSpacing = 6;
			this.pnlInput.Size = new System.Drawing.Size(20, 80);
			this.pnlInput.TabIndex = 17;
			// 
			// pnlHeader
			// 
			this.pnlHeader.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.pnlHeader.Caption = "Results";
			this.pnlHeader.ForeColor = System.Drawing.Color.DarkRed;
			this.pnlHeader.Name = "pnlHeader";
			// 
			// ResultsBlock
			// 
			this.Name = "ResultsBlock";
			this.pnlOutline.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Implement the actions relative to a change in a user property.  Resizes the input port nodes
        /// to the node size from the user settings.
        /// </summary>
        protected override void implementUserProp()
        {
            // Hands the port the current static node size from userSettingsContainer, the same
            // source the designer code reads at construction, so a changed setting reaches blocks
            // that already exist.
            this.pnlInput.resizeNodes(new System.Drawing.Size(userSettingsContainer.nodeWidthm, userSettingsContainer.nodeHeightm));
        }

        /// <summary>
        /// Overridden to resize our internal controls when a resize is issued for the block.
        /// </summary>
        /// <param name="e">Information about the resize being performed.</param>
        protected override void OnResize(System.EventArgs e)
        {
            // To prevent resizing loops
            if (this.mbResize)
            {
                // Set the resizer appropriately.
                this.pnlResizer.Visible = this.pnlResizer.AllowResize;

                // Set the bounds for the outline container.
                this.pnlOutline.SetBounds(0, 0, this.Width, this.Height);

                // Set the bounds for the header
                this.pnlHeader.SetBounds(-1, -1, this.pnlOutline.Width, 17);

                // Set the bounds for the client region
                this.pnlInput.SetBounds(-1, 15, 17, Math.Max(this.pnlOutline.Height - 16, 0));
                // The input strip and the client each start one pixel before the previous panel
                // ends, so adjoining borders overlap. Example: a 120 by 100 block with the resizer
                // visible gives header (-1,-1,120,17) and input (-1,15,17,84). The client is then
                // left -1+17-1=15, top -1+17-1=15, width 120-16=104, height 100-24=76, and with
                // the resizer hidden the height is 100-16=84. Math.Max keeps heights at zero
                // rather than negative on very small blocks.
                this.pnlClient.SetBounds(
                    this.pnlInput.Left + this.pnlInput.Width - 1, this.pnlHeader.Top + this.pnlHeader.Height - 1,
                    this.pnlOutline.Width - 16,
                    Math.Max(this.pnlOutline.Height - (this.pnlResizer.Visible ? 24 : 16), 0));

                //  Resizer will be visible only if allowed to resize.
                if (this.pnlResizer.Visible)
                {
                    // Places the resizer strip across the client's bottom row. In the example its
                    // top is 15+76-1=90, its width is 104 and its height is 9, which takes up the
                    // 8 pixels the client gave up when 24 rather than 16 was subtracted.
                    this.pnlResizer.SetBounds(
                        this.pnlClient.Left, this.pnlClient.Top + this.pnlClient.Height - 1,
                        this.pnlClient.Width, 9);
                }
            }

            // Fix the display
            this.Invalidate();

        }

        /// <summary>
        /// Overridden to ensure that extra space is available for our input ports.
        /// </summary>
        /// <param name="e">The resize event information.</param>
        protected override void OnResizing(BlockResizeCancelEventArgs e)
        {
            // Refuses a resize that would leave the block shorter than the port's minimum height
            // plus its top offset. For example, with Top 15 (as OnResize sets it) and a MinHeight
            // of 40, any height below 55 is cancelled. base.OnResizing still runs, with Cancel
            // already set.
            if (e.Size.Height < this.pnlInput.MinHeight + this.pnlInput.Top)
            {
                e.Cancel = true;
            }
            base.OnResizing(e);
        }

        /// <summary>
        /// Called by an input port node to check a data type match.  Implement this in your child classes
        /// to perform whatever data type checks are required.
        /// </summary>
        /// <param name="Index">The node index of the port.</param>
        /// <param name="DataType">The type of data to be connected to the port.</param>
        /// <returns>Returns true if the data type is acceptable, false otherwise.</returns>
        public virtual bool CheckInputDataType(int Index, System.Type DataType)
        {
            // The == test on System.Type matches WireData exactly, so a type derived from WireData
            // is refused unless a subclass overrides this. Nodes reach this method through the
            // delegate set in the constructor and in OnNodeAdd.
            return (DataType == typeof(WireData));
        }

        /// <summary>
        /// Called after receiving a data change notification to check if all of our input ports are provided with
        /// valid data.  Implement this in your child classes where required.
        /// </summary>
        /// <returns>Returns true if all input ports are ready with valid data, false otherwise</returns>
        public virtual bool CheckInputData()
        {
            // Leaves readiness entirely to the input port, and overrides can add per-node checks.
            // This is the first test of the processing gate, and because && stops there,
            // CheckSetup is not evaluated when this returns false.
            return this.pnlInput.DataReady();
        }


        /// <summary>
        /// Return the window data settings for the specified input port node.
        /// </summary>
        /// <param name="Index">The node index of the input port node.</param>
        /// <param name="settings_type">The data type to be returned.</param>
        /// <returns>An object of the specified type or null if one could not be found.</returns>
        /// <seealso cref="GetInputDataSettings(System.Type)"/>
        protected object GetInputDataSettings(int Index, System.Type settings_type)
        {
            // An Index at or past NodeCount returns null without calling Node. For example, Index
            // 1 on the default single-node port yields null.
            if (Index < this.pnlInput.NodeCount)
            {
                return this.pnlInput.Node(Index).GetDataSettings(settings_type);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Return the window data settings for the specified input port node.
        /// </summary>
        /// <param name="settings_type">The data type to be returned.</param>
        /// <returns>An object of the specified type or null if one could not be found.</returns>
        /// <seealso cref="GetInputDataSettings(int, System.Type)"/>
        protected object GetInputDataSettings(System.Type settings_type)
        {
            // Asks each node in index order and returns the first non-null result, so when several
            // nodes hold settings of the requested type the lowest index wins. If no node matches,
            // or the port has zero nodes, the result is null.
            for (int i = 0; i <= this.pnlInput.NodeCount - 1; i++)
            {
                object setting = this.pnlInput.Node(i).GetDataSettings(settings_type);
                if (setting != null)
                {
                    return setting;
                }
            }

            return null;
        }

        /// <summary>
        /// Used to check that the block itself is setup and ready for process when input data becomes available.
        /// </summary>
        /// <returns>Always returns true for this base class, but should be overridden in child classes for
        /// specific checks.</returns>
        /// <seealso cref="CheckInputData"/>
        public virtual bool CheckSetup()
        {
            // Second test of the processing gate, evaluated only after CheckInputData has returned
            // true.
            return true;
        }

        /// <summary>
        /// Called to perform the processing of the data when the inputs are ready and valid.
        /// </summary>
        /// <returns>Return true if successful, false if data processing failed.</returns>
        public virtual bool ProcessData()
        {
            // The base version does nothing and reports success, so a sink block that does not
            // override it processes nothing. Both callers in this class discard the returned
            // value.
            return true;
        }

        /// <summary>
        /// Called when CheckInputData() or CheckSetup() fails and you chose to do an auto refresh.  Use to notify
        /// the user (with a message box or beep, etc) that the checks failed and data processing was not performed.
        /// </summary>
        public virtual void NotifyChecksFailed()
        {
        }

        /// <summary>
        /// Called when an input port adds an input node to itself.
        /// </summary>
        protected virtual void OnNodeAdd(System.Object Sender, NodeEventArgs e)
        {
            //Let the node know who it's parent is
            e.Node.SetParentBlock(this);

            //Fix our display
            this.pnlClient.Invalidate();

            //Set the CheckDataType delegate of the new node
            this.pnlInput.Node(e.Index).SetCheckDelegate(
                new InputPortNode.CheckInputDataType(this.CheckInputDataType));
        }

        /// <summary>
        /// Called by an input port node when its user settings have changed.  Implement
        /// this in child classes to (for example) update a UI based upon a change in the
        /// node's settings.
        /// </summary>
        /// <param name="Sender">The originator of this event(the node).</param>
        /// <param name="e">The event information for this port node.</param>
        protected virtual void OnNodeSettingsChanged(System.Object Sender, NodeEventArgs e)
        {
        }

        #region event handler hookups for ports

        /// <summary>
        /// Called when an input port adds an input node to itself.
        /// </summary>
        private void pnlInput_NodeAdd(System.Object Sender, NodeEventArgs e)
        {
            // Routes the port's NodeAdd through a virtual method so subclasses can extend it. An
            // override should call the base version so that the new node still gets its parent
            // block and its type-check delegate.
            this.OnNodeAdd(Sender, e);
        }

        /// <summary>
        /// Called by the input port node of our input port when connected with an output port node.
        /// </summary>
        /// <param name="Sender">The originator of this event (the node).</param>
        /// <param name="e">The event information for this port node.</param>
        private void pnlInput_NodeConnect(System.Object Sender, NodeEventArgs e)
        {
            //Fix our display
            this.pnlClient.Invalidate();

            //Call the client event handler
            if (this.Input_NodeConnectEvent != null)
            {
                // Passes this block, not the node, as the sender, and the node is reached through
                // e. The client area is invalidated before subscribers run.
                this.Input_NodeConnectEvent(this, e);
            }
        }

        /// <summary>
        /// Called when the data on our input port has changed.
        /// </summary>
        /// <param name="Sender">The originating object of this event (the port node whose data changed).</param>
        /// <param name="e">Information about the data change.</param>
        private void pnlInput_NodeDataChange(System.Object Sender, NodeEventArgs e)
        {
            // Block subscribers hear about the change before any processing starts, so their
            // handlers run ahead of ProcessData.
            if (this.Input_NodeDataChangeEvent != null)
            {
                this.Input_NodeDataChangeEvent(this, e);
            }
            // With AutoRefresh off, this method only forwards the event, and processing happens
            // only through OnDataRefresh.
            if (this.AutoRefresh)
			{
                // This is the same gate as in OnDataRefresh. CheckSetup runs only after
                // CheckInputData passes, and a failure of either check leads to NotifyChecksFailed
                // instead of ProcessData.
                if (this.CheckInputData() && this.CheckSetup())
                {
                    this.ProcessData();
                }
                else
                {
                    this.NotifyChecksFailed();
                }
            }
        }

        /// <summary>
        /// Called when our input port has been disconnected from an output port.
        /// </summary>
        /// <param name="Sender">The originating object of this event (the port node that was disconnected).</param>
        /// <param name="e">Information about the port disconnect.</param>
        private void pnlInput_NodeDisconnect(System.Object Sender, NodeEventArgs e)
        {
            //Fix our display
            this.pnlClient.Invalidate();

            //Call the client event handler
            if (this.Input_NodeDisconnectEvent != null)
            {
                // Same order as on connect: redraw the client first, then call subscribers with
                // this block as sender.
                this.Input_NodeDisconnectEvent(this, e);
            }
        }

        /// <summary>
        /// Called by the input port node of our input port when its user has clicked
        /// a mouse button.
        /// </summary>
        /// <param name="Sender">The originator of this event(the node).</param>
        /// <param name="e">The event information for this node.</param>
        private void pnlInput_NodeMouseDown(System.Object Sender, NodeEventArgs e)
        {
            // Mouse events from nodes are only forwarded, and the block takes no action of its own
            // on them.
            if (this.Input_NodeMouseDownEvent != null)
            {
                this.Input_NodeMouseDownEvent(this, e);
            }
        }

        /// <summary>
        /// Called by the input port node of our input port when its mouse has moved.
        /// </summary>
        /// <param name="Sender">The originator of this event(the node).</param>
        /// <param name="e">The event information for this node.</param>
        private void pnlInput_NodeMouseMove(System.Object Sender, NodeEventArgs e)
        {
            if (this.Input_NodeMouseMoveEvent != null)
            {
                this.Input_NodeMouseMoveEvent(this, e);
            }
        }
        /// <summary>
        /// Called by the input port node of our input port when its user has released
        /// a mouse button.
        /// </summary>
        /// <param name="Sender">The originator of this event(the node).</param>
        /// <param name="e">The event information for this node.</param>
        private void pnlInput_NodeMouseUp(System.Object Sender, NodeEventArgs e)
        {
            if (this.Input_NodeMouseUpEvent != null)
            {
                this.Input_NodeMouseUpEvent(this, e);
            }
        }

        /// <summary>
        /// Called by the input port node of our pnlInput when the user settings changed.
        /// </summary>
        /// <param name="Sender">The originator of this event(the node).</param>
        /// <param name="e">The event information for this node.</param>
        private void pnlInput_NodeSettingsChange(System.Object Sender, NodeEventArgs e)
        {
            // Forwards to the virtual hook, which is empty in this class. A settings change does
            // not trigger the processing gate.
            this.OnNodeSettingsChanged(Sender, e);
        }

        #endregion

        #region Public Events

        /// <summary>
        /// The event that notifies of a node connection.
        /// </summary>
        public event Input_NodeConnectEventHandler NodeConnect
        {
            // Each custom accessor stores handlers in its private field so the forwarders can
            // invoke it directly. Removing a handler that was never added leaves the field as it
            // was.
            add { this.Input_NodeConnectEvent += value; }
            remove { this.Input_NodeConnectEvent -= value; }
        }
        /// <summary>
        /// The event that notifies of a node data change.
        /// </summary>
        public event Input_NodeDataChangeEventHandler NodeDataChange
        {
            add { this.Input_NodeDataChangeEvent += value; }
            remove { this.Input_NodeDataChangeEvent -= value; }
        }
        /// <summary>
        /// The event that notifies of a node disconnection.
        /// </summary>
        public event Input_NodeDisconnectEventHandler NodeDisconnect
        {
            add { this.Input_NodeDisconnectEvent += value; }
            remove { this.Input_NodeDisconnectEvent -= value; }
        }
        /// <summary>
        /// The event that notifies of a node mouse down action.
        /// </summary>
        public event Input_NodeMouseDownEventHandler NodeMouseDown
        {
            add { this.Input_NodeMouseDownEvent += value; }
            remove { this.Input_NodeMouseDownEvent -= value; }
        }
        /// <summary>
        /// The event that notifies of a node mouse move action.
        /// </summary>
        public event Input_NodeMouseMoveEventHandler NodeMouseMove
        {
            add { this.Input_NodeMouseMoveEvent += value; }
            remove { this.Input_NodeMouseMoveEvent -= value; }
        }
        /// <summary>
        /// The event that notifies of a node mouse up action.
        /// </summary>
        public event Input_NodeMouseUpEventHandler NodeMouseUp
        {
            add { this.Input_NodeMouseUpEvent += value; }
            remove { this.Input_NodeMouseUpEvent -= value; }
        }

        #endregion

		#region IBlockInput Implementation

        /// <summary>
        /// Called from the port node to find an input port node available for connection.
        /// </summary>
        /// <param name="Node">The output port node to be connected.</param>
        /// <returns>Returns the index of the next availalbe input port, or -1 if one doesn't exist.</returns>
        public int CheckDataType(OutputPortNode Node)
        {
            // The interface overload without a start index searches from node 0.
            return Input_CheckDataType(Node);
        }

        /// <summary>
        /// Called from the port node to find an input port node available for connection.
        /// </summary>
        /// <param name="Node">The output port node to be connected.</param>
        /// <returns>Returns the index of the next availalbe input port, or -1 if one doesn't exist.</returns>
        public int Input_CheckDataType(OutputPortNode Node)
        {
            return Input_CheckDataType(Node, 0);
        }

        /// <summary>
        /// Called from the port node to find an input port node available for connection.  Allows
        /// you to specify a beginning index from which to search.
        /// </summary>
        /// <param name="Node">The output port node to be connected.</param>
        /// <param name="StartIndex">The node index from which to start searching (inclusve).</param>
        /// <returns>Returns the index of the next availalbe input port, or -1 if one doesn't exist.</returns>
        public int CheckDataType(OutputPortNode Node, int StartIndex)
        {
            return Input_CheckDataType(Node, StartIndex);
        }

        /// <summary>
        /// Called from the port node to find an input port node available for connection.  Allows
        /// you to specify a beginning index from which to search.
        /// </summary>
        /// <param name="Node">The output port node to be connected.</param>
        /// <param name="StartIndex">The node index from which to start searching (inclusve).</param>
        /// <returns>Returns the index of the next availalbe input port, or -1 if one doesn't exist.</returns>
        public int Input_CheckDataType(OutputPortNode Node, int StartIndex)
        {
            // Returns the first node at or after StartIndex whose Connected is false. Example:
            // with three nodes where only node 0 is connected, StartIndex 0 gives 1 and StartIndex
            // 2 gives 2. If every node from StartIndex onward is connected, or StartIndex is at or
            // past NodeCount, the result is -1.
            for (int i = StartIndex; i <= this.pnlInput.NodeCount - 1; i++)
            {
                if (!this.pnlInput.Node(i).Connected)
                {
                    return i;
                }
            }

            return -1;
        }
        /// <summary>
        /// Get a reference to the specified node in our input port.
        /// </summary>
        /// <param name="Index">The node index.</param>
        /// <returns>The input port node at the given index.</returns>
		InputPortNode IBlockInput.Node(int Index)
		{
			// Explicit interface implementation, so it is reachable only through an IBlockInput
			// reference, not through a ResultsBlock variable.
			return this.pnlInput.Node(Index);
		}

		/// <summary>
		/// Accessor for the node count on our input port (synonymous with Input_NodeCount).
		/// </summary>
		public int NodeCount
		{
			get
			{
				// Both count properties end at the same port value, so they always agree.
				return this.Input_NodeCount;
			}
		}
        /// <summary>
        /// Accessor for the node count on our input port (synonymous with NodeCount).
        /// </summary>
        public int Input_NodeCount
        {
            get
            {
                return this.pnlInput.NodeCount;
            }
        }

		#endregion

        #region ICfgXml
        #region OnLoadConfig
        /// <summary>
        /// Called before LoadConfig for performing load operations.
        /// </summary>
        protected override bool OnLoadConfig(System.Xml.XmlDocument xmlConfig, System.Xml.XmlElement xmlElem)
        {
            // Base configuration loads first. If it fails, the port settings are not read and
            // false is returned.
            if (base.OnLoadConfig(xmlConfig, xmlElem))
            {
                // A missing PortSettings element makes the indexer return null, and indexing that
                // null throws. The exception is caught and reported as false. The element names
                // must match the ones OnSaveConfig writes.
                try
                {
                    //Get our port setting data
                    System.Xml.XmlElement xmlSettings = xmlElem["PortSettings"];

                    //Load the input port's configuration
                    this.pnlInput.LoadConfig(xmlConfig, xmlSettings["InputPort"]);
                }
                catch (System.Exception)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        #endregion
        #region OnSaveConfig
        /// <summary>
        /// Called before a save methods to perform saving operations.
        /// </summary>
        protected override bool OnSaveConfig(System.Xml.XmlDocument xmlConfig, System.Xml.XmlElement xmlElem)
        {
            //Let our base class do its thing.
            base.OnSaveConfig(xmlConfig, xmlElem);

            //Save the port settings
            System.Xml.XmlElement xmlSettings = (System.Xml.XmlElement)xmlElem.AppendChild(xmlConfig.CreateElement("PortSettings"));

            //Save the port configuration
            this.pnlInput.SaveConfig(xmlConfig, (System.Xml.XmlElement)xmlSettings.AppendChild(xmlConfig.CreateElement("InputPort")));

            //return true because all is well with the world.
            return true;
        }
        #endregion
        #endregion

        /// <summary>
        /// If OnDataRefresh is not overridden in the child block, then this method will perform the checks
        /// for data and setup and then call ProcessData() or NofityChecksFailed();
        /// </summary>
        /// <param name="e">Standard EventArgs param. Not used for this implementation.</param>
        protected override void OnDataRefresh(System.EventArgs e)
        {
            // Runs the same check gate as the auto refresh path, but on request and regardless of
            // AutoRefresh. The event argument is not read.
            if (this.CheckInputData() && CheckSetup())
            {
                this.ProcessData();
            }
            else
            {
                this.NotifyChecksFailed();
            }
        }

        #region provide accessor to get_pnlInput() for libscript
        /// <summary>
        /// Provide accessor to pnlInput
        /// </summary>
        protected InputPort get_pnlInput()
        {
            return pnlInput;
        }
        #endregion
            
        /// <summary>
        /// Created and added to pnlOutline in InitializeComponent, so it exists before the
        /// constructor's loops and every later port-related member uses it.
        /// </summary>
        protected InputPort pnlInput;

		#endregion

    }
}
