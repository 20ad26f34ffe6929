/*
 * Runs the play mode of the main form: Setup reads an FdrInputDataPlaying object, serialized with
 * BinaryFormatter, from the file named by the second program argument or from standard input. It
 * then sets the log root, starts the simulator with the flight log's flight file and loads the log
 * into the player. The begin and end marks of aerobatic figures share one context menu, whose
 * handlers find the clicked label through SourceControl and then show it, gate the log interval on
 * it or move the aircraft to it. The SaveFltLogEditInfo flag from the input decides whether marks
 * may be added and saved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.ComponentModel;
using System.IO;

using sz.UI;                  
using sz.Utils;               
using sz.FDRLib;            
using dorronor.FDRLibFP;            
using sz.SimConnectUtils;   

namespace dorronor.FlightDataRecorderFP
{
  //############################################################################
  //############################################################################
  class FormMainFPPlaying : FormMainFPBase
  {
    /// <summary>
    /// Owns the context menu created in InitializeComponent, so Dispose releases it through this
    /// container.
    /// </summary>
    System.ComponentModel.IContainer components;
    protected System.Windows.Forms.ContextMenuStrip contextMenuMarkAeroFigure;
    private sz.UI.SzToolStripMenuItem menuShowGate;
    private sz.UI.SzToolStripMenuItem menuGateAsBeg;
    private sz.UI.SzToolStripMenuItem menuGateAsEnd;
    private sz.UI.SzToolStripMenuItem menuGateGoto;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

    // FDR Input Data
    private FdrInputDataPlaying InputDataPlaying;

    #region Init

    #region Windows Form Designer generated code

    // Clean up any resources being used.
    // ==========================================================================
    protected override void Dispose(bool disposing)
    // ==========================================================================
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    // Required method for Designer support - do not modify
    // the contents of this method with the code editor.
    // ==========================================================================
    private void InitializeComponent()
    // ==========================================================================
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMainFPPlaying));
      this.contextMenuMarkAeroFigure = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.menuShowGate = new sz.UI.SzToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.menuGateAsBeg = new sz.UI.SzToolStripMenuItem();
      this.menuGateAsEnd = new sz.UI.SzToolStripMenuItem();
      this.menuGateGoto = new sz.UI.SzToolStripMenuItem();
      this.contextMenuMarkAeroFigure.SuspendLayout();
      this.SuspendLayout();
      // 
      // contextMenuMarkUser
      // 
      this.contextMenuMarkAeroFigure.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuShowGate,
            this.toolStripSeparator1,
            this.menuGateAsBeg,
            this.menuGateAsEnd,
            this.menuGateGoto});
      this.contextMenuMarkAeroFigure.Name = "contextMenuMarkUser";
      this.contextMenuMarkAeroFigure.Size = new System.Drawing.Size(148, 98);
      // 
      // menuShowGate
      // 
      this.menuShowGate.Image = ((System.Drawing.Image)(resources.GetObject("menuShowGate.Image")));
      this.menuShowGate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.menuShowGate.Name = "menuShowGate";
      this.menuShowGate.Size = new System.Drawing.Size(147, 22);
      this.menuShowGate.Text = "016ShowMark";
      this.menuShowGate.ToolTipText = "";
      this.menuShowGate.Click += new System.EventHandler(this.menuShowGate_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(144, 6);
      // 
      // menuGateAsBeg
      // 
      this.menuGateAsBeg.Image = ((System.Drawing.Image)(resources.GetObject("menuGateAsBeg.Image")));
      this.menuGateAsBeg.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.menuGateAsBeg.Name = "menuGateAsBeg";
      this.menuGateAsBeg.Size = new System.Drawing.Size(147, 22);
      this.menuGateAsBeg.Text = "016MarkAsBeg";
      this.menuGateAsBeg.ToolTipText = "";
      this.menuGateAsBeg.Click += new System.EventHandler(this.menuGateAsBeg_Click);
      // 
      // menuGateAsEnd
      // 
      this.menuGateAsEnd.Image = ((System.Drawing.Image)(resources.GetObject("menuGateAsEnd.Image")));
      this.menuGateAsEnd.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.menuGateAsEnd.Name = "menuGateAsEnd";
      this.menuGateAsEnd.Size = new System.Drawing.Size(147, 22);
      this.menuGateAsEnd.Text = "016MarkAsEnd";
      this.menuGateAsEnd.ToolTipText = "";
      this.menuGateAsEnd.Click += new System.EventHandler(this.menuGateAsEnd_Click);
      // 
      // menuGateGoto
      // 
      this.menuGateGoto.Image = ((System.Drawing.Image)(resources.GetObject("menuGateGoto.Image")));
      this.menuGateGoto.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.menuGateGoto.Name = "menuGateGoto";
      this.menuGateGoto.Size = new System.Drawing.Size(147, 22);
      this.menuGateGoto.Text = "016GotoMark";
      this.menuGateGoto.ToolTipText = "";
      this.menuGateGoto.Click += new System.EventHandler(this.menuGateGoto_Click);
      // 
      // FormMainFPPlaying
      // 
      this.ClientSize = new System.Drawing.Size(992, 221);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "FormMainFPPlaying";
      this.Text = "010FormMainPlayMode";
      this.contextMenuMarkAeroFigure.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }


    // ==========================================================================
    public FormMainFPPlaying()
    // ==========================================================================

    #endregion
    {
      // Must run first, because the lines below attach contextMenuMarkAeroFigure, which is null
      // until this call.
      InitializeComponent();

      // Meeine Marks überschreiben !
      MarkAeroFigureBeg.ContextMenuStrip = contextMenuMarkAeroFigure;
      MarkAeroFigureBeg.Color = ApplColorMgr.Colors[ColorMgr.ColorType.AerobaticsFigureBeg];
      MarkAeroFigureBeg.FormatText = "020FigureBegin";

      // Both figure marks get the same menu instance, so the click handlers cannot tell them apart
      // by sender and use SourceControl instead.
      MarkAeroFigureEnd.ContextMenuStrip = contextMenuMarkAeroFigure;
      MarkAeroFigureEnd.Color = ApplColorMgr.Colors[ColorMgr.ColorType.AerobaticsFigureEnd];
      MarkAeroFigureEnd.FormatText = "020FigureEnd";

      // Play mode never records, so the inherited record button is hidden.
      buttonStartRecording.Visible = false;

      // Subscribed once per form; the handler only acts after Setup has loaded a flight into the
      // player.
      ApplSimConnectHandler.StatusChanged += ApplSimConnectHandler_StatusChanged;


    }


    // ==========================================================================
    public override void Setup()
    // ==========================================================================
    {
      // The base setup runs before the input data is read.
      base.Setup();

      // --- FDR Input --------------------------------------
      Stream s = null;
      try
      {
        BinaryFormatter bformatter = new BinaryFormatter();
        // The custom binder resolves the serialized type names while the stream is deserialized.
        bformatter.Binder = new FdrInputDataBinder();
        // ProgramArgs[1] is a file path; with fewer than two arguments the data is read from
        // standard input instead.
        if (AppData.ProgramArgs.Length >= 2)
        {
          s = new System.IO.FileStream(AppData.ProgramArgs[1], System.IO.FileMode.Open, System.IO.FileAccess.Read);
        }
        else
        {
          s = Console.OpenStandardInput();
        }
        
        // A stream holding some other type fails this cast and ends up in the catch below, like
        // any read or format error.
        InputDataPlaying = (FdrInputDataPlaying)bformatter.Deserialize(s);
      }
      catch (Exception e)
      {
        // Every failure is rethrown as a plain Exception with a localized message that embeds the
        // original message; the original exception is not attached as inner exception.
        throw new Exception(MsgMgr.getMsg("005StartupInvalidInputData", e.Message));
      }
      finally
      {
        // Closes the file or standard input on both the success and the failure path.
        if (s != null) s.Close();
      }

      // --- Flight Log Open -------------------------------------


      FDRFlightLogBase.LogDirectoryRoot = InputDataPlaying.OutputDirImports;
      // With a null or empty log name nothing is loaded and the simulator is not started here.
      if (!String.IsNullOrEmpty(InputDataPlaying.FlightLogName))
      {
        FDRFlightLogFP flightLog = FDRFlightLogFP.CreateFromLogDirectory(InputDataPlaying.FlightLogName, false);

        bool flightLoaded;
        // StartFS reports through flightLoaded whether the flight file was already loaded.
        StartFS(flightLog.FSFlightFileFullName, out flightLoaded);

        if (flightLoaded)
        {
          // Clearing the flag prevents a second load when the connection comes up, and it lets the
          // status handler below send SLEW_ON.
          LoadFSFlightWhenFSConnected = false;
        }

        _load(flightLog, CheckState.Unchecked, false);
      }


    }

    // ==========================================================================
    void ApplSimConnectHandler_StatusChanged(object sender, EventArgs e)
    // ==========================================================================
    {
      // sync flight time & slew mode
      if (ApplSimConnectHandler.status == SimConnectHandler.Status.connected &&
            ApplPlayer.Status == FlightDataPlayer.PlayerStatus.Loaded &&
            !LoadFSFlightWhenFSConnected)     // Bei diesem Flug wird bei aktiver Verbindung kein SimConnect-FStart gemacht => 
                                              // die Änderung wurde noch nicht sync und das muss nun sein!
      {
        // Sent on every status change that meets all three conditions, so a reconnect sends it
        // again.
        ApplSimConnectHandler.transmitClientEvent(0, "SLEW_ON");
      }

    }
    #endregion

    // ==========================================================================
    protected override void GetSettings()
    // ==========================================================================
    {
      base.GetSettings();

      // Both marks share one size option; the cast requires ApplOptions to be an AppOptions.
      MarkAeroFigureBeg.Size = ((AppOptions)ApplOptions).SizeAeroFigureMarks;
      MarkAeroFigureEnd.Size = ((AppOptions)ApplOptions).SizeAeroFigureMarks;

    }
    // ==========================================================================
    protected override void SetMenusEnabled()
    // ==========================================================================
    {
      base.SetMenusEnabled();

      // Mirrors the inherited mark menu items so that the figure-mark menu is enabled exactly when
      // they are.
      menuGateAsBeg.Enabled = menuMarkAsBeg.Enabled;
      menuGateAsEnd.Enabled = menuMarkAsEnd.Enabled;
      menuGateGoto.Enabled = menuMarkGoto.Enabled;

      // Before Setup has deserialized the input this is null, and only the base rules apply.
      if (InputDataPlaying != null)
      {
        // The &= can only turn the item off: adding marks needs both the base state and
        // SaveFltLogEditInfo.
        menuAddMark.Enabled &= InputDataPlaying.SaveFltLogEditInfo;
        buttonMarkAdd.Enabled = menuAddMark.Enabled;
      }

    }
    // ==========================================================================
    protected override void _SetupMarks()
    // ==========================================================================
    {
      base._SetupMarks();

      // Without a loaded log no figure marks are added, only whatever the base set up.
      if (ApplPlayer.FlightLog != null)
      {
        // The cast requires the player to be a FlightDataPlayerFP.
        foreach (SzIntervalMarkBase mark in ((FlightDataPlayerFP)ApplPlayer).MarksFiguresBegEnd)
        {
          // flightLogInterval.Marks is copied to flightLogIntervalFull.Marks
          flightLogInterval.Marks.Add(mark);
        }
      }

    }

    // ==========================================================================
    protected override void _SaveMarks()
    // ==========================================================================
    {
      // Skips all saving when the input forbids storing edit info; this needs Setup to have set
      // InputDataPlaying.
      if (!InputDataPlaying.SaveFltLogEditInfo)
        return;

      base._SaveMarks();
    }

    // ==========================================================================
    private void menuShowGate_Click(object sender, EventArgs e)
    // ==========================================================================
    {
      // SourceControl is the mark label the menu was opened on; for any other control the click
      // does nothing.
      SzMarkLabel markLabel = contextMenuMarkAeroFigure.SourceControl as SzMarkLabel;
      if (markLabel == null)
        return;

      try
      {
        FormMark fm = new FormMark();
        fm.MarkToShow = markLabel.Mark;
        fm.ReadOnly = markLabel.Mark.ReadOnly;
        // Any exception from the dialog is swallowed, whether it ends by OK or by closing.
        fm.ShowDialog();
      }
      catch
      {
        // Form OK (OR) -close house keeping w/o OK
      }

    }

    // ==========================================================================
    private void menuGateAsBeg_Click(object sender, EventArgs e)
    // ==========================================================================
    {
      SzMarkLabel markLabel = contextMenuMarkAeroFigure.SourceControl as SzMarkLabel;
      if (markLabel == null)
        return;

      try
      {
        // The clicked mark's time stamp becomes the interval start; any exception from the
        // assignment is swallowed.
        flightLogInterval.ValueBeg = markLabel.Mark.TimeStamp;
      }
      catch
      {
      }

    }

    // ==========================================================================
    private void menuGateAsEnd_Click(object sender, EventArgs e)
    // ==========================================================================
    {
      SzMarkLabel markLabel = contextMenuMarkAeroFigure.SourceControl as SzMarkLabel;
      if (markLabel == null)
        return;

      try
      {
        // Same as above for the interval end.
        flightLogInterval.ValueEnd = markLabel.Mark.TimeStamp;
      }
      catch
      {
      }

    }

    // ==========================================================================
    private void menuGateGoto_Click(object sender, EventArgs e)
    // ==========================================================================
    {
      SzMarkLabel markLabel = contextMenuMarkAeroFigure.SourceControl as SzMarkLabel;
      if (markLabel == null)
        return;

      try
      {
        // Looks up the recorded position at the mark's time and places the user aircraft there in
        // the simulator; errors are ignored.
        FSDataPosAbs pos = ApplPlayer.GetPosForTimeStamp(markLabel.Mark.TimeStamp);
        _currUserAcft.updateInFS(pos, true);
      }
      catch
      {
      }

    }

  }
}
