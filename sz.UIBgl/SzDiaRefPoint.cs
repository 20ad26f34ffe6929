using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using dorronor.BglAnalyser;
using sz.UI;
using sz.Utils;

namespace sz.UIBgl
{
    /// <summary>
    /// Dialog to choose an airport and one of its runways as reference point (e.g. the home
    /// base). The airports come from AllAirportsList; an empty list is filled from the airport
    /// cache in BglCacheDir, else by scanning the BGL files below SceneryDirectory (and the cache
    /// is written).
    /// </summary>
    public class SzDiaRefPoint : SzForm
    {
        /// <summary>
        /// Cache file in BglCacheDir; the cache is read here first, and written after a scan only
        /// when reading it did not succeed.
        /// </summary>
        private const string CacheFileName = "Airports.cache";

        /// <summary>Prefix of this dialog's message keys (e.g. "480" gives "480OK").</summary>
        public static string MsgPrefix = "480";

        /// <summary>The simulator's scenery folder; the program sets it.</summary>
        public static string SceneryDirectory;

        /// <summary>
        /// Static, so every dialog using the default AllAirportsList shares one list, and the slow
        /// load runs only for the first of them.
        /// </summary>
        private static readonly List<SzAirportData> ownAirports = new List<SzAirportData>();

        private SzAirportSelector airportSelector;
        private SzRunwaySelector runwaySelector;
        private SzButton buttonOK;
        private SzButton buttonCancel;
        private SzRefPointRunway initialRefPoint;

        public SzDiaRefPoint()
        {
            airportSelector = new SzAirportSelector();
            airportSelector.Dock = DockStyle.Fill;
            runwaySelector = new SzRunwaySelector();
            runwaySelector.Dock = DockStyle.Bottom;
            runwaySelector.Height = 160;
            buttonOK = new SzButton();
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Text = MsgPrefix + "OK";
            buttonCancel = new SzButton();
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Text = MsgPrefix + "Cancel";
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 36;
            // The flow runs right to left, so Cancel, added first, ends up rightmost with OK to
            // its left.
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonOK);
            // The Fill control is added first. WinForms docks the last-added control first, so the
            // buttons take the bottom edge, the runways sit above them and the airport grid fills
            // the rest.
            Controls.Add(airportSelector);
            Controls.Add(runwaySelector);
            Controls.Add(buttons);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            // A new airport rebinds the runway grid, which also re-evaluates the OK button.
            airportSelector.DataGridView1.SelectionChanged += (s, e) => ShowRunways();
            // OK is enabled only while both an airport row and a runway row are current.
            runwaySelector.DataGridView1.SelectionChanged += (s, e) => buttonOK.Enabled = SelectedRefPoint != null;
        }

        /// <summary>The list the dialog shows (and fills when empty).</summary>
        protected virtual IList<SzAirportData> AllAirportsList
        {
            get { return ownAirports; }
        }

        /// <summary>Folder of the airport cache.</summary>
        protected virtual string BglCacheDir
        {
            get { return Path.GetTempPath(); }
        }

        public SzAirportSelector AirportSelector { get { return airportSelector; } }

        public SzRunwaySelector RunwaySelector { get { return runwaySelector; } }

        /// <summary>Airport and runway selected first when the dialog opens.</summary>
        public SzRefPointRunway InitialRefPoint
        {
            set { initialRefPoint = value; }
        }

        /// <summary>The chosen runway end as reference point; null without a chosen runway.</summary>
        public SzRefPointRunway SelectedRefPoint
        {
            get
            {
                SzAirportData apt = SelectedAirport;
                // CurrentRow is null while the grid has no rows, e.g. an airport without runways.
                BglRunwayData rwy = runwaySelector.DataGridView1.CurrentRow == null ? null : runwaySelector.DataGridView1.CurrentRow.DataBoundItem as BglRunwayData;
                if (apt == null || rwy == null) return null;
                // Position and heading come from the runway end, the altitude from the airport.
                return new SzRefPointRunway(rwy.lat, rwy.lon, apt.AltitudeInMeters, rwy.hdg, apt.ICAO, rwy.designator);
            }
        }

        public string SelectedAirportName
        {
            get { return SelectedAirport == null ? null : SelectedAirport.Name; }
        }

        private SzAirportData SelectedAirport
        {
            get
            {
                DataGridViewRow row = airportSelector.DataGridView1.CurrentRow;
                return row == null ? null : row.DataBoundItem as SzAirportData;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Only an empty list is loaded. If neither the cache nor the scenery gave anything,
            // the next OnLoad tries again.
            if (AllAirportsList.Count == 0)
            {
                LoadAirports();
            }
            // The selector works on a copy, so later additions to AllAirportsList are not shown
            // until this is set again.
            airportSelector.AirportList = AllAirportsList;
        }

        /// <summary>Each opening (the dialog is reused) selects InitialRefPoint's airport and runway.</summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // VisibleChanged also fires on hiding; only the showing selects.
            if (Visible && initialRefPoint != null)
            {
                // Every row must be bound to an SzAirportData. Without a match the current
                // selection stays as it is.
                SelectRow(airportSelector.DataGridView1, row => ((SzAirportData)row.DataBoundItem).ICAO == initialRefPoint.Icao);
                // Called directly so the runway grid holds this airport's runways before they are
                // searched, even when SelectionChanged did not fire because the airport was
                // already current.
                ShowRunways();
                SelectRow(runwaySelector.DataGridView1, row => ((BglRunwayData)row.DataBoundItem).designator == initialRefPoint.RunwayId);
            }
        }

        private void ShowRunways()
        {
            SzAirportData apt = SelectedAirport;
            // An empty list rather than null clears the rows and keeps the columns.
            runwaySelector.DataGridView1.DataSource = apt == null ? new List<BglRunwayData>() : apt.Runways;
            buttonOK.Enabled = SelectedRefPoint != null;
        }

        private static void SelectRow(DataGridView pGrid, Func<DataGridViewRow, bool> pMatch)
        {
            DataGridViewRow row = pGrid.Rows.Cast<DataGridViewRow>().FirstOrDefault(pMatch);
            if (row != null)
            {
                // Setting CurrentCell moves the current row and the selection, and raises
                // SelectionChanged.
                pGrid.CurrentCell = row.Cells[0];
            }
        }

        /// <summary>Reads the cache, or (missing or unreadable cache) scans the scenery and writes it.</summary>
        private void LoadAirports()
        {
            DirAirportData apts = new DirAirportData();
            string cacheFile = Path.Combine(BglCacheDir, CacheFileName);
            bool loaded = false;
            if (File.Exists(cacheFile))
            {
                try
                {
                    // Any failure reading the cache falls back to a scan. The half-filled data is
                    // dropped first.
                    using (BinaryReader r = new BinaryReader(File.OpenRead(cacheFile))) apts.load(r);
                    loaded = true;
                }
                catch (Exception)
                {
                    apts = new DirAirportData();
                }
            }
            // With no cache and no scenery folder, apts stays empty and so does the list.
            if (!loaded && SceneryDirectory != null && Directory.Exists(SceneryDirectory))
            {
                DirNamelist names = new DirNamelist();
                DirIls ils = new DirIls();
                // Takes every .bgl file in the scenery folder and all its subfolders.
                foreach (string f in Directory.GetFiles(SceneryDirectory, "*.bgl", SearchOption.AllDirectories))
                {
                    BglFile.extractAirports(f, apts, names, ils);
                }
                // Combined only after all files, since the names and ILS data are gathered across
                // every file.
                BglFile.combineAirportData(apts, names, ils);
                // Has no effect when the folder already exists.
                Directory.CreateDirectory(BglCacheDir);
                // File.Create overwrites an old or unreadable cache.
                using (BinaryWriter w = new BinaryWriter(File.Create(cacheFile))) apts.dump(w);
            }
            // Replaced even with an empty set, before the list items are built from their ICAO
            // code.
            SzAirportData.AllAirportData = apts;
            foreach (string icao in apts.Keys)
            {
                AllAirportsList.Add(new SzAirportData(icao));
            }
        }
    }

    /// <summary>The airport list of SzDiaRefPoint, filtered by country and state.</summary>
    public class SzAirportSelector : UserControl
    {
        /// <summary>Prefix of the message keys (e.g. "486" gives "486ColICAO", "486AllCountries").</summary>
        public static string MsgPrefix = "486";

        private readonly SzDataGridView dataGridView1;
        private readonly SzComboBox comboBoxCountry;
        private readonly SzComboBox comboBoxState;
        private readonly SzLabel labelNrElements;
        private readonly BindingList<string> listCountries = new BindingList<string>();
        private readonly BindingList<string> listStates = new BindingList<string>();
        private SzDataSelector<SzAirportData> dataSelector;

        public SzAirportSelector()
        {
            // Static texts are set by each constructor before the grid and filters are built.
            SzAirportData.strAllCountries = MsgMgr.getMsg(MsgPrefix + "AllCountries");
            SzAirportData.strAllStates = MsgMgr.getMsg(MsgPrefix + "AllStates");
            // Headers come from message keys, e.g. "486ColICAO".
            dataGridView1 = SzSelectorGrid.Create(MsgPrefix, "ICAO", "Name", "City", "State_Prov", "Country");
            comboBoxCountry = NewFilterComboBox(listCountries);
            comboBoxState = NewFilterComboBox(listStates);
            labelNrElements = new SzLabel();
            labelNrElements.AutoSize = true;
            labelNrElements.Margin = new Padding(6);
            FlowLayoutPanel filter = new FlowLayoutPanel();
            filter.Dock = DockStyle.Top;
            filter.Height = 30;
            filter.Controls.Add(comboBoxCountry);
            filter.Controls.Add(comboBoxState);
            filter.Controls.Add(labelNrElements);
            // The grid is added before the filter panel, so the panel docks to the top and the
            // grid fills what is left.
            Controls.Add(dataGridView1);
            Controls.Add(filter);
            // dataSelector is null until AirportList is set, and the combo boxes can raise events
            // before that.
            comboBoxCountry.SelectedIndexChanged += (s, e) => dataSelector?.filterList(comboBoxCountry.Text);
            // A state filter always applies together with the current country.
            comboBoxState.SelectedIndexChanged += (s, e) => dataSelector?.filterList(comboBoxCountry.Text, comboBoxState.Text);
        }

        public DataGridView DataGridView1 { get { return dataGridView1; } }

        /// <summary>The airports to choose from; the grid shows those that pass the filter.</summary>
        public IList<SzAirportData> AirportList
        {
            set
            {
                // Copies the given list, so the grid and the filter never change the caller's
                // list.
                SzBindingList<SzAirportData> listSel = new SzBindingList<SzAirportData>(new List<SzAirportData>(value));
                dataGridView1.DataSource = listSel;
                dataSelector = new SzDataSelector<SzAirportData>(listSel, listCountries, listStates);
                dataSelector.SelectionChanged += (s, e) => ShowFilter();
                ShowFilter();
            }
        }

        /// <summary>Shows the filter values and the number of airports shown.</summary>
        private void ShowFilter()
        {
            // Keeps the combo boxes in line with the selector's current criteria.
            comboBoxCountry.SelectedItem = dataSelector.curFilteredCrit1;
            comboBoxState.SelectedItem = dataSelector.curFilteredCrit2;
            // For example, 1,234 of 25,000 shown uses the "Filtered" text, with counts grouped by
            // "N0".
            string msgKey = dataSelector.CountCurrentList < dataSelector.CountOriginalList ? MsgPrefix + "Filtered" : MsgPrefix + "Unfiltered";
            labelNrElements.Text = MsgMgr.getMsg(msgKey, dataSelector.CountCurrentList.ToString("N0"), dataSelector.CountOriginalList.ToString("N0"));
        }

        private static SzComboBox NewFilterComboBox(BindingList<string> pList)
        {
            SzComboBox comboBox = new SzComboBox();
            // DropDownList allows only values from the list, no typed text.
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Width = 180;
            comboBox.DataSource = pList;
            return comboBox;
        }
    }

    /// <summary>The runway list of SzDiaRefPoint (the chosen airport's runway ends).</summary>
    public class SzRunwaySelector : UserControl
    {
        /// <summary>Prefix of the column header keys (e.g. "487" gives "487Coldesignator").</summary>
        public static string MsgPrefix = "487";

        private readonly SzDataGridView dataGridView1;

        public SzRunwaySelector()
        {
            dataGridView1 = SzSelectorGrid.Create(MsgPrefix, "designator", "hdg", "length");
            // Whole numbers only, e.g. a heading of 273.4 shows as "273".
            dataGridView1.Columns["hdg"].DefaultCellStyle.Format = "F0";
            dataGridView1.Columns["length"].DefaultCellStyle.Format = "F0";
            Controls.Add(dataGridView1);
        }

        public DataGridView DataGridView1 { get { return dataGridView1; } }
    }

    internal static class SzSelectorGrid
    {
        /// <summary>Read-only grid, one row selected, a column per property; header = message MsgPrefix + "Col" + property.</summary>
        public static SzDataGridView Create(string pMsgPrefix, params string[] pProperties)
        {
            SzDataGridView grid = new SzDataGridView();
            grid.Dock = DockStyle.Fill;
            // Only the listed properties become columns.
            grid.AutoGenerateColumns = false;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.MultiSelect = false;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            foreach (string prop in pProperties)
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                // The name equals the property, so Columns["hdg"] finds the column.
                col.Name = prop;
                col.DataPropertyName = prop;
                col.HeaderText = MsgMgr.getMsg(pMsgPrefix + "Col" + prop);
                grid.Columns.Add(col);
            }
            return grid;
        }
    }
}
