/*
 * Runs the record mode of the main form as a tray-icon window without menu or tool strip. Setup
 * reads an FdrInputDataRecording object from the file named by the second program argument or from
 * standard input. It parses the flight program XML into the population to record and, if asked,
 * into a second "freeze" population that shows example flights and end gates. It also loads extra
 * population files, builds a ring of start-area markers, hands all of it to the recorder and
 * starts the simulator. Recording starts once, when SimConnect is connected. When the recorder
 * becomes inactive with a flight log, a summary FdrOutputDataRecording is binary-serialized to
 * standard output. A user close only hides the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.IO;

using sz.SimConnectUtils;   
using sz.UI;                  
using sz.Utils;               
using sz.FDRLib;            
using dorronor.FDRLibFP;            
using dorronor.Aerobatics;      
using sz.FSPopulateUtils; 

namespace dorronor.FlightDataRecorderFP
{
  //############################################################################
  //############################################################################
  class FormMainFPRecording : FormMainFPBase
  {
    // FDR Input Data
    private FdrInputDataRecording InputDataRecording;

    #region Init

    // ==========================================================================
    public FormMainFPRecording()
    // ==========================================================================
    {
      // Creates the tray icon and its menu before the checks below use notifyIcon.
      InitializeComponent();

      // In design mode no recorder exists, so the event subscriptions below are skipped as well.
      if (ApplRecorder == null)
      {
        // Design mode 
        return;
      }

      menuStripMain.Visible = false;
      toolStrip.Visible = false;
      MarkListCollapsed = true;
      // The designer text is a message key and is replaced by the localized text for it.
      notifyIcon.Text = MsgMgr.getMsg(notifyIcon.Text);

      ApplSimConnectHandler.StatusChanged += ApplSimConnectHandler_StatusChanged;

      // Used to write the result to standard output once recording stops.
      ApplRecorder.StatusChanged += ApplRecorder_StatusChanged;
    }

    // ==========================================================================
    protected override void DefWndProc(ref Message m)
    // ==========================================================================
    {
      // Each window message is offered to the SimConnect handler first; if the handler claims it,
      // default processing is skipped.
      try
      {
        if (ApplSimConnectHandler != null && ApplSimConnectHandler.receiveMessage(m.Msg))
        {
          return;
        }

        base.DefWndProc(ref m);
      }
      catch (Exception e)
      {
        // Any exception here asks whether to exit; answering No keeps the application running and
        // drops the message.
        DialogResult result = MessageBox.Show(
         MsgMgr.getMsg("005GlobalExceptionAskExit", e.Message),
         "Global Exception",
         MessageBoxButtons.YesNo,
         MessageBoxIcon.Question);
        if (result == System.Windows.Forms.DialogResult.Yes)
        {
          Application.Exit();
        }
      }
    }

    // ==========================================================================
    public override void Setup()
    // ==========================================================================
    {
      base.Setup();

      FSPopulationFP fsPop;
      List<FSPopulationBase> fsPopList = new List<FSPopulationBase>();
      FSPopulationFP fsPopFreeze;
      List<FSPopulation> popList;
      FSPopulation pop;
      FSPopulation popStart;

      // --- FDR Input --------------------------------------
      Stream s = null;
      try
      {
        BinaryFormatter bformatter = new BinaryFormatter();
        bformatter.Binder = new FdrInputDataBinder();
        // Same input protocol as play mode: ProgramArgs[1] is a file path, otherwise standard
        // input is read.
        if (AppData.ProgramArgs.Length >= 2)
        {
          s = new System.IO.FileStream(AppData.ProgramArgs[1], System.IO.FileMode.Open, System.IO.FileAccess.Read);
        }
        else
        {
          s = Console.OpenStandardInput();
        }

        InputDataRecording = (FdrInputDataRecording)bformatter.Deserialize(s);
      }
      catch (Exception e)
      {
        // Read, deserialize and cast failures all become one localized startup error.
        throw new Exception(MsgMgr.getMsg("005StartupInvalidInputData", e.Message));
      }
      finally
      {
        if (s != null) s.Close();
      }


      // --- FSPop for Recording -------------------------------

      fsPop = new FSPopulationFP();
      try
      {
        // A flight program that fails to parse aborts Setup with a localized load error.
        fsPop.Parse(InputDataRecording.FlightProgName, InputDataRecording.FlightProgXmlString, false);
      }
      catch (Exception e)
      {
        throw new Exception(MsgMgr.getMsg("005FlightProgLoadError", e.Message));
      }

      fsPop.setRefPoint(InputDataRecording.RefPoint, true);

      // The recorded population shows example flights only on request and never creates end gates.
      fsPop.CreateExampleFlightsInFS = InputDataRecording.ShowExampleFlight;
      fsPop.CreateGatesEndInFS = false;
      fsPop.FtBetweenFigures = ApplOptionsFP.DistanceBetweenFiguresFt;

      fsPop.ExampleAircraftTitle = ApplOptionsFP.ShowAircraftTitleFigure;

      // --- FSPop for Freeze Flight Prog -------------------------------
      if (InputDataRecording.ShowFreezeFlightProg)
      {
        // The freeze copy is parsed separately from the same name and XML; it always shows example
        // flights and end gates and uses its own aircraft title option.
        fsPopFreeze = new FSPopulationFP();
        try
        {
          fsPopFreeze.Parse(InputDataRecording.FlightProgName, InputDataRecording.FlightProgXmlString, false);
        }
        catch (Exception e)
        {
          throw new Exception(MsgMgr.getMsg("005FlightProgLoadError", e.Message));
        }

        fsPopFreeze.setRefPoint(InputDataRecording.RefPoint, true);
        fsPopFreeze.CreateExampleFlightsInFS = true;
        fsPopFreeze.CreateGatesEndInFS = true;
        fsPopFreeze.FtBetweenFigures = ApplOptionsFP.DistanceBetweenFiguresFt;

        fsPopFreeze.ExampleAircraftTitle = ApplOptionsFP.ShowAircraftTitleFlightProg;

        // Only the freeze copy and the start markers go into fsPopList; the recorded population is
        // passed to the recorder separately.
        fsPopList.Add(fsPopFreeze);
      }


      // --- FSPop for Population Files -------------------------------
      popList = new List<FSPopulation>();
      // A null list means no extra population files.
      if (InputDataRecording.PopulationFullFileNames != null)
      {
        foreach (string fileName in InputDataRecording.PopulationFullFileNames)
        {
          pop = new FSPopulation();
          // A file that fails to load is silently left out of popList.
          try
          {
            pop.load(fileName, false);
            popList.Add(pop);
          }
          catch
          {
            // tja bye bye 
          }
        }
      }

      // --- FSPop for Start Pos -------------------------------

      FDRFlightLogBase.LogDirectoryRoot = InputDataRecording.OutputDir;

      // Null unless a marker title is configured and present in FSSimObjList; in that case no
      // markers are shown.
      popStart = GetStartAreaPopulation(fsPop.StartPos);
      if (popStart != null)
      {
        fsPopList.Add(popStart);
      }

      ((FlightDataRecorderFP)ApplRecorder).Load(fsPop, popList, fsPopList, !InputDataRecording.IsTraining);

      bool flightLoaded;
      // No flight file can be loaded when recording, so the loaded flag is ignored.
      StartFS(out flightLoaded); // kein Load möglich

      // Arms a single automatic recording start for the first connected status.
      _fltprogToBeStarted = true;

      // Called directly so recording also starts if SimConnect is already connected at this point.
      ApplSimConnectHandler_StatusChanged(null, null);
    }

    // ==========================================================================
    FSPopulation GetStartAreaPopulation(PosAbs pStartPoint)
    // ==========================================================================
    {
      if (string.IsNullOrEmpty(ApplOptionsFP.StartAreaMarkerTitle) ||
        !AppData.FSSimObjList.ContainsKey(ApplOptionsFP.StartAreaMarkerTitle))
      {
        return null;
      }

      FSPopulation fsPop = new FSPopulation("StartAreaMarker");

      // The tolerance radius is converted from miles to feet.
      double distFt = SzUtils.MilesToFeet((double)ApplOptionsFP.StartPointToleranceDistMiles);

      // 16 headings (0, 22.5, … 337.5) times 3 altitude offsets give 48 markers around the start
      // point.
      for (double heading = 0; heading < 360; heading += 22.5)
      {
        for (int i = -1; i <= 1; i++)
        {
          // With a tolerance of 500 ft, i = -1, 0, 1 yields -500, 0 and +500 ft.
          int altToleranceFt = i * ApplOptionsFP.StartPointToleranceAltitudeFt;


          PosAbsRelative p = new PosAbsRelative(distFt, heading, altToleranceFt, heading, 0, 0);
          // The relative offset is added to the start point on the great circle.
          PosAbs pAbs = SzUtils.GCAddPosAbsRelative(pStartPoint, p);

          sz.SimObjects.SimObjCreaAlt so =
            new sz.SimObjects.SimObjCreaAlt(ApplOptionsFP.StartAreaMarkerTitle,
                                            pAbs.Latitude, pAbs.Longitude, pAbs.Heading,
                                            pAbs.Pitch, pAbs.Bank, pAbs.Altitude, false);
          fsPop.AddSimObj(so);
        }
      }
      return fsPop;
    }
    // ==========================================================================
    protected override void GetSettings()
    // ==========================================================================
    {
      base.GetSettings();

      // Keeps the mark list collapsed even after the settings have been reloaded.
      MarkListCollapsed = true;
    }

    #endregion


    #region EventHandling

    /// <summary>
    /// Set at the end of Setup and cleared after the first automatic start.
    /// </summary>
    bool _fltprogToBeStarted;

    // ==========================================================================
    void ApplSimConnectHandler_StatusChanged(object sender, EventArgs e)
    // ==========================================================================
    {
      if (ApplSimConnectHandler.status == SimConnectHandler.Status.connected &&
          _fltprogToBeStarted)
      {
        buttonStartRecording_Click(sender, e);
        // Cleared only after the start call returns; if that call throws, the flag stays set and
        // the next connected status tries again.
        _fltprogToBeStarted = false;
      }
    }

    // ==========================================================================
    void ApplRecorder_StatusChanged(object sender, EventArgs e)
    // ==========================================================================
    {
      // Übergabe an Import Mode 
      if (!ApplRecorder.IsActive && ApplRecorder.FlightLog != null)
      {
        // Requires StartTime and Duration to have values; reading Value on an empty nullable
        // throws.
        FdrOutputDataRecording outputData = new FdrOutputDataRecording(ApplRecorder.FlightLog.Key, ApplRecorder.FlightLog.StartTime.Value, ApplRecorder.FlightLog.Duration.Value, ApplRecorder.FlightLog.AcftTitle, ApplRecorder.FlightLog.AcftName);
        Stream s = Console.OpenStandardOutput();
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Serialize(s, outputData);
        s.Flush();
        // Closes standard output after writing the one result object.
        s.Close();
      }
    }

    // ==========================================================================
    private void simConnector_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // background thread beendet 
      if (this.Disposing) return;

      // A background connector error ends the application.
      if (e.Error != null)
      {
        Application.Exit();
        return;
      }

      // A cancelled connection is ignored and the form stays open.
      if (e.Cancelled)
      {
        return;
      }

      // Result must be a bool; false ends the application.
      bool success = (bool)e.Result;

      if (!success)
      {
        Application.Exit();
        return;
      }

    }


    // ==========================================================================
    void FormMainFPRecording_FormClosing(object sender, FormClosingEventArgs e)
    // ==========================================================================
    {
      // A user close only hides the window to the tray; closes from Application.Exit or other
      // reasons go ahead.
      if (e.CloseReason == CloseReason.UserClosing)
      {
        Hide();
        e.Cancel = true;
      }
    }

    // ==========================================================================
    public override void ShuttingDown()
    // ==========================================================================
    {
      base.ShuttingDown();
      // The tray icon is cleared after the base shutdown has run.
      notifyIcon.Icon = null;
    }
    // ==========================================================================
    private void menuIconShow_Click(object sender, EventArgs e)
    // ==========================================================================
    {
      // Activate after Show brings the restored window to the front.
      Show();
      Activate();
    }
    // ==========================================================================
    private void menuIconExit_Click(object sender, EventArgs e)
    // ==========================================================================
    {
      // Exits through Application.Exit, so FormClosing sees a reason other than a user close and
      // does not cancel.
      Application.Exit();
    }
    // ==========================================================================
    private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
    // ==========================================================================
    {
      Show();
      Activate();
    }
    #endregion

    #region Windows Form Designer generated code

    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Visible from start-up; its menu offers Show and Exit, and a double click shows the form.
    /// </summary>
    private System.Windows.Forms.NotifyIcon notifyIcon;
    private System.Windows.Forms.ContextMenuStrip contextMenuIcon;
    private sz.UI.SzToolStripMenuItem menuIconShow;
    private sz.UI.SzToolStripMenuItem menuIconExit;

    // Clean up any resources being used.
    // ==========================================================================
    protected override void Dispose(bool disposing)
    // ==========================================================================
    {
      // Only the designer container is disposed here; the base class disposes the rest.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    // Required method for Designer support - do not modify
    // the contents of this method with the code editor.
    // ==========================================================================
    private void InitializeComponent()
    // ==========================================================================
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMainFPRecording));
      this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
      this.contextMenuIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.menuIconShow = new sz.UI.SzToolStripMenuItem();
      this.menuIconExit = new sz.UI.SzToolStripMenuItem();
      this.contextMenuIcon.SuspendLayout();
      this.SuspendLayout();
      // 
      // flightLogInterval
      // 
      this.flightLogInterval.Size = new System.Drawing.Size(659, 72);
      // 
      // simConnector
      // 
      this.simConnector.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.simConnector_RunWorkerCompleted);
      // 
      // notifyIcon
      // 
      this.notifyIcon.ContextMenuStrip = this.contextMenuIcon;
      this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
      this.notifyIcon.Text = "011ToolTip";
      this.notifyIcon.Visible = true;
      this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
      // 
      // contextMenuIcon
      // 
      this.contextMenuIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuIconShow,
            this.menuIconExit});
      this.contextMenuIcon.Name = "contextMenuIcon";
      this.contextMenuIcon.ShowImageMargin = false;
      this.contextMenuIcon.Size = new System.Drawing.Size(95, 48);
      // 
      // menuIconShow
      // 
      this.menuIconShow.Name = "menuIconShow";
      this.menuIconShow.Size = new System.Drawing.Size(94, 22);
      this.menuIconShow.Text = "011Show";
      this.menuIconShow.ToolTipText = "";
      this.menuIconShow.Click += new System.EventHandler(this.menuIconShow_Click);
      // 
      // menuIconExit
      // 
      this.menuIconExit.Name = "menuIconExit";
      this.menuIconExit.Size = new System.Drawing.Size(94, 22);
      this.menuIconExit.Text = "011Exit";
      this.menuIconExit.ToolTipText = "";
      this.menuIconExit.Click += new System.EventHandler(this.menuIconExit_Click);
      // 
      // FormMainFPRecording
      // 
      this.ClientSize = new System.Drawing.Size(992, 156);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormMainFPRecording";
      this.Text = "010FormMainRecordMode";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMainFPRecording_FormClosing);
      this.contextMenuIcon.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }


    // ==========================================================================

    #endregion

  }
}
