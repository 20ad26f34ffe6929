using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace dorronor.AirshowPilot
{
    /// <summary>
    /// Tool strip of the application. It is transparent, so are the buttons that have no colour
    /// of their own, and ApToolStripRenderer paints those in ApButtonBaseColor when they are
    /// checked, pressed or hovered.
    /// </summary>
    [ToolboxBitmap(typeof(ToolStrip))]
    class ApToolStrip : ToolStrip
    {
        private static readonly PropertyInfo ItemParent =
            typeof(ToolStripItem).GetProperty("Parent", BindingFlags.NonPublic | BindingFlags.Instance);

        private Color apButtonBaseColor = Color.Transparent;

        public ApToolStrip() : base()
        {
            BackColor = Color.Transparent;
        }

        [DefaultValue(typeof(Color), "Transparent")]
        public Color ApButtonBaseColor
        {
            get { return apButtonBaseColor; }
            set
            {
                apButtonBaseColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The sub-forms move items from strip to strip. Mono keeps a moved item in its former
        /// strip's Items too, and that strip's layout makes itself the item's Parent again, so the
        /// item is not painted while that strip is hidden: such an item gets its Owner back as
        /// Parent.
        /// </summary>
        protected override void SetDisplayedItems()
        {
            base.SetDisplayedItems();
            foreach (ToolStripItem item in Items)
            {
                if (item.Owner != null && item.Owner != this)
                {
                    ItemParent.SetValue(item, item.Owner);
                }
            }
        }

        /// <summary>
        /// A former strip of moved items does not lay them out either: Mono would put them where
        /// they stood in it, e.g. on top of the items of the strip they moved to.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            foreach (ToolStripItem item in Items)
            {
                if (item.Owner != this) return;
            }
            base.OnLayout(e);
        }
    }
}
