/*
 * Provides a read-only timeline mark for the end of an aerobatic figure; its color, size, context
 * menu and text format are static, so one setting applies to every instance.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using sz.UI;


namespace dorronor.FlightDataRecorderFP
{
  class MarkAeroFigureEnd : SzIntervalMarkBase
  {
    public    MarkAeroFigureEnd(TimeSpan pTimeSpan, string pInfoText) : base(pTimeSpan, pInfoText) { }

    [Category("Data")]
    public override string InfoText {
      get 
      {
        string infoTextToReturn;
        // Without a FormatText the stored text is returned as is; otherwise it is formatted
        // through MsgMgr.getMsg, and any exception falls back to the stored text.
        if (string.IsNullOrEmpty(FormatText)) infoTextToReturn = base.InfoText;
        else 
        {
          try
          {
            infoTextToReturn = MsgMgr.getMsg(FormatText, base.InfoText);
          }
          catch
          {
            infoTextToReturn = base.InfoText;
          }
        }
        return infoTextToReturn;
      }
      set { base.InfoText = value; } 
    }
    public override bool    ReadOnly { get { return true; } }
    public override Color        MarkColor { get { return Color; } }
    public override ContextMenuStrip  MarkContextMenu { get { return ContextMenuStrip; } }
    public override Size    MarkSize { get { return Size; } }

    /// <summary>
    /// These start empty or null and stay so until the application assigns them.
    /// </summary>
    static Size             _size = Size.Empty;
    static Color            _color = Color.Empty;
    static ContextMenuStrip _contextMenuStrip = null;
    static string _formatText = null;
    public static Color     Color { 
      get { return _color; } 
      set { _color = value; } 
    }
    public static Size      Size { 
      get { return _size; } 
      set { _size = value; } 
    }
    public static ContextMenuStrip ContextMenuStrip { 
      get { return _contextMenuStrip; } 
      set { _contextMenuStrip = value; } 
    }   
    public static string FormatText
    {
      get { return _formatText; }
      set { _formatText = value; }
    }
  }
}
