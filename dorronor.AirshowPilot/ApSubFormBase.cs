/*
 * Base user control for sub-forms that fills its parent with a header label, an optional context
 * grid and four tool strips for navigation, functions, filters and selection. Derived forms move
 * items from their own tool strips into the shared strips through the Add methods, and each source
 * strip is then hidden. Checking a selection button adds its function and filter items, shows its
 * functional control and rebuilds the header; unchecking reverses this. The main form is found
 * through the top-level FormBackground and handles messages and the back button. A base color set
 * on the control is pushed down to the inner panel, the strips and the context grid.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System;
using sz.UI;

namespace dorronor.AirshowPilot
{
    internal partial class ApSubFormBase : UserControl
    {
        #region Class Members
        /// <summary>
        /// Also serves as the DefaultValue of ApShowContext, so the designer and the constructor
        /// agree on the starting state.
        /// </summary>
        private const bool DefShowContext = false;
        /// <summary>
        /// Starts as Transparent, so setting ApBaseColor to Transparent before any other color
        /// raises no change.
        /// </summary>
        private Color baseColor = Color.Transparent;
        /// <summary>
        /// Header text as set, kept apart from the combined text that labelHeader may show; in the
        /// combined form it is looked up through MsgMgr.
        /// </summary>
        private string headerTextBasic = string.Empty;
        private bool showContext;
        #endregion Class Members

        #region Construction
        public ApSubFormBase()
        {
            // Must come first, since every following line touches controls that
            // InitializeComponent creates.
            InitializeComponent();

            ApShowContext = DefShowContext;
            AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Transparent;
            this.Dock = DockStyle.Fill;
            this.DoubleBuffered = true;

            // One static renderer instance is shared by the strips of every sub-form.
            toolStripSelection.Renderer = Renderer;
            toolStripFunction.Renderer = Renderer;
            toolStripNavigation.Renderer = Renderer;
            toolStripFilter.Renderer = Renderer;
        }

        #endregion Construction

        #region ToolStrip-Handling
        protected void AddSelectiveItems(ToolStrip pToolStrip)
        {
            // The items are copied to an array first because adding an item to another ToolStrip
            // takes it out of its current owner, which would change the collection being moved.
            ToolStripItem[] items = new ToolStripItem[pToolStrip.Items.Count];
            pToolStrip.Items.CopyTo(items, 0);
            ApToolStripButtonSelect[] buttons = items.Cast<ApToolStripButtonSelect>().ToArray();

            AddToolStripItems(toolStripSelection, items);
            // The source strip is empty after the move, so it is hidden.
            pToolStrip.Visible = false;

            foreach (ToolStripItem item in items)
            {
                ToolStripButton button = item as ToolStripButton;
                // Only ToolStripButton items get the toggle handler; other item types are moved
                // but react to nothing.
                if (button != null)
                {
                    button.CheckedChanged += new EventHandler(selectionButton_CheckedChanged);
                }
            }
        }

        private void selectionButton_CheckedChanged(object sender, EventArgs e)
        {
            // The handler is also reachable from plain ToolStripButtons, which are ignored here.
            ApToolStripButtonSelect btnToggle = sender as ApToolStripButtonSelect;
            if (btnToggle == null)
            {
                return;
            }

            // Layout of the function and filter strips is held back while several items are added
            // or removed, and is resumed after the header update.
            Control[] controls = new Control[] { toolStripFunction, toolStripFilter };
            foreach (Control control in controls)
            {
                control.SuspendLayout();
            }

            // Each of the three parts is optional; a button without function items, filter items
            // or a control only changes the header.
            if (btnToggle.FunctionalItems != null)
            {
                if (btnToggle.Checked)
                {
                    AddFunctionalItems(btnToggle.FunctionalItems);
                }
                else
                {
                    RemoveFunctionalItems(btnToggle.FunctionalItems);
                }
            }

            if (btnToggle.FilterItems != null)
            {
                if (btnToggle.Checked)
                {
                    AddFilterItems(btnToggle.FilterItems);
                }
                else
                {
                    RemoveFilterItems(btnToggle.FilterItems);
                }
            }

            if (btnToggle.ApFunctionalControl != null)
            {
                if (btnToggle.Checked)
                {
                    btnToggle.ApFunctionalControl.Show();
                }
                else
                {
                    btnToggle.ApFunctionalControl.Hide();
                }
            }

            // The header is recomputed for a checked and an unchecked button alike.
            SetCompoundHeader();

            foreach (Control control in controls)
            {
                control.ResumeLayout();
            }

            if (this.FormMain != null)
            {
                this.FormMain.HideMessage();
            }
        }

        private void SetCompoundHeader()
        {
            // Only the first checked selection button is used; if several are checked, the later
            // ones don't reach the header.
            ApToolStripButtonSelect btnChecked = toolStripSelection.Items.
                OfType<ApToolStripButtonSelect>().Where(btn => btn.Checked).
                FirstOrDefault();

            // With a checked button the header is built from the "099CompoundHeader" message,
            // filled with the looked-up base header and the button's tooltip; with none,
            // headerTextBasic is shown as stored.
            this.labelHeader.Text = (btnChecked != null)
                ? MsgMgr.getMsg("099CompoundHeader", MsgMgr.getMsg(headerTextBasic), btnChecked.ToolTipText)
                : headerTextBasic;
        }

        protected void AddFunctionalItems(ToolStrip pToolStrip)
        {
            ToolStripItem[] items = new ToolStripItem[pToolStrip.Items.Count];
            pToolStrip.Items.CopyTo(items, 0);

            AddToolStripItems(toolStripFunction, items);
            pToolStrip.Visible = false;
        }

        protected void AddFunctionalItems(ToolStripItem[] pItems)
        {
            AddToolStripItems(toolStripFunction, pItems);
        }

        protected void AddFilterItems(ToolStrip pToolStrip)
        {
            ToolStripItem[] items = new ToolStripItem[pToolStrip.Items.Count];
            pToolStrip.Items.CopyTo(items, 0);

            AddToolStripItems(toolStripFilter, items);
            pToolStrip.Visible = false;
        }

        protected void AddFilterItems(ToolStripItem[] pItems)
        {
            AddToolStripItems(toolStripFilter, pItems);
        }

        /// <summary>
        /// Adding always ends with a visibility update, so a strip that was hidden while empty
        /// reappears.
        /// </summary>
        private static void AddToolStripItems(ToolStrip pStrip, ToolStripItem[] pItems)
        {
            pStrip.Items.AddRange(pItems);
            SetToolStripVisibilty(pStrip);
        }

        protected void RemoveFunctionalItems(ToolStripItem[] pItems)
        {
            foreach (ToolStripItem item in pItems)
            {
                toolStripFunction.Items.Remove(item);
            }
            // A strip emptied by the removals is hidden again and leaves the tab order.
            SetToolStripVisibilty(toolStripFunction);
        }

        protected void RemoveFilterItems(ToolStripItem[] pItems)
        {
            foreach (ToolStripItem item in pItems)
            {
                toolStripFilter.Items.Remove(item);
            }
            SetToolStripVisibilty(toolStripFilter);
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            this.FormMain.RemoveForm(this);
        }

        private void SetToolStripsVisibilty()
        {
            ToolStrip[] strips = new ToolStrip[] { toolStripNavigation, toolStripFunction, toolStripFilter, toolStripSelection };
            for (int i = 0; i < strips.Length; i++)
            {
                SetToolStripVisibilty(strips[i]);
            }
        }

        /// <summary>
        /// TabStop follows visibility so focus never moves into a hidden strip.
        /// </summary>
        private static void SetToolStripVisibilty(ToolStrip pToolStrip)
        {
            pToolStrip.Visible = pToolStrip.Items.Count > 0;
            pToolStrip.TabStop = pToolStrip.Visible;
        }
        #endregion ToolStrip-Handling

        protected virtual void OnBaseColorChanged(EventArgs e)
        {
            // panelContextInner has a one-pixel padding around the grid, so this color shows as a
            // frame around the context.
            panelContextInner.BackColor = this.ApBaseColor;
            toolStripNavigation.ApButtonBaseColor = this.ApBaseColor;
            toolStripFunction.ApButtonBaseColor = this.ApBaseColor;
            toolStripFilter.ApButtonBaseColor = this.ApBaseColor;
            toolStripSelection.ApButtonBaseColor = this.ApBaseColor;
            dataGridViewContext.ApBaseColor = this.ApBaseColor;
        }

        #region MsgBox
        protected void ShowMessage(string pMessageText, MessageBoxIcon pIcon)
        {
            if (this.FormMain != null)
            {
                this.FormMain.ShowMessage(pMessageText, pIcon);
            }
        }
        protected DialogResult ShowQuestion(string pMessageText)
        {
            // Without a main form no question is shown and Cancel is returned.
            DialogResult res = DialogResult.Cancel;
            if (this.FormMain != null)
            {
                res = this.FormMain.ShowQuestion(pMessageText);
            }

            return res;
        }
        protected void HideMessage()
        {
            if (this.FormMain != null)
            {
                this.FormMain.HideMessage();
            }
        }
        #endregion


        protected void ResetFilter()
        {
            // The base FilterCombos returns null, so this does nothing unless a derived form
            // overrides it.
            if (this.FilterCombos == null)
            {
                return;
            }

            foreach (ApToolStripComboBoxForIcons combo in this.FilterCombos)
            {
                // Combos without entries are skipped, since setting SelectedIndex 0 on an empty
                // list is out of range.
                if (combo.Items.Count > 0)
                {
                    combo.SelectedIndex = 0;
                }
            }
        }

        #region ApSubFormBase-Overrides
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Runs each time the control becomes visible at run time, since the number of visible
            // sub-forms may have changed in between.
            if (!this.DesignMode && this.Visible)
            {
                // Back is only possible when another sub-form lies below; with one visible
                // sub-form the button is disabled, with two it is enabled.
                this.buttonBack.Enabled = (this.FormMain.NrSubFormsVisible > 1);
                SetToolStripsVisibilty();
                // Must follow SetToolStripsVisibilty, which would otherwise set TabStop from the
                // item count; a strip with only a disabled back button should not take focus.
                this.toolStripNavigation.TabStop = this.buttonBack.Enabled;
            }
        }
        #endregion ApSubFormBase-Overrides

        #region AirShowPilot-Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Description("Text in der Überschriftszeile")]
        public string ApHeaderText
        {
            get
            {
                return this.headerTextBasic;
            }
            set
            {
                this.headerTextBasic = value;
                // The header label is rebuilt at once, keeping any combined text from a checked
                // selection button.
                SetCompoundHeader();
            }
        }

        [DefaultValue(DefShowContext)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Description("Kennzeichen, ob der Kontext unter dem Header angezeigt wird")]
        public bool ApShowContext
        {
            get
            {
                return this.showContext;
            }
            set
            {
                this.showContext = value;
                // In design mode the context panel stays visible so it can still be edited.
                if(!this.DesignMode)
                {
                    this.panelContext.Visible = this.showContext;
                }
            }
        }

        [DefaultValue(ApDataGridViewBase.ColumnSequenceType.None)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Description("Legt die Reihenfolge und Gestaltung der Spalten im Kontext-DataGridView fest")]
        public ApDataGridViewBase.ColumnSequenceType ApColumnSequence
        { get { return this.dataGridViewContext.ApColumnSequence; } set { this.dataGridViewContext.ApColumnSequence = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ApDataGridViewContext DataGridViewContext
        {
            get
            {
                // Returns null while the context is hidden, so callers must check for null before
                // using the grid.
                return (this.ApShowContext) ? this.dataGridViewContext : null;
            }
        }
        #endregion AirShowPilot-Properties

        #region Form-Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        protected FormMain FormMain
        {
            get
            {
                FormMain formMain = null;
                // Null while the control is not placed in a window; the message helpers above rely
                // on that null to do nothing.
                if (this.TopLevelControl != null)
                {
                    FormBackground formBackground = this.TopLevelControl as FormBackground;
                    formMain = formBackground.FormMain;
                }
                return formMain;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Color ApBaseColor
        {
            get
            {
                return this.baseColor;
            }
            set
            {
                // Setting the same color again does not repeat the push to the child controls.
                if (this.baseColor == value)
                {
                    return;
                }

                this.baseColor = value;
                OnBaseColorChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Derived forms override this to name the filter combos that ResetFilter returns to their
        /// first entry.
        /// </summary>
        protected virtual ApToolStripComboBoxForIcons[] FilterCombos
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// AutoScaleMode, Dock and DoubleBuffered are hidden from the property grid and from
        /// designer serialization, so derived forms keep the values set in the constructor.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new AutoScaleMode AutoScaleMode
        {
            get { return base.AutoScaleMode; }
            set { base.AutoScaleMode = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override DockStyle Dock
        {
            get { return base.Dock; }
            set { base.Dock = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override bool DoubleBuffered
        {
            get { return base.DoubleBuffered; }
            set { base.DoubleBuffered = value; }
        }


        private static ApToolStripRenderer Renderer = new ApToolStripRenderer();
        #endregion Form-Properties
    }
}
