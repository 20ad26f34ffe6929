using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using dorronor.FDRLibFP;
using sz.UI;
using Xunit;
using static Tests.MainProgramTests;

namespace Tests
{
    /// <summary>
    /// Part 006: the recorder program in its three modes against the simulator stand-in. Recording
    /// runs the program as 005 does; playing and options run it in an application domain of this
    /// process, so that its windows can be driven.
    /// </summary>
    [Collection("Recorder")]
    public class RecorderTests : IClassFixture<RecorderTests.RecordedFlight>
    {
        /// <summary>
        /// The install tree is three directories above the test binaries.
        /// </summary>
        static readonly string Install = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "install"));
        static readonly string Exe = Path.Combine(Install, "Programs", "Dorronor-FlightDataRecorderFP.exe");

        /// <summary>
        /// Two figures at reference point 47.0/8.0 with heading 90, matching the runway given in
        /// Record.
        /// </summary>
        const string FlightProg = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Aerobatic-Flight-Program>" +
            "<RefPoint><Latitude>47.0</Latitude><Longitude>8.0</Longitude><AltitudeFt>0</AltitudeFt><Heading>90</Heading></RefPoint>" +
            "<AerobaticFigures><AerobaticFigure seqNr=\"1\"><title>szgate_line</title></AerobaticFigure>" +
            "<AerobaticFigure seqNr=\"2\"><title>szgate_loop</title></AerobaticFigure></AerobaticFigures></Aerobatic-Flight-Program>";
        /// <summary>
        /// One ground object close to the reference point. It is recorded as one RecItemSceneryPop
        /// and created again when playing.
        /// </summary>
        const string Population = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Population><SimObjects><SimObject seqNr=\"1\">" +
            "<title>apDummyAircraft_small</title><Latitude>47.001</Latitude><Longitude>8.001</Longitude><AltitudeFt>0</AltitudeFt>" +
            "<Heading>90</Heading><OnGround>1</OnGround></SimObject></SimObjects></Population>";
        // Level at the start position; BRAKES shows a figure, the lineup flies through its gate, BRAKES ends it.
        internal const string ScriptToFirstFigure = "title Stand-in Extra 300\npos 47.0 8.0 1500 90\nattitude 0 0\nground 0\nspeed 120\n" +
            "timeout 60\nwaitfor key BRAKES\nwait 4\nkey BRAKES\nwaitfor object szgate_line\n";
        internal const string ScriptFlyFigures = "lineup 400 szgate_line\nwait 11\nkey BRAKES\nwaitfor object szgate_loop\n" +
            "lineup 400 szgate_loop\nwait 11\nkey BRAKES\nwait 2\nquit\n";

        /// <summary>One regular recording (mode 1), shared by the tests.</summary>
        public class RecordedFlight
        {
            /// <summary>
            /// A class fixture, so the long recording runs once and all tests of this class share
            /// it.
            /// </summary>
            public readonly string Dir = NewDir();
            public readonly string MyFlights;
            public readonly FdrOutputDataRecording Output;
            public readonly string SimLog;

            public RecordedFlight()
            {
                MyFlights = Directory.CreateDirectory(Path.Combine(Dir, "MyFlights")).FullName;
                Output = Record(Dir, MyFlights, ScriptToFirstFigure + ScriptFlyFigures, out SimLog);
            }
        }

        readonly RecordedFlight _flight;

        public RecorderTests(RecordedFlight pFlight)
        {
            _flight = pFlight;
        }

        [Fact]
        public void RecordingFollowsTheFlightProgramAndReturnsTheLog()
        {
            Assert.NotNull(_flight.Output);
            // Logs sit in a subfolder named by the last two characters of the log name. For
            // example, a name ending in "42" lies in MyFlights/42/<name>.
            string logDir = Path.Combine(_flight.MyFlights, _flight.Output.FltlogName.Substring(_flight.Output.FltlogName.Length - 2), _flight.Output.FltlogName);
            Assert.True(File.Exists(Path.Combine(logDir, "AirshowPilot.FLT")));
            Assert.Equal("Stand-in Extra 300", _flight.Output.AircraftTitle);
            Assert.True(_flight.Output.Duration > TimeSpan.FromSeconds(15));

            FDRFlightLogFP log = FDRFlightLogFP.CreateFromLogDirectory(logDir, true);
            log.LoadRecItems();
            // Figure indexes start at 0, so two figures give 0 and 1.
            Assert.Equal(new[] { 0, 1 }, log.RecItemsAll.OfType<RecItemFigureShown>().Select(r => r.FigureIdx));
            Assert.Equal(new[] { 0, 1 }, log.RecItemsAll.OfType<RecItemFigureStart>().Select(r => r.FigureIdx));
            Assert.Equal(new[] { 0, 1 }, log.RecItemsAll.OfType<RecItemFigureEnd>().Select(r => r.FigureIdx));
            Assert.Single(log.RecItemsAll.OfType<RecItemSceneryPop>());

            Assert.Contains("created: apStartAreaMarker", _flight.SimLog);
            Assert.Contains("created: szgate_loop", _flight.SimLog);
            Assert.Contains("SHOW [green] ", _flight.SimLog);
            // A figure ended at the recorder's prompt lasts the evaluation's 7 s.
            double[] times = _flight.SimLog.Split('\n').Where(l => l.Contains("SHOW") && (l.EndsWith("fly the figure") || l.EndsWith("to finish it"))).Take(2)
                .Select(l => double.Parse(l.Trim().Split(' ')[0], CultureInfo.InvariantCulture)).ToArray();
            // For example, prompts at 12.0 s and 19.0 s differ by exactly 7 and pass.
            Assert.True(times[1] - times[0] >= 7);
        }

        [Fact]
        public void RecordingBrokenOffByPauseKeepsNoLog()
        {
            string dir = NewDir();
            string myFlights = Directory.CreateDirectory(Path.Combine(dir, "MyFlights")).FullName;
            string simLog;
            // A pause breaks off the recording, so no result is written and Record returns null.
            Assert.Null(Record(dir, myFlights, ScriptToFirstFigure + "pause 1\nwait 2\nquit\n", out simLog));
            Assert.Empty(Directory.GetFiles(myFlights, "*.fdrlog", SearchOption.AllDirectories));
        }

        [Fact]
        public void PlayingShowsFiguresMarksAndGoesToAMark()
        {
            string dir = NewDir();
            // Searched, because the log lies in a subfolder below MyFlights.
            string logDir = Directory.GetDirectories(_flight.MyFlights, _flight.Output.FltlogName, SearchOption.AllDirectories).Single();
            string input = WriteInput(dir, new FdrInputDataPlaying(logDir, false, _flight.MyFlights));
            string simLog = Path.Combine(dir, "sim.log");
            FDRFlightLogFP log = FDRFlightLogFP.CreateFromLogDirectory(logDir, true);
            log.LoadRecItems();
            // Written with the invariant culture so it matches the text of the SETPOS line in the
            // simulator log. It reaches the step as pData[1], and the log path as pData[0].
            string lat = Convert.ToString(log.RecItemsAll.OfType<RecItemFigureEnd>().Last().DataFDR.latitude, CultureInfo.InvariantCulture);
            RunProgram(dir, simLog, "timeout 30\nwaitfor key NONE\nquit\n", new[] { "2", input }, "FormMainFPPlaying", nameof(DrivePlaying), simLog, lat);
            string text = File.ReadAllText(simLog);
            Assert.Contains("flight loaded: " + Path.Combine(logDir, "AirshowPilot.FLT"), text);
            Assert.Contains("EVENT 0 SLEW_ON", text);
            Assert.Contains("created: szgate_loop", text);
            Assert.Contains("created: apDummyAircraft_small", text);
        }

        /// <summary>Figure marks on the bar, no user marks, play and stop, a mark as interval begin, go to it.</summary>
        static void DrivePlaying(Form main, string[] pData)
        {
            // The window lives on the program's UI thread, so its controls are read through
            // Invoke.
            Assert.True(WaitFor(() => (bool)main.Invoke(new Func<bool>(() => Field<ToolStripButton>(main, "buttonPlay").Enabled))));
            SzIntervalBar bar = Field<SzIntervalBar>(main, "flightLogInterval");
            SzMarkLabel[] labels = (SzMarkLabel[])main.Invoke(new Func<SzMarkLabel[]>(() => bar.Controls.OfType<SzMarkLabel>().ToArray()));
            // Four marks for the two figures, all read-only, and adding a mark is disabled.
            Assert.Equal(4, labels.Length);
            Assert.True(labels.All(l => l.Mark.ReadOnly));
            Assert.Contains("Level line", labels[0].Mark.InfoText);
            Assert.False(Field<ToolStripMenuItem>(main, "menuAddMark").Enabled);
            Assert.NotEqual(ColorMgr.getColor(ColorMgr.ColorType.CurveLine2), ColorMgr.getColor(ColorMgr.ColorType.PanelBack));

            main.Invoke(new Action(() => Field<ToolStripButton>(main, "buttonPlay").PerformClick()));
            Assert.False(Field<ToolStripButton>(main, "buttonPlay").Enabled);
            main.Invoke(new Action(() => Field<ToolStripButton>(main, "buttonStop").PerformClick()));

            SzMarkLabel end = labels.Last();
            // Only log lines written after the go-to are searched for the SETPOS.
            int logLength = File.ReadAllText(pData[0]).Length;
            main.Invoke(new Action(() =>
            {
                // Both menu items act on the mark the menu was opened for, so each is clicked
                // right after its own right click, all on the UI thread.
                RightClick(end);
                Field<ToolStripMenuItem>(main, "menuGateAsBeg").PerformClick();
                RightClick(end);
                Field<ToolStripMenuItem>(main, "menuGateGoto").PerformClick();
                Field<ContextMenuStrip>(main, "contextMenuMarkAeroFigure").Close();
            }));
            Assert.Equal(end.Mark.TimeStamp, bar.ValueBeg);
            Assert.True(WaitFor(() => File.ReadAllText(pData[0]).Substring(logLength).Contains("-> SETPOS 0 " + pData[1] + " ")));
        }

        [Fact]
        public void OptionsAreSavedAndShownAtTheNextStart()
        {
            string dir = NewDir();
            RunProgram(dir, null, null, new[] { "3" }, "FormOptionsFP", nameof(DriveOptionsChange));
            RunProgram(dir, null, null, new[] { "3" }, "FormOptionsFP", nameof(DriveOptionsCheck));
        }

        /// <summary>The window is shown before its Load fills it.</summary>
        static bool OptionsLoaded(Form options)
        {
            // DataSource is set only once Load has run.
            return (bool)options.Invoke(new Func<bool>(() => Field<ComboBox>(options, "comboBoxShowAcftFigures").DataSource != null));
        }

        static void DriveOptionsChange(Form options, string[] pData)
        {
            Assert.True(WaitFor(() => OptionsLoaded(options)));
            options.Invoke(new Action(() =>
            {
                Field<NumericUpDown>(options, "numUpDownGateWidth").Value = 4;
                Field<NumericUpDown>(options, "numUpDownGateHeight").Value = 35;
                Field<ComboBox>(options, "comboBoxShowAcftFigures").SelectedValue = "Stand-in Piper Cub";
                Field<Button>(options, "buttonOK").PerformClick();
            }));
            // OK closes the window.
            Assert.True(WaitFor(() => OpenForm("FormOptionsFP") == null));
        }

        static void DriveOptionsCheck(Form options, string[] pData)
        {
            Assert.True(WaitFor(() => OptionsLoaded(options)));
            options.Invoke(new Action(() =>
            {
                Assert.Equal(4, Field<NumericUpDown>(options, "numUpDownGateWidth").Value);
                Assert.Equal(35, Field<NumericUpDown>(options, "numUpDownGateHeight").Value);
                Assert.Equal("Stand-in Piper Cub", Field<ComboBox>(options, "comboBoxShowAcftFigures").SelectedValue);
                // Defaults, then Cancel: opened again, the dialog shows the kept values.
                Field<Button>(options, "buttonReset").PerformClick();
                Field<Button>(options, "buttonCancel").PerformClick();
            }));
            // Waits until the dialog is closed and no longer modal before opening it again.
            Assert.True(WaitFor(() => OpenForm("FormOptionsFP") == null && !options.Modal));
            Form main = OpenForm("FormMainFPOptions");
            // BeginInvoke, because the menu opens the dialog modally and Invoke would block until
            // it closes.
            main.BeginInvoke(new Action(() => Field<ToolStripMenuItem>(main, "menuMoreOptions").PerformClick()));
            // The reopened dialog showing width 4 proves that Reset followed by Cancel kept the
            // stored values.
            Assert.True(WaitFor(() => OpenForm("FormOptionsFP") != null && (decimal)options.Invoke(new Func<decimal>(() => Field<NumericUpDown>(options, "numUpDownGateWidth").Value)) == 4));
            options.Invoke(new Action(options.Close));
        }

        static FdrOutputDataRecording Record(string pDir, string pMyFlights, string pScript, out string pSimLog)
        {
            string pop = Path.Combine(pDir, "pop.xml");
            File.WriteAllText(pop, Population);
            string input = WriteInput(pDir, new FdrInputDataRecording("TwoFigures.xml", FlightProg,
                new SzRefPointRunway(47.0, 8.0, 0, 90, "TEST", "09"), new[] { pop }, true, false, false, pMyFlights));
            File.WriteAllText(Path.Combine(pDir, "script.txt"), pScript);
            // Recording runs the program as a separate process under mono, with mode 1 and the
            // input file.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Exe + "\" 1 \"" + input + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.EnvironmentVariables["HOME"] = pDir;
            psi.EnvironmentVariables["FLIGHTSIM_PORT"] = FreePort().ToString();
            psi.EnvironmentVariables["FLIGHTSIM_SCRIPT"] = Path.Combine(pDir, "script.txt");
            psi.EnvironmentVariables["FLIGHTSIM_LOG"] = pSimLog = Path.Combine(pDir, "sim.log");
            using (Process p = Process.Start(psi))
            {
                FdrOutputDataRecording output = null;
                try
                {
                    // The program writes its result to standard output as one BinaryFormatter
                    // object. Reading it before WaitForExit keeps the child from blocking on a
                    // full pipe. When nothing usable is written, the SerializationException leaves
                    // output null.
                    output = (FdrOutputDataRecording)new BinaryFormatter().Deserialize(p.StandardOutput.BaseStream);
                }
                catch (SerializationException)
                {
                }
                Assert.True(p.WaitForExit(90000), "the recorder did not exit");
                // The out parameter first holds the log path, then the log's contents.
                pSimLog = File.ReadAllText(pSimLog);
                return output;
            }
        }

        /// <summary>
        /// Starts the program with pArgs in an application domain of its own (its own statics, its
        /// own WinForms), waits there for an open form of type pFormType, hands it to the step
        /// method pStep of this class, then exits the program.
        /// </summary>
        static void RunProgram(string pDir, string pSimLog, string pScript, string[] pArgs, string pFormType, string pStep, params string[] pData)
        {
            // Environment variables are process-wide, so they are saved here and restored in
            // finally. A null value removes a variable.
            string[] vars = { "XDG_DATA_HOME", "FLIGHTSIM_PORT", "FLIGHTSIM_LOG", "FLIGHTSIM_SCRIPT" };
            string[] saved = vars.Select(Environment.GetEnvironmentVariable).ToArray();
            if (pScript != null)
                File.WriteAllText(Path.Combine(pDir, "script.txt"), pScript);
            string[] values = { Path.Combine(pDir, "data"), FreePort().ToString(), pSimLog, pScript == null ? null : Path.Combine(pDir, "script.txt") };
            for (int i = 0; i < vars.Length; i++)
                Environment.SetEnvironmentVariable(vars[i], values[i]);
            // The same setup information as this domain, so the program's and the tests'
            // assemblies resolve from the same base directory.
            AppDomain domain = AppDomain.CreateDomain("Recorder", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                Driver driver = (Driver)domain.CreateInstanceAndUnwrap(typeof(Driver).Assembly.FullName, typeof(Driver).FullName);
                // Run returns the error as text, so nothing has to be serialized across the domain
                // boundary. Null means the step passed.
                Assert.Null(driver.Run(pArgs, pFormType, pStep, pData));
            }
            finally
            {
                // Unloading discards the program's statics and WinForms state before the next run.
                AppDomain.Unload(domain);
                for (int i = 0; i < vars.Length; i++)
                    Environment.SetEnvironmentVariable(vars[i], saved[i]);
            }
        }

        /// <summary>Runs the program and a step method inside the program's application domain.</summary>
        public class Driver : MarshalByRefObject
        {
            public string Run(string[] pArgs, string pFormType, string pStep, string[] pData)
            {
                Exception error = null;
                // ExecuteAssembly blocks until the program's Main returns, so it runs on a thread
                // of its own.
                Thread ui = new Thread(() =>
                {
                    try { AppDomain.CurrentDomain.ExecuteAssembly(Exe, pArgs); }
                    catch (Exception e) { error = e; }
                });
                // WinForms needs a single-threaded apartment.
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                try
                {
                    Form form = null;
                    // The handle must exist before the step can Invoke on the form.
                    Assert.True(WaitFor(() => (form = OpenForm(pFormType)) != null && form.IsHandleCreated && form.Visible));
                    // The step is found by name among the static non-public methods. Its
                    // exceptions arrive wrapped in TargetInvocationException and are unwrapped
                    // below.
                    typeof(RecorderTests).GetMethod(pStep, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { form, pData });
                }
                catch (TargetInvocationException e)
                {
                    error = e.InnerException;
                }
                catch (Exception e)
                {
                    error = e;
                }
                finally
                {
                    // This also matches the mode-specific main forms, since OpenForm compares by
                    // name prefix.
                    Form main = OpenForm("FormMainFP");
                    if (main != null)
                        main.Invoke(new Action(Application.Exit));  // as File - Exit does
                    // Bounded wait, so a program that does not exit cannot hang the run.
                    ui.Join(30000);
                }
                return error == null ? null : error.ToString();
            }
        }

        /// <summary>Opens the control's context menu as a right click does (WM_CONTEXTMENU).</summary>
        static void RightClick(Control pControl)
        {
            System.Drawing.Point p = pControl.PointToScreen(System.Drawing.Point.Empty);
            // lParam holds the screen point with Y in the high word and X in the low 16 bits. For
            // example, X=100 and Y=200 give 0x00C80064.
            Message m = Message.Create(pControl.Handle, 0x007B, pControl.Handle, (IntPtr)((p.Y << 16) | (p.X & 0xFFFF)));
            // The message is handed straight to WndProc, so no real mouse input is needed.
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pControl, new object[] { m });
        }

        static Form OpenForm(string pTypeName)
        {
            // Copied with ToList because the open forms belong to another thread. A prefix match
            // means "FormMainFP" also finds "FormMainFPPlaying".
            return Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(f => f.GetType().Name.StartsWith(pTypeName));
        }

        static string WriteInput(string pDir, FdrInputDataBase pInput)
        {
            // One fixed name per directory, so a second call in the same directory overwrites the
            // file.
            string file = Path.Combine(pDir, "input.dat");
            using (FileStream fs = File.Create(file))
            {
                new BinaryFormatter().Serialize(fs, pInput);
            }
            return file;
        }

        static string NewDir()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "RecorderTests", Guid.NewGuid().ToString("N"))).FullName;
        }

        internal static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }
}
