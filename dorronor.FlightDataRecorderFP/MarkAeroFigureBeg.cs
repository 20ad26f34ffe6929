/*
 * An interval mark at a given time that can never be edited. Its color, size, context menu and
 * format text are static, so they are shared by every instance, and setting one changes all such
 * marks at once. InfoText formats the stored text through MsgMgr.getMsg, using FormatText as the
 * format and the stored text as its argument. It falls back to the raw text when FormatText is
 * null or empty, or when formatting throws.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using sz.UI;

using dorronor.FDRLibFP;

namespace dorronor.FlightDataRecorderFP
{
    class MarkAeroFigureBeg : SzIntervalMarkBase
    {
        public MarkAeroFigureBeg(TimeSpan pTimeSpan, String pInfoText)
            : base(pTimeSpan, pInfoText)
        {
        }

        #region properties
        [Category("Data")]
        public override String InfoText
        {
            get 
            {
                if (String.IsNullOrEmpty(FormatText))
                    return base.InfoText;

                try
                {
                    return MsgMgr.getMsg(FormatText, base.InfoText);
                }
                catch
                {
                    return base.InfoText;
                }                
            }
            // Stores the raw text; formatting happens on each read.
            set 
            { 
                base.InfoText = value; 
            }
        }

        public override bool ReadOnly
        {
            get { return true; }
        }

        public override Color MarkColor
        {
            get { return Color; }
        }

        public override Size MarkSize
        {
            get { return Size; }
        }

        /// <summary>
        /// Until assigned, size and color are Size.Empty and Color.Empty, so marks use these for
        /// their size and color.
        /// </summary>
        static Size _size = Size.Empty;
        public static Size Size
        {
            get { return _size; }
            set { _size = value; }
        }
        static Color _color = Color.Empty;
        public static Color Color
        {
            get { return _color; }
            set { _color = value; }
        }

        public override ContextMenuStrip MarkContextMenu
        {
            get { return ContextMenuStrip; }
        }

        static ContextMenuStrip _contextMenuStrip = null;
        public static ContextMenuStrip ContextMenuStrip
        {
            get { return _contextMenuStrip; }
            set { _contextMenuStrip = value; }
        }

        static String _formatText;
        public static string FormatText { 
            get { return _formatText; }
            set { _formatText = value; }
        }
        #endregion
    }
}
