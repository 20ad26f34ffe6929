/*
 * Binds each export and import option of the base class to a matching entry in the application's
 * user settings, so reading or writing a property reads or writes Properties.Settings.Default
 * directly. Nothing is cached here, and the getters always return the current setting value. A
 * setter only changes the in-memory settings object; writing them to disk takes a call to
 * Settings.Default.Save.
 */
using dorronor.FDRLibFP;

namespace dorronor.FlightDataRecorderFP
{
    class ExpImportOptions : ExpImportOptionsBaseFP
    {
        protected override bool ExpUseTabSeparatorProperty
        {
            get { return Properties.Settings.Default.ExportUseTabSeparator; }
            set { Properties.Settings.Default.ExportUseTabSeparator = value; }
        }
        protected override bool ExpUseMetricUnitsProperty
        {
            get { return Properties.Settings.Default.ExportUseMetricUnits; }
            set { Properties.Settings.Default.ExportUseMetricUnits = value; }
        }
        protected override float ExpFrequencyProperty
        {
            // The frequency passes through unchanged as a float, with no range check in this
            // class.
            get { return Properties.Settings.Default.ExportFrequency; }
            set { Properties.Settings.Default.ExportFrequency = value; }
        }
        protected override bool ExpUseInvariantCultureProperty
        {
            get { return Properties.Settings.Default.ExportUseInvariantCulture; }
            set { Properties.Settings.Default.ExportUseInvariantCulture = value; }
        }

        protected override bool ImpUseInvariantCultureProperty
        {
            get { return Properties.Settings.Default.ImportUseInvariantCulture; }
            set { Properties.Settings.Default.ImportUseInvariantCulture = value; }
        }
        protected override bool ShowOptionsAtExportProperty
        {
            get { return Properties.Settings.Default.ShowOptionsBeforeExport; }
            set { Properties.Settings.Default.ShowOptionsBeforeExport = value; }
        }
        protected override bool ShowOptionsAtImportProperty
        {
            get { return Properties.Settings.Default.ShowOptionsBeforeImport; }
            set { Properties.Settings.Default.ShowOptionsBeforeImport = value; }
        }
    }
}
