using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace sz.UI
{
    /// <summary>
    /// Base form: shows a key-shaped Text and tool tip of itself and of its controls, tool strip items,
    /// tool tips and notify icons as the message of that key.
    /// </summary>
    public class SzForm : Form
    {
        protected IContainer components = null;

        public SzForm() { }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = SzMsgText.Show(value); }
        }

        /// <summary>Location of a form placed inside the client area of the host, aligned as given.</summary>
        public static Point GetSubformLocation(Form pSub, Form pHost, ContentAlignment pAlignment)
        {
            Size free = pHost.ClientSize - pSub.Size;
            int x = 0;
            int y = 0;
            if ((pAlignment & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
            {
                x = free.Width / 2;
            }
            else if ((pAlignment & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
            {
                x = free.Width;
            }
            if ((pAlignment & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
            {
                y = free.Height / 2;
            }
            else if ((pAlignment & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
            {
                y = free.Height;
            }
            Point location = new Point(x, y);
            return pSub.TopLevel ? pHost.PointToScreen(location) : location;
        }

        protected override void OnLoad(EventArgs e)
        {
            ShowMessages();
            base.OnLoad(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>Replaces key-shaped texts and tool tips by their messages.</summary>
        private void ShowMessages()
        {
            List<Control> controls = new List<Control>();
            CollectControls(this, controls);
            foreach (Control control in controls)
            {
                if (control is Label || control is ButtonBase || control is GroupBox || control is TabPage)
                {
                    control.Text = SzMsgText.Show(control.Text);
                }
                ToolStrip strip = control as ToolStrip;
                if (strip != null)
                {
                    ShowMessages(strip.Items);
                }
            }
            for (Type type = GetType(); type != typeof(Form); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(this);
                    IContainer container = value as IContainer;
                    if (container != null)
                    {
                        foreach (IComponent component in container.Components)
                        {
                            ShowMessages(component, controls);
                        }
                    }
                    else
                    {
                        ShowMessages(value, controls);
                    }
                }
            }
        }

        private static void ShowMessages(object pComponent, List<Control> pControls)
        {
            ToolTip toolTip = pComponent as ToolTip;
            if (toolTip != null)
            {
                foreach (Control control in pControls)
                {
                    string tip = toolTip.GetToolTip(control);
                    if (MsgMgr.IsMsgKey(tip))
                    {
                        toolTip.SetToolTip(control, MsgMgr.getMsg(tip));
                    }
                }
            }
            NotifyIcon notifyIcon = pComponent as NotifyIcon;
            if (notifyIcon != null)
            {
                notifyIcon.Text = SzMsgText.Show(notifyIcon.Text);
            }
            ContextMenuStrip menu = pComponent as ContextMenuStrip;
            if (menu != null)
            {
                ShowMessages(menu.Items);
            }
        }

        private static void ShowMessages(ToolStripItemCollection pItems)
        {
            foreach (ToolStripItem item in pItems)
            {
                if (!(item is ToolStripControlHost))
                {
                    item.Text = SzMsgText.Show(item.Text);
                }
                item.ToolTipText = SzMsgText.Show(item.ToolTipText);
                ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
                if (dropDown != null && dropDown.HasDropDownItems)
                {
                    ShowMessages(dropDown.DropDownItems);
                }
            }
        }

        private static void CollectControls(Control pParent, List<Control> pControls)
        {
            foreach (Control control in pParent.Controls)
            {
                pControls.Add(control);
                CollectControls(control, pControls);
            }
        }
    }

    /// <summary>The text to show for a text that may be a message key.</summary>
    internal static class SzMsgText
    {
        internal static string Show(string pText)
        {
            return MsgMgr.IsMsgKey(pText) ? MsgMgr.getMsg(pText) : pText;
        }
    }
}
