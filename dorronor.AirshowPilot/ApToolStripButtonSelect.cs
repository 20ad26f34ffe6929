/*
 * Makes a tool strip button that acts like one option in a radio group: clicking it checks it and
 * unchecks every other button on the same strip. It can also gather the items of other tool strips
 * into its own arrays, hiding those strips as it does so. It holds a reference to a scrollable
 * control for callers to use. CheckOnClick is forced off, so the checked state changes only
 * through OnClick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using sz.UI;

namespace dorronor.AirshowPilot
{
    [ToolboxBitmap(typeof(ToolStripButton))]
    class ApToolStripButtonSelect : ApToolStripButton
    {
        /// <summary>
        /// Both arrays stay null until the first matching Add call.
        /// </summary>
        ToolStripItem[] functionalItems = null;
        ToolStripItem[] filterItems = null;
        ScrollableControl functionalControl = null;

        public ApToolStripButtonSelect() : base() { Initialize(); }

        public ApToolStripButtonSelect(Image image) : base(image) { }

        public ApToolStripButtonSelect(string text) : base(text) { Initialize(); }

        public ApToolStripButtonSelect(string text, Image image) : base(text, image) { Initialize(); }

        public ApToolStripButtonSelect(string text, Image image, EventHandler onClick, string name) : base(text, image, onClick, name) {  Initialize();  }

        public ApToolStripButtonSelect(string text, Image image, EventHandler onClick) : base(text, image, onClick) { Initialize(); }

        void Initialize()
        {
            this.CheckOnClick = false;
        }

        public void AddFunctionalItems(ToolStrip pToolStrip)
        {
            AddItems(ref functionalItems, pToolStrip);
        } // AddFunctionalItems(

        public void AddFilterItems(ToolStrip pToolStrip)
        {
            AddItems(ref filterItems, pToolStrip);
        } // AddFilterItems(


        /// <summary>
        /// Copies the source strip's items into a new array and appends them after any items
        /// already held. A destination with 2 items plus a strip of 3 gives 5, in that order, and
        /// adding the same strip twice keeps the duplicates. The items also stay in the source
        /// strip. The ref parameter lets a null field be replaced.
        /// </summary>
        void AddItems(ref ToolStripItem[] pItemArrayDest, ToolStrip pToolStripSource)
        {
            ToolStripItem[] sourceItems = new ToolStripItem[pToolStripSource.Items.Count];
            pToolStripSource.Items.CopyTo(sourceItems, 0);

            pItemArrayDest = pItemArrayDest == null ? sourceItems : pItemArrayDest.Concat(sourceItems).ToArray<ToolStripItem>();
                                                
            // hide the source tool strip
            pToolStripSource.Visible = false;
        } // AddItems


        /// <summary>
        /// Raises the base click first, so Click handlers still see the old checked states. With no
        /// Owner, nothing is checked.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            if (Owner != null)
            {
                ToolStripButton item;
                foreach (ToolStripItem tsi in Owner.Items)
                {
                    item = tsi as ToolStripButton;
                    if (item != null && item != this)
                    {
                        item.Checked = false;
                    }
                }
                Checked = true;
            }
        } // OnClick



        #region nicht anzuzeigende bzw. zu verändernde base-Properties verstecken und ersetzen

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        new public bool CheckOnClick
        {
            get { return base.CheckOnClick; }
            set { base.CheckOnClick = value; }
        } // CheckOnClick



        /// <summary>
        /// Returns the held array itself, not a copy, or null if nothing was added.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolStripItem[] FunctionalItems
        {
            get { return functionalItems; }
        } // FunctionalItems

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolStripItem[] FilterItems
        {
            get { return filterItems; }
        } // FilterItems


        /// <summary>
        /// This value is only stored and returned here; this class never shows or hides it.
        /// </summary>
        [Description("Control, das beim Selektieren des Buttons angezeigt und beim Deselektieren verborgen werden soll.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue((string)null)]
        public ScrollableControl ApFunctionalControl {
            get { return functionalControl; }
            set { functionalControl = value; }
        }

        #endregion nicht anzuzeigende bzw. zu verändernde base-Properties verstecken und ersetzen

    } // ApToolStripButtonSelect
} // namespace dorronor.AirshowPilot
