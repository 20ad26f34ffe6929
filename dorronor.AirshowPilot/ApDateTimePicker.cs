/*
 * Provides two date-time picker subclasses: one unchanged, and one that exposes its value as a
 * time of day instead of a date.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using sz.UI;

namespace dorronor.AirshowPilot
{
    [ToolboxBitmap(typeof(DateTimePicker))]
    class ApDateTimePicker : SzDateTimePicker
    {
        public ApDateTimePicker() : base() { }
    }







    [ToolboxBitmap(typeof(DateTimePicker))]
    class ApTimeOfDayPicker : ApDateTimePicker
    {
        #region Value

        [Bindable(true)]
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        public new TimeSpan Value
        {
            get { return base.Value.TimeOfDay; }
            // Stores today's date plus the span, and the getter drops the date again; a span of 25
            // hours becomes 01:00 tomorrow and is read back as 01:00.
            set { base.Value = DateTime.Today.Date.Add(value); }
        }

        #endregion Value

    }
}
