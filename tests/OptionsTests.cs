using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using dorronor.AirshowPilot;
using dorronor.AirshowPilotDataLib;
using sz.UI;
using sz.UIBgl;
using Xunit;
using static Tests.MainProgramTests;

namespace Tests
{
    /// <summary>Part 005 options: profile, home base (sz.UIBgl), language, colours and fonts.</summary>
    [Collection("OfflineAppData")]
    public class OptionsTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own user-data directory, so saved options never carry over
        /// between tests. Dispose deletes it.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "OptionsTests_" + Guid.NewGuid().ToString("N"));
        private readonly string _repo;
        private Exception _modalError;

        public OptionsTests()
        {
            // AppData and FileMgrData are static and shared by the whole collection, so every test
            // points them at the repository's install tree and its own directory first.
            _repo = OfflineTests.RepoDir();
            FileMgrData.ApplInstallDirectory = Path.Combine(_repo, "install");
            FileMgrData.UserDataDirectory = _dir;
            // Created before any screen opens, so the home-base dialog has its cache directory.
            Directory.CreateDirectory(FileMgr.BglCacheDirectory);
            MsgMgr.MsgDirectory = FileMgr.MsgDirectory;
            // New managers per test, so language, font and colour changes from one test do not
            // leak into the next.
            AppData.ApplMsgMgr = new AppMsgMgr();
            AppData.ApplFontMgr = new AppFontMgr();
            AppData.ApplColorMgr = new AppColorMgr();
            // The lists live in static AppData and would otherwise still hold entries from earlier
            // tests.
            AppData.EventList.Clear();
            AppData.TrainingList.Clear();
        }

        /// <summary>
        /// Writing a default UserData and loading it again resets the in-memory AppOptions for the
        /// tests that follow in the collection.
        /// </summary>
        public void Dispose()
        {
            // Fresh options for the next tests.
            UserData.SaveUserData(FileMgr.UserDataFile, new UserData());
            AppData.LoadUserData();
            AppData.AllAirports.Clear();
            FileMgrData.ApplInstallDirectory = null;
            FileMgrData.UserDataDirectory = null;
            // Recursive, because the cache and user files were written below this directory.
            Directory.Delete(_dir, true);
        }

        /// <summary>The main window with the options screen; pSettings selects the settings page.</summary>
        private static FormBackground ShowOptions(out FormOptions pOptions, bool pSettings)
        {
            FormBackground back = new FormBackground();
            back.Show();
            // Lets the shown window finish creating and loading before its toolbar is clicked.
            Application.DoEvents();
            Field<ToolStripItem>(back.FormMain, "buttonOptions").PerformClick();
            // After the click the options screen is the first control of panelMain. The cast fails
            // if another screen is there.
            pOptions = (FormOptions)Field<Panel>(back.FormMain, "panelMain").Controls[0];
            Field<ToolStripItem>(pOptions, pSettings ? "buttonSelectSettings" : "buttonSelectProfile").PerformClick();
            return back;
        }

        private static string Message(FormBackground pBack)
        {
            return Field<ToolStripItem>(pBack.FormMain, "labelMsg").Text;
        }

        /// <summary>Clicks pButton, which opens a dialog of type T modally; pAct works the dialog, then it is closed with OK.</summary>
        private void ClickModal<T>(Button pButton, Action<T> pAct) where T : Form
        {
            // The dialog is modal, so PerformClick blocks until it closes. A WinForms timer ticks
            // inside that modal loop on the UI thread and works the dialog from there.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // At the first ticks the dialog may not be visible yet, so the tick returns and
                // waits for the next one.
                T dia = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dia == null) return;
                // Stopped before pAct runs, so a slow pAct cannot be entered again by a later
                // tick.
                timer.Stop();
                try
                {
                    pAct(dia);
                    // Setting DialogResult closes the modal dialog, and PerformClick returns.
                    dia.DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    // A failed assertion thrown inside the message loop would not reach the test.
                    // It is kept, and the dialog is cancelled so the click still returns.
                    _modalError = ex;
                    dia.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            pButton.PerformClick();
            timer.Dispose();
            // Rethrown with its original stack trace once the modal loop has ended.
            if (_modalError != null) ExceptionDispatchInfo.Capture(_modalError).Throw();
        }

        [Fact]
        public void Profile_ValuesGoToAppOptions_KeptInUserDataAndShownAfterRestart()
        {
            FormOptions options;
            using (FormBackground back = ShowOptions(out options, false))
            {
                CntlOptProfile profile = Field<CntlOptProfile>(options, "cntlProfile");
                TextBox name = Field<TextBox>(profile, "textBoxUserName");
                Assert.Equal(30, name.MaxLength);
                name.Text = "Tester Toni";
                // Pushes the text into the bound options now. A Text set in code triggers no
                // validation, which is when binding writes back by default.
                name.DataBindings["Text"].WriteValue();
                Field<ComboBox>(profile, "comboBoxProgMode").SelectedValue = AppOptions.ProgModeOnOffline.OnOffline;
                Field<NumericUpDown>(profile, "numNrWeeks").Value = 6;
                Field<ComboBox>(profile, "comboBoxOfflineDayOfWeek").SelectedValue = DayOfWeek.Sunday;
                Field<ApTimeOfDayPicker>(profile, "timeOfDayPicker").Value = new TimeSpan(18, 0, 0);
                Field<CheckBox>(profile, "checkBoxAskBeforeUsingInternet").Checked = false;
                // Leaving the options screen for the event list is the step that must store the
                // values.
                Field<ToolStripItem>(back.FormMain, "buttonEventList").PerformClick();
            }

            // Blanked in memory first, so the name checked below can only come from the stored
            // file.
            AppData.AppOptions.UserName = "";
            AppData.LoadUserData();
            AppOptions opt = AppData.AppOptions;
            // One array comparison reports all six values in a single failure.
            Assert.Equal(new object[] { "Tester Toni", AppOptions.ProgModeOnOffline.OnOffline, 6, DayOfWeek.Sunday, new TimeSpan(18, 0, 0), false },
                new object[] { opt.UserName, opt.ModeOnOffline, opt.NrFutureWeeksOfflineEvents, opt.DayOfWeekForOfflineEvents, opt.TimeOfDayForOfflineEvents, opt.AskBeforeUsingInternet });
            // Opened again, the controls must show the loaded values.
            using (FormBackground back = ShowOptions(out options, false))
            {
                CntlOptProfile profile = Field<CntlOptProfile>(options, "cntlProfile");
                Assert.Equal("Tester Toni", Field<TextBox>(profile, "textBoxUserName").Text);
                Assert.Equal(AppOptions.ProgModeOnOffline.OnOffline, Field<ComboBox>(profile, "comboBoxProgMode").SelectedValue);
                Assert.Equal(6, Field<NumericUpDown>(profile, "numNrWeeks").Value);
                Assert.Equal(DayOfWeek.Sunday, Field<ComboBox>(profile, "comboBoxOfflineDayOfWeek").SelectedValue);
                Assert.Equal(new TimeSpan(18, 0, 0), Field<ApTimeOfDayPicker>(profile, "timeOfDayPicker").Value);
                Assert.False(Field<CheckBox>(profile, "checkBoxAskBeforeUsingInternet").Checked);
            }
        }

        [Fact]
        public void HomeBase_DialogListsFiltersAirportsShowsRunways_OkSetsHomeRefPoint_CacheReadNextTime()
        {
            // Empty, so the dialog has to build its list from the stub scenery.
            AppData.AllAirports.Clear();
            SzDiaRefPoint.SceneryDirectory = Path.Combine(_repo, "stubs", "FlightSimulator", "Content", "Scenery");
            FormOptions options;
            using (FormBackground back = ShowOptions(out options, false))
            {
                CntlOptProfile profile = Field<CntlOptProfile>(options, "cntlProfile");
                ClickModal<DiaRefPoint>(Field<Button>(profile, "buttonGoToHomeBase"), dia =>
                {
                    DataGridView airports = dia.AirportSelector.DataGridView1;
                    // FormattedValue gives the text the grid shows.
                    Func<DataGridView, string, string[]> column = (grid, col) => grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[col].FormattedValue.ToString()).ToArray();
                    Assert.Equal(new[] { "EDDH", "EDNY", "LOWS" }, column(airports, "ICAO"));
                    // The country filter leaves the two German airports, and the state filter
                    // below leaves one.
                    Field<ComboBox>(dia.AirportSelector, "comboBoxCountry").SelectedItem = "Germany";
                    Assert.Equal(new[] { "EDDH", "EDNY" }, column(airports, "ICAO"));
                    Field<ComboBox>(dia.AirportSelector, "comboBoxState").SelectedItem = "Baden-Württemberg";
                    Assert.Equal(new[] { "EDNY" }, column(airports, "ICAO"));
                    // With one airport left, its runways are listed.
                    DataGridView runways = dia.RunwaySelector.DataGridView1;
                    Assert.Equal(new[] { "06", "24" }, column(runways, "designator"));
                    // The second row selects runway 24, which OK then stores.
                    runways.CurrentCell = runways.Rows[1].Cells[0];
                });
                SzRefPointExt home = AppData.AppOptions.HomeRefPoint;
                // Heading is a computed double, so it is compared rounded to one decimal.
                Assert.Equal(new object[] { "EDNY", "24", "Bodensee-Airport", 242.6 }, new object[] { home.Icao, home.RunwayId, home.AirportName, Math.Round(home.Heading, 1) });
                Assert.Equal(MsgMgr.getMsg("420HomeBaseAirportDisplay", "Bodensee-Airport", "EDNY", "24"), Field<TextBox>(profile, "textBoxHomeBase").Text);
                Assert.Equal(home.Latitude, home.GetRefPointRunway().Latitude);
            }

            // Next start: the airports come from the cache, without scenery.
            AppData.AllAirports.Clear();
            // This directory does not exist, so any airports found can only come from the cache
            // written above.
            SzDiaRefPoint.SceneryDirectory = Path.Combine(_dir, "NoScenery");
            using (DiaRefPoint dia = new DiaRefPoint())
            {
                dia.Show();
                Assert.Equal(new[] { "EDDH", "EDNY", "LOWS" }, AppData.AllAirports.Select(a => a.ICAO));
            }
        }

        [Fact]
        public void Language_ComboListsLanguages_SwitchChangesTextsShowsMessage_KeptAtNextStart()
        {
            FormOptions options;
            MsgLanguage english = MsgMgr.AvailableLanguages.Single(l => l.languageKey == "en");
            // Starts in English, so switching to German is a visible change. Restored in finally
            // because ApplMsgMgr is shared.
            AppData.ApplMsgMgr.AppLanguage = english;
            try
            {
                using (FormBackground back = ShowOptions(out options, true))
                {
                    ComboBox combo = Field<ComboBox>(Field<CntlOptSettings>(options, "cntlSettings"), "comboBoxLanguage");
                    // Sorted, so the order of the combo items does not matter.
                    Assert.Equal(new[] { "de", "en" }, combo.Items.Cast<MsgLanguage>().Select(l => l.languageKey).OrderBy(k => k));
                    // The selected item must be the very instance from AvailableLanguages.
                    Assert.Same(english, combo.SelectedItem);
                    combo.SelectedItem = MsgMgr.AvailableLanguages.Single(l => l.languageKey == "de");
                    Assert.Equal("Optionen", MsgMgr.getMsg("400OptionsTitle"));
                    Assert.Equal("Die Sprache wurde geändert.", Message(back));
                }
                // A new Settings instance reads the stored settings, so "de" proves the choice was
                // saved and not only held in memory.
                Assert.Equal("de", new dorronor.AirshowPilot.Properties.Settings().Language);
            }
            finally
            {
                AppData.ApplMsgMgr.AppLanguage = english;
            }
        }

        [Fact]
        public void ColoursAndFonts_DialogsShowCurrentAndDefault_OkAppliesShowsMessage_Kept()
        {
            // The current colours and fonts are kept so that finally can put them back for later
            // tests.
            Dictionary<ColorMgr.ColorType, Color> colors = AppData.ApplColorMgr.Colors;
            Dictionary<FontMgr.FontType, Font> fonts = AppData.ApplFontMgr.Fonts;
            FormOptions options;
            try
            {
                using (FormBackground back = ShowOptions(out options, true))
                {
                    CntlOptSettings settings = Field<CntlOptSettings>(options, "cntlSettings");
                    ClickModal<SzDiaAppColors>(Field<Button>(settings, "buttonGoToColors"), dia =>
                    {
                        Assert.Equal(colors[ColorMgr.ColorType.options], dia.Colors[ColorMgr.ColorType.options]);
                        Assert.Equal(Color.FromArgb(110, 85, 147), dia.DefaultColors[ColorMgr.ColorType.options]);
                        // Read, changed and assigned back, so the dialog takes the change through
                        // its setter.
                        var changed = dia.Colors;
                        changed[ColorMgr.ColorType.options] = Color.FromArgb(0, 128, 0);
                        dia.Colors = changed;
                    });
                    Assert.Equal(Color.FromArgb(0, 128, 0), ColorMgr.getColor(ColorMgr.ColorType.Options));
                    Assert.Equal(MsgMgr.getMsg("410ColorsChanged"), Message(back));

                    ClickModal<SzDiaAppFonts>(Field<Button>(settings, "buttonGoToFonts"), dia =>
                    {
                        Assert.Equal(fonts[FontMgr.FontType.Headers], dia.Fonts[FontMgr.FontType.Headers]);
                        Assert.Equal(12f, dia.DefaultFonts[FontMgr.FontType.Headers].Size);
                        var changed = dia.Fonts;
                        changed[FontMgr.FontType.Headers] = new Font(changed[FontMgr.FontType.Headers].FontFamily, 10f, FontStyle.Bold);
                        dia.Fonts = changed;
                    });
                    Assert.Equal(10f, FontMgr.getFont(FontMgr.FontType.Headers).Size);
                    Assert.Equal(MsgMgr.getMsg("410FontsChanged"), Message(back));
                }
                var saved = new dorronor.AirshowPilot.Properties.Settings();
                // Compared as ARGB values, because Color equality also compares names and
                // known-colour state.
                Assert.Equal(Color.FromArgb(0, 128, 0).ToArgb(), saved.ColorOptions.ToArgb());
                Assert.Equal(10f, saved.FontHeaders.Size);
            }
            finally
            {
                AppData.ApplColorMgr.update(colors);
                AppData.ApplFontMgr.update(fonts);
            }
        }

        [Fact]
        public void RecorderOptions_StartsRecorderInOptionsMode_MainWindowWaitsUntilItEnds()
        {
            // Minimised only where a window manager runs (none under xvfb-run): the test checks the waiting.
            string home = Environment.GetEnvironmentVariable("HOME");
            // The recorder process inherits this environment, so its files go into the test
            // directory.
            Environment.SetEnvironmentVariable("HOME", _dir);
            SynchronizationContext oldContext = SynchronizationContext.Current;
            Process fdr = null;
            FormOptions options;
            try
            {
                using (FormBackground back = ShowOptions(out options, true))
                {
                    CntlOptSettings settings = Field<CntlOptSettings>(options, "cntlSettings");
                    Panel mainPanel = Field<Panel>(back.FormMain, "panelMain");
                    // Set before the click, so the launcher it starts runs under a context bound
                    // to the main window. The previous context is restored in finally.
                    SynchronizationContext.SetSynchronizationContext(new FormContext(back));
                    Field<Button>(settings, "buttonGoToFdrOptions").PerformClick();
                    // Polls for up to 300 × 100 ms = 30 s, pumping messages, until the launcher
                    // and its process exist.
                    for (int i = 0; i < 300 && fdr == null; i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(100);
                        object launcher = Field<object>(settings, "fdrLauncherOptions");
                        fdr = launcher == null ? null : Field<Process>(launcher, "processFlightDataRecorder");
                    }
                    Assert.Equal("3", fdr.StartInfo.Arguments);
                    // The recorder must still run after 3 s while the main panel stays disabled.
                    Assert.False(fdr.WaitForExit(3000));
                    Assert.False(mainPanel.Enabled);
                    Assert.Equal(MsgMgr.getMsg("410StatusEditingFdrOptions"), Message(back));

                    // Killing the process stands for the user closing the recorder. The main
                    // window must then enable itself again within 30 s.
                    fdr.Kill();
                    for (int i = 0; i < 300 && !mainPanel.Enabled; i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(100);
                    }
                    Assert.True(mainPanel.Enabled);
                    Assert.False(Field<ToolStripItem>(back.FormMain, "labelMsg").Visible);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("HOME", home);
                SynchronizationContext.SetSynchronizationContext(oldContext);
                try { fdr?.Kill(); } catch (Exception) { }  // ended (and disposed by the launcher) or not started
            }
        }
    }
}
