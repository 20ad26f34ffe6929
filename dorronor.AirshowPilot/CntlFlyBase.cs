/*
 * Lets the user pick a flight program and a training or competition mode, then records and
 * evaluates a flight on a background worker. InitializeCombos fills the category and competition
 * combos from virtual arrays that derived classes supply. Their change handlers update the option
 * checkboxes, the buttons and the program shown in the figure list. Clicking fly packs the
 * selection into an InputDataRecording and starts backgroundWorker. DoWork launches the recorder,
 * builds and analyses a FlightFlownByMe and reports each phase through ProgressChanged, and
 * RunWorkerCompleted re-enables the main form, adds the flight to the current event and saves the
 * user data. Setting CurrEventBase starts the chain, and fdrLauncher is shared between the worker
 * thread and Dispose.
 */
namespace dorronor.AirshowPilot {
   using System;
   using System.Collections.Generic;
   using System.ComponentModel;
   using System.Windows.Forms;
   using System.Drawing;
   using System.Drawing.Printing;

   using static dorronor.Aerobatics.AeroFigures;
   using dorronor.AirshowPilotDataLib;
   using dorronor.FDRLibFP;
   using sz.UI;
   using dorronor.AirshowPilotEvalLib;
   using sz.Utils;
   using dorronor.BglAnalyser;

  // Control used for 'Fly' and 'Fly&Record'
  //
  internal class CntlFlyBase : CntlBase {

      // Label text messages for 'Auswertung'-tab
      //
      private enum ProgressState { Recording, Analysing, Waiting };

      //-----------------------------------
      private class InputDataRecording {

         // type used for passing data to backgroundWorker_DoWork()
         //
         public readonly FlightEventBase        FlightEvent;
         /// <summary>
         /// Supplies the program file name and XML string handed to the recorder, and is stored in
         /// the FlightFlownByMe built after recording.
         /// </summary>
         public readonly FlightProgramInfoBase  FlightProgramInfo;
         /// <summary>
         /// Chooses the reference point in DoWork, and its negation is passed to the recorder, so
         /// the recorder sees true in training.
         /// </summary>
         public readonly bool                   IsCompetition;
         /// <summary>
         /// True only when checkFreezeFlightProg is Checked; in competition that box is
         /// Indeterminate, so this is false.
         /// </summary>
         public readonly bool                   ShowFreezeFlightProg;
         /// <summary>
         /// buttonFly_Click fills this from checkFreezeDemo, so it carries the demo-freeze checkbox
         /// state.
         /// </summary>
         public readonly bool                   ShowExampleFlight;
         /// <summary>
         /// When true, DoWork passes the event's population file names to the recorder; when false
         /// it passes null.
         /// </summary>
         public readonly bool                   ShowPopulation;

         /// <summary>
         /// The parameter order is not the field order: the freeze-program flag comes fourth and
         /// the demo flag fifth, and buttonFly_Click relies on that order.
         /// </summary>
         public InputDataRecording(FlightEventBase pFlightEvent, FlightProgramInfoBase pFlightProgramInfo,
                                   bool pIsCompetition, bool pShowFreezeFlightProg, bool pShowExampleFlight, bool pShowPopulation) {
            this.FlightEvent          = pFlightEvent;
            this.FlightProgramInfo    = pFlightProgramInfo;
            this.IsCompetition        = pIsCompetition;
            this.ShowExampleFlight    = pShowExampleFlight;
            this.ShowFreezeFlightProg = pShowFreezeFlightProg;
            this.ShowPopulation       = pShowPopulation;
         }
      }
      //-----------------------------------
      
      private System.ComponentModel.IContainer components;
      private TableLayoutPanel tableLayoutPanel;
      /// <summary>
      /// Protected so derived classes can reach it; SetButtonsEnabled recomputes its Enabled state
      /// after each selection change.
      /// </summary>
      protected ApToolStripButton buttonFly;
      public ApToolStrip toolStripFunctionBase;
      /// <summary>
      /// The single recording worker; WorkerReportsProgress is set so ProgressChanged can carry
      /// ProgressState values.
      /// </summary>
      private System.ComponentModel.BackgroundWorker backgroundWorker;
      /// <summary>
      /// Holds the current event and program; CurrFlightProg reads and writes through it, and
      /// printing uses its print document.
      /// </summary>
      private ApFigureList flightProgFigureList;
      private ApToolStripButton buttonPrintFlightProg;
      private PrintDialog printDialog;
      protected SplitContainer splitContainer;
      protected Panel panelSelection;
      protected Panel panelFlightProg;
      private TableLayoutPanel tableLayoutPanelFlightProgHeader;
      private ApLabel labelMaxPoints;
      private ApLabel labelPreferredAcft;
      private ApLabel labelPreferredAcftValue;
      private ApLabel labelMaxPointsValue;
      private TableLayoutPanel tableLayoutFlightProg;
      private ApLabel labelFlightProgCategory;
      private ApLabel labelFlightProgCategoryValue;
      private ApLabel labelShowPopulation;
      private ApCheckBox checkShowPopulation;
      private ApLabel labelCategory;
      private ApLabel labelFreezeDemo;
      private ApLabel labelCompetition;
      private ApCheckBox checkFreezeDemo;
      private ApComboBoxForIcons comboCompetition;
      private ApComboBoxForIcons comboCategory;
      private ApCheckBox checkFreezeFlightProg;
      private ApLabel labelFreezeFlightProg;
      /// <summary>
      /// Written only by the CurrEventBase setter, which rejects null, so it is non-null once an
      /// event has been set.
      /// </summary>
      private FlightEventBase currEventBase;
      /// <summary>
      /// Holds the user's check state while competition forces checkFreezeDemo to Indeterminate.
      /// </summary>
      private CheckState buffFreezeDemoChecked;
      private CheckState buffFreezeFlightProgChecked;
      private CheckState buffShowPopulationChecked;
      /// <summary>
      /// Stays null until the first flight; the FdrLauncher property creates it on the worker
      /// thread, and CntlFlyBase_Disposed reads it on the UI thread.
      /// </summary>
      private FdrLauncherRecording fdrLauncher;

      /// <summary> 
      /// Verwendete Ressourcen bereinigen.
      /// </summary>
      /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
      protected override void Dispose(bool disposing) {
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Vom Komponenten-Designer generierter Code

      /// <summary> 
      /// Erforderliche Methode für die Designerunterstützung. 
      /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
      /// </summary>
      private void InitializeComponent() {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CntlFlyBase));
         this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
         this.checkFreezeFlightProg = new dorronor.AirshowPilot.ApCheckBox();
         this.labelFreezeFlightProg = new dorronor.AirshowPilot.ApLabel();
         this.labelCompetition = new dorronor.AirshowPilot.ApLabel();
         this.labelCategory = new dorronor.AirshowPilot.ApLabel();
         this.comboCompetition = new dorronor.AirshowPilot.ApComboBoxForIcons();
         this.comboCategory = new dorronor.AirshowPilot.ApComboBoxForIcons();
         this.labelShowPopulation = new dorronor.AirshowPilot.ApLabel();
         this.checkShowPopulation = new dorronor.AirshowPilot.ApCheckBox();
         this.labelFreezeDemo = new dorronor.AirshowPilot.ApLabel();
         this.checkFreezeDemo = new dorronor.AirshowPilot.ApCheckBox();
         this.toolStripFunctionBase = new dorronor.AirshowPilot.ApToolStrip();
         this.buttonFly = new dorronor.AirshowPilot.ApToolStripButton();
         this.buttonPrintFlightProg = new dorronor.AirshowPilot.ApToolStripButton();
         this.panelSelection = new System.Windows.Forms.Panel();
         this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
         this.splitContainer = new System.Windows.Forms.SplitContainer();
         this.tableLayoutFlightProg = new System.Windows.Forms.TableLayoutPanel();
         this.panelFlightProg = new System.Windows.Forms.Panel();
         this.tableLayoutPanelFlightProgHeader = new System.Windows.Forms.TableLayoutPanel();
         this.labelMaxPoints = new dorronor.AirshowPilot.ApLabel();
         this.labelPreferredAcft = new dorronor.AirshowPilot.ApLabel();
         this.labelPreferredAcftValue = new dorronor.AirshowPilot.ApLabel();
         this.labelMaxPointsValue = new dorronor.AirshowPilot.ApLabel();
         this.labelFlightProgCategory = new dorronor.AirshowPilot.ApLabel();
         this.labelFlightProgCategoryValue = new dorronor.AirshowPilot.ApLabel();
         this.flightProgFigureList = new dorronor.AirshowPilot.ApFigureList();
         this.printDialog = new System.Windows.Forms.PrintDialog();
         this.tableLayoutPanel.SuspendLayout();
         this.toolStripFunctionBase.SuspendLayout();
         this.panelSelection.SuspendLayout();
         this.splitContainer.Panel1.SuspendLayout();
         this.splitContainer.Panel2.SuspendLayout();
         this.splitContainer.SuspendLayout();
         this.tableLayoutFlightProg.SuspendLayout();
         this.panelFlightProg.SuspendLayout();
         this.tableLayoutPanelFlightProgHeader.SuspendLayout();
         this.SuspendLayout();
         // 
         // tableLayoutPanel
         // 
         this.tableLayoutPanel.AutoSize = true;
         this.tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.tableLayoutPanel.BackColor = System.Drawing.Color.White;
         this.tableLayoutPanel.ColumnCount = 2;
         this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
         this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanel.Controls.Add(this.checkFreezeFlightProg, 1, 2);
         this.tableLayoutPanel.Controls.Add(this.labelFreezeFlightProg, 0, 2);
         this.tableLayoutPanel.Controls.Add(this.labelCompetition, 0, 1);
         this.tableLayoutPanel.Controls.Add(this.labelCategory, 0, 0);
         this.tableLayoutPanel.Controls.Add(this.comboCompetition, 1, 1);
         this.tableLayoutPanel.Controls.Add(this.comboCategory, 1, 0);
         this.tableLayoutPanel.Controls.Add(this.labelShowPopulation, 0, 4);
         this.tableLayoutPanel.Controls.Add(this.checkShowPopulation, 1, 4);
         this.tableLayoutPanel.Controls.Add(this.labelFreezeDemo, 0, 3);
         this.tableLayoutPanel.Controls.Add(this.checkFreezeDemo, 1, 3);
         this.tableLayoutPanel.Location = new System.Drawing.Point(1, 1);
         this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
         this.tableLayoutPanel.Name = "tableLayoutPanel";
         this.tableLayoutPanel.RowCount = 5;
         this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
         this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
         this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
         this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
         this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
         this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
         this.tableLayoutPanel.Size = new System.Drawing.Size(186, 165);
         this.tableLayoutPanel.TabIndex = 3;
         // 
         // checkFreezeFlightProg
         // 
         this.checkFreezeFlightProg.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.checkFreezeFlightProg.AutoSize = true;
         this.checkFreezeFlightProg.Checked = true;
         this.checkFreezeFlightProg.CheckState = System.Windows.Forms.CheckState.Checked;
         this.checkFreezeFlightProg.Location = new System.Drawing.Point(140, 75);
         this.checkFreezeFlightProg.Name = "checkFreezeFlightProg";
         this.checkFreezeFlightProg.Size = new System.Drawing.Size(15, 14);
         this.checkFreezeFlightProg.TabIndex = 24;
         this.checkFreezeFlightProg.UseVisualStyleBackColor = true;
         // 
         // labelFreezeFlightProg
         // 
         this.labelFreezeFlightProg.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.labelFreezeFlightProg.AutoSize = true;
         this.labelFreezeFlightProg.Location = new System.Drawing.Point(3, 76);
         this.labelFreezeFlightProg.Name = "labelFreezeFlightProg";
         this.labelFreezeFlightProg.Size = new System.Drawing.Size(131, 13);
         this.labelFreezeFlightProg.TabIndex = 23;
         this.labelFreezeFlightProg.Text = "210ShowFreezeFlightProg";
         // 
         // labelCompetition
         // 
         this.labelCompetition.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.labelCompetition.AutoSize = true;
         this.labelCompetition.Location = new System.Drawing.Point(3, 43);
         this.labelCompetition.Name = "labelCompetition";
         this.labelCompetition.Size = new System.Drawing.Size(129, 13);
         this.labelCompetition.TabIndex = 20;
         this.labelCompetition.Text = "210TrainingOrCompetition";
         // 
         // labelCategory
         // 
         this.labelCategory.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.labelCategory.AutoSize = true;
         this.labelCategory.Location = new System.Drawing.Point(3, 10);
         this.labelCategory.Name = "labelCategory";
         this.labelCategory.Size = new System.Drawing.Size(67, 13);
         this.labelCategory.TabIndex = 19;
         this.labelCategory.Text = "210Category";
         // 
         // comboCompetition
         // 
         this.comboCompetition.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.comboCompetition.FormattingEnabled = true;
         this.comboCompetition.Location = new System.Drawing.Point(140, 36);
         this.comboCompetition.Name = "comboCompetition";
         this.comboCompetition.TabIndex = 1;
         this.comboCompetition.SelectedIndexChanged += new System.EventHandler(this.comboCompetition_SelectedIndexChanged);
         // 
         // comboCategory
         // 
         this.comboCategory.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.comboCategory.FormattingEnabled = true;
         this.comboCategory.Location = new System.Drawing.Point(140, 3);
         this.comboCategory.Name = "comboCategory";
         this.comboCategory.TabIndex = 0;
         this.comboCategory.SelectedIndexChanged += new System.EventHandler(this.comboCategory_SelectedIndexChanged);
         // 
         // labelShowPopulation
         // 
         this.labelShowPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.labelShowPopulation.AutoSize = true;
         this.labelShowPopulation.Location = new System.Drawing.Point(3, 142);
         this.labelShowPopulation.Name = "labelShowPopulation";
         this.labelShowPopulation.Size = new System.Drawing.Size(102, 13);
         this.labelShowPopulation.TabIndex = 22;
         this.labelShowPopulation.Text = "210ShowPopulation";
         // 
         // checkShowPopulation
         // 
         this.checkShowPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.checkShowPopulation.AutoSize = true;
         this.checkShowPopulation.Checked = true;
         this.checkShowPopulation.CheckState = System.Windows.Forms.CheckState.Checked;
         this.checkShowPopulation.Location = new System.Drawing.Point(140, 141);
         this.checkShowPopulation.Name = "checkShowPopulation";
         this.checkShowPopulation.Size = new System.Drawing.Size(15, 14);
         this.checkShowPopulation.TabIndex = 3;
         this.checkShowPopulation.UseVisualStyleBackColor = true;
         // 
         // labelFreezeDemo
         // 
         this.labelFreezeDemo.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.labelFreezeDemo.AutoSize = true;
         this.labelFreezeDemo.Location = new System.Drawing.Point(3, 109);
         this.labelFreezeDemo.Name = "labelFreezeDemo";
         this.labelFreezeDemo.Size = new System.Drawing.Size(112, 13);
         this.labelFreezeDemo.TabIndex = 21;
         this.labelFreezeDemo.Text = "210ShowFreezeDemo";
         // 
         // checkFreezeDemo
         // 
         this.checkFreezeDemo.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.checkFreezeDemo.AutoSize = true;
         this.checkFreezeDemo.Checked = true;
         this.checkFreezeDemo.CheckState = System.Windows.Forms.CheckState.Checked;
         this.checkFreezeDemo.Location = new System.Drawing.Point(140, 108);
         this.checkFreezeDemo.Name = "checkFreezeDemo";
         this.checkFreezeDemo.Size = new System.Drawing.Size(15, 14);
         this.checkFreezeDemo.TabIndex = 2;
         this.checkFreezeDemo.UseVisualStyleBackColor = true;
         // 
         // toolStripFunctionBase
         // 
         this.toolStripFunctionBase.Dock = System.Windows.Forms.DockStyle.None;
         this.toolStripFunctionBase.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonFly,
            this.buttonPrintFlightProg});
         this.toolStripFunctionBase.Location = new System.Drawing.Point(181, 385);
         this.toolStripFunctionBase.Name = "toolStripFunctionBase";
         this.toolStripFunctionBase.Size = new System.Drawing.Size(95, 39);
         this.toolStripFunctionBase.TabIndex = 4;
         // 
         // buttonFly
         // 
         this.buttonFly.Image = ((System.Drawing.Image)(resources.GetObject("buttonFly.Image")));
         this.buttonFly.Name = "buttonFly";
         this.buttonFly.Size = new System.Drawing.Size(46, 36);
         this.buttonFly.ToolTipText = "210ButtonNewFlight";
         this.buttonFly.Click += new System.EventHandler(this.buttonFly_Click);
         // 
         // buttonPrintFlightProg
         // 
         this.buttonPrintFlightProg.Image = ((System.Drawing.Image)(resources.GetObject("buttonPrintFlightProg.Image")));
         this.buttonPrintFlightProg.Name = "buttonPrintFlightProg";
         this.buttonPrintFlightProg.Size = new System.Drawing.Size(46, 36);
         this.buttonPrintFlightProg.ToolTipText = "210PrintFlightProgram";
         this.buttonPrintFlightProg.Click += new System.EventHandler(this.buttonPrintFlightProg_Click);
         // 
         // panelSelection
         // 
         this.panelSelection.AutoSize = true;
         this.panelSelection.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.panelSelection.BackColor = System.Drawing.Color.OliveDrab;
         this.panelSelection.Controls.Add(this.tableLayoutPanel);
         this.panelSelection.Location = new System.Drawing.Point(0, 0);
         this.panelSelection.Name = "panelSelection";
         this.panelSelection.Padding = new System.Windows.Forms.Padding(1);
         this.panelSelection.Size = new System.Drawing.Size(188, 167);
         this.panelSelection.TabIndex = 5;
         // 
         // backgroundWorker
         // 
         this.backgroundWorker.WorkerReportsProgress = true;
         this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
         this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
         this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
         // 
         // splitContainer
         // 
         this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
         this.splitContainer.IsSplitterFixed = true;
         this.splitContainer.Location = new System.Drawing.Point(0, 0);
         this.splitContainer.Name = "splitContainer";
         // 
         // splitContainer.Panel1
         // 
         this.splitContainer.Panel1.AutoScroll = true;
         this.splitContainer.Panel1.Controls.Add(this.toolStripFunctionBase);
         this.splitContainer.Panel1.Controls.Add(this.panelSelection);
         // 
         // splitContainer.Panel2
         // 
         this.splitContainer.Panel2.AutoScroll = true;
         this.splitContainer.Panel2.Controls.Add(this.tableLayoutFlightProg);
         this.splitContainer.Size = new System.Drawing.Size(738, 435);
         this.splitContainer.SplitterDistance = 318;
         this.splitContainer.TabIndex = 6;
         // 
         // tableLayoutFlightProg
         // 
         this.tableLayoutFlightProg.AutoSize = true;
         this.tableLayoutFlightProg.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.tableLayoutFlightProg.ColumnCount = 1;
         this.tableLayoutFlightProg.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
         this.tableLayoutFlightProg.Controls.Add(this.panelFlightProg, 0, 0);
         this.tableLayoutFlightProg.Controls.Add(this.flightProgFigureList, 0, 1);
         this.tableLayoutFlightProg.Location = new System.Drawing.Point(0, 0);
         this.tableLayoutFlightProg.Name = "tableLayoutFlightProg";
         this.tableLayoutFlightProg.RowCount = 2;
         this.tableLayoutFlightProg.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutFlightProg.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutFlightProg.Size = new System.Drawing.Size(310, 119);
         this.tableLayoutFlightProg.TabIndex = 8;
         // 
         // panelFlightProg
         // 
         this.panelFlightProg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.panelFlightProg.AutoSize = true;
         this.panelFlightProg.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.panelFlightProg.BackColor = System.Drawing.Color.OliveDrab;
         this.panelFlightProg.Controls.Add(this.tableLayoutPanelFlightProgHeader);
         this.panelFlightProg.Location = new System.Drawing.Point(3, 0);
         this.panelFlightProg.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.panelFlightProg.Name = "panelFlightProg";
         this.panelFlightProg.Padding = new System.Windows.Forms.Padding(1);
         this.panelFlightProg.Size = new System.Drawing.Size(304, 59);
         this.panelFlightProg.TabIndex = 6;
         // 
         // tableLayoutPanelFlightProgHeader
         // 
         this.tableLayoutPanelFlightProgHeader.AutoSize = true;
         this.tableLayoutPanelFlightProgHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.tableLayoutPanelFlightProgHeader.BackColor = System.Drawing.Color.White;
         this.tableLayoutPanelFlightProgHeader.ColumnCount = 2;
         this.tableLayoutPanelFlightProgHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
         this.tableLayoutPanelFlightProgHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
         this.tableLayoutPanelFlightProgHeader.Controls.Add(this.labelMaxPoints, 0, 2);
         this.tableLayoutPanelFlightProgHeader.Controls.Add(this.labelPreferredAcft, 0, 1);
         this.tableLayoutPanelFlightProgHeader.Controls.Add(this.labelPreferredAcftValue, 1, 1);
         this.tableLayoutPanelFlightProgHeader.Controls.Add(this.labelMaxPointsValue, 1, 2);
         this.tableLayoutPanelFlightProgHeader.Controls.Add(this.labelFlightProgCategory, 0, 0);
         this.tableLayoutPanelFlightProgHeader.Controls.Add(this.labelFlightProgCategoryValue, 1, 0);
         this.tableLayoutPanelFlightProgHeader.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tableLayoutPanelFlightProgHeader.Location = new System.Drawing.Point(1, 1);
         this.tableLayoutPanelFlightProgHeader.Margin = new System.Windows.Forms.Padding(0);
         this.tableLayoutPanelFlightProgHeader.Name = "tableLayoutPanelFlightProgHeader";
         this.tableLayoutPanelFlightProgHeader.RowCount = 3;
         this.tableLayoutPanelFlightProgHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
         this.tableLayoutPanelFlightProgHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
         this.tableLayoutPanelFlightProgHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
         this.tableLayoutPanelFlightProgHeader.Size = new System.Drawing.Size(302, 57);
         this.tableLayoutPanelFlightProgHeader.TabIndex = 3;
         // 
         // labelMaxPoints
         // 
         this.labelMaxPoints.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.labelMaxPoints.AutoSize = true;
         this.labelMaxPoints.FontType = sz.UI.FontMgr.FontType.Small;
         this.labelMaxPoints.Location = new System.Drawing.Point(3, 38);
         this.labelMaxPoints.Name = "labelMaxPoints";
         this.labelMaxPoints.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
         this.labelMaxPoints.Size = new System.Drawing.Size(74, 19);
         this.labelMaxPoints.TabIndex = 22;
         this.labelMaxPoints.Text = "210PointsMax";
         // 
         // labelPreferredAcft
         // 
         this.labelPreferredAcft.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.labelPreferredAcft.AutoSize = true;
         this.labelPreferredAcft.FontType = sz.UI.FontMgr.FontType.Small;
         this.labelPreferredAcft.Location = new System.Drawing.Point(3, 19);
         this.labelPreferredAcft.Name = "labelPreferredAcft";
         this.labelPreferredAcft.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
         this.labelPreferredAcft.Size = new System.Drawing.Size(101, 19);
         this.labelPreferredAcft.TabIndex = 21;
         this.labelPreferredAcft.Text = "210PreferredAircraft";
         // 
         // labelPreferredAcftValue
         // 
         this.labelPreferredAcftValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.labelPreferredAcftValue.AutoSize = true;
         this.labelPreferredAcftValue.FontType = sz.UI.FontMgr.FontType.Small;
         this.labelPreferredAcftValue.Location = new System.Drawing.Point(154, 19);
         this.labelPreferredAcftValue.Name = "labelPreferredAcftValue";
         this.labelPreferredAcftValue.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
         this.labelPreferredAcftValue.Size = new System.Drawing.Size(118, 19);
         this.labelPreferredAcftValue.TabIndex = 23;
         this.labelPreferredAcftValue.Text = "labelPreferredAcftValue";
         // 
         // labelMaxPointsValue
         // 
         this.labelMaxPointsValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.labelMaxPointsValue.AutoSize = true;
         this.labelMaxPointsValue.FontType = sz.UI.FontMgr.FontType.Small;
         this.labelMaxPointsValue.Location = new System.Drawing.Point(154, 38);
         this.labelMaxPointsValue.Name = "labelMaxPointsValue";
         this.labelMaxPointsValue.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
         this.labelMaxPointsValue.Size = new System.Drawing.Size(105, 19);
         this.labelMaxPointsValue.TabIndex = 24;
         this.labelMaxPointsValue.Text = "labelMaxPointsValue";
         // 
         // labelFlightProgCategory
         // 
         this.labelFlightProgCategory.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.labelFlightProgCategory.AutoSize = true;
         this.labelFlightProgCategory.FontType = sz.UI.FontMgr.FontType.Small;
         this.labelFlightProgCategory.Location = new System.Drawing.Point(3, 0);
         this.labelFlightProgCategory.Name = "labelFlightProgCategory";
         this.labelFlightProgCategory.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
         this.labelFlightProgCategory.Size = new System.Drawing.Size(114, 19);
         this.labelFlightProgCategory.TabIndex = 25;
         this.labelFlightProgCategory.Text = "210FlightProgCategory";
         // 
         // labelFlightProgCategoryValue
         // 
         this.labelFlightProgCategoryValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.labelFlightProgCategoryValue.AutoSize = true;
         this.labelFlightProgCategoryValue.FontType = sz.UI.FontMgr.FontType.Small;
         this.labelFlightProgCategoryValue.Location = new System.Drawing.Point(154, 0);
         this.labelFlightProgCategoryValue.Name = "labelFlightProgCategoryValue";
         this.labelFlightProgCategoryValue.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
         this.labelFlightProgCategoryValue.Size = new System.Drawing.Size(145, 19);
         this.labelFlightProgCategoryValue.TabIndex = 26;
         this.labelFlightProgCategoryValue.Text = "labelFlightProgCategoryValue";
         // 
         // flightProgFigureList
         // 
         this.flightProgFigureList.AutoSize = true;
         this.flightProgFigureList.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.flightProgFigureList.CurrEvent = null;
         this.flightProgFigureList.CurrFlightProg = null;
         this.flightProgFigureList.Location = new System.Drawing.Point(0, 59);
         this.flightProgFigureList.Margin = new System.Windows.Forms.Padding(0);
         this.flightProgFigureList.Name = "flightProgFigureList";
         this.flightProgFigureList.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
         this.flightProgFigureList.Size = new System.Drawing.Size(50, 60);
         this.flightProgFigureList.TabIndex = 0;
         this.flightProgFigureList.TabStop = false;
         // 
         // printDialog
         // 
         this.printDialog.UseEXDialog = true;
         // 
         // CntlFlyBase
         // 
         this.Controls.Add(this.splitContainer);
         this.Name = "CntlFlyBase";
         this.Size = new System.Drawing.Size(738, 435);
         this.tableLayoutPanel.ResumeLayout(false);
         this.tableLayoutPanel.PerformLayout();
         this.toolStripFunctionBase.ResumeLayout(false);
         this.toolStripFunctionBase.PerformLayout();
         this.panelSelection.ResumeLayout(false);
         this.panelSelection.PerformLayout();
         this.splitContainer.Panel1.ResumeLayout(false);
         this.splitContainer.Panel1.PerformLayout();
         this.splitContainer.Panel2.ResumeLayout(false);
         this.splitContainer.Panel2.PerformLayout();
         this.splitContainer.ResumeLayout(false);
         this.tableLayoutFlightProg.ResumeLayout(false);
         this.tableLayoutFlightProg.PerformLayout();
         this.panelFlightProg.ResumeLayout(false);
         this.panelFlightProg.PerformLayout();
         this.tableLayoutPanelFlightProgHeader.ResumeLayout(false);
         this.tableLayoutPanelFlightProgHeader.PerformLayout();
         this.ResumeLayout(false);

      }

      #endregion

      // constructor
      //
      public CntlFlyBase() {
         // Must run first, because the lines below read the controls it creates.
         InitializeComponent();

         // Replaces the designer's White with the color manager's base control background.
         tableLayoutPanel.BackColor = ColorMgr.getColor(ColorMgr.ColorType.ControlBackBase);

         // These are the designer defaults (Checked). They are restored if competition mode is
         // left before the user ever changes them.
         this.buffFreezeDemoChecked       = this.checkFreezeDemo.CheckState;
         this.buffFreezeFlightProgChecked = this.checkFreezeFlightProg.CheckState;
         this.buffShowPopulationChecked   = this.checkShowPopulation.CheckState;
         // The recorder process must not outlive this control, so it is killed when the control is
         // disposed.
         this.Disposed += CntlFlyBase_Disposed;
      }

      /// <summary>
      /// Both bordered panels have one pixel of padding around a white inner table, so the base
      /// color shows as a thin frame.
      /// </summary>
      protected override void OnBaseColorChanged(EventArgs e) {
         base.OnBaseColorChanged(e);
         this.panelSelection.BackColor = this.ApBaseColor;
         this.panelFlightProg.BackColor = this.ApBaseColor;
      }

      private void CntlFlyBase_Disposed(object sender, EventArgs e) {
         // kill 'recorder' instance
         //
         if ( fdrLauncher != null ) {
            // Only a launcher that was actually created is killed; if no flight was started,
            // nothing is done.
            fdrLauncher.KillFdr();
         }
      }

      // Private Methods

      protected void InitializeCombos() {

         // SelectedIndex 0 assumes the derived class supplies a non-empty array. The base
         // properties return null and are meant to be overridden.
         this.comboCategory.DataSource = AllCategoryValues;
         this.comboCategory.SelectedIndex = 0;

         // The competition list is loaded after the category list. The CurrEventBase setter then
         // calls SetButtonsEnabled and sets CurrFlightProg itself, so the final buttons and
         // program do not depend on which index events fire here.
         this.comboCompetition.DataSource = AllCompetitionOrTrainingValues;
         this.comboCompetition.SelectedIndex = 0;
      }

      /// <summary>
      /// Called after each combo change and after setting a new event. After a recording it runs
      /// once when no flight came back, and twice when a flight was added.
      /// </summary>
      protected virtual void SetButtonsEnabled() {
         FormMain.HideMessage();
         // Printing needs a selected program with non-empty XML. Flying also requires that the
         // event is not closed. FormMain.HideMessage clears any status text on each re-evaluation.
         this.buttonPrintFlightProg.Enabled = CurrEventBase != null &&
                                              comboCompetition.SelectedItem != null &&
                                              comboCategory.SelectedItem != null &&
                                              SelectedFlightProgramInfo     != null &&
                                              !String.IsNullOrEmpty(SelectedFlightProgramInfo.FlightProgXmlString);
         // Example: with a valid program selected but the event closed, the print button stays
         // enabled while the fly button is disabled.
         this.buttonFly.Enabled           = CurrEventBase != null && !CurrEventBase.IsClosed                    &&
                                            comboCompetition.SelectedItem != null &&
                                            comboCategory.SelectedItem != null &&
                                            SelectedFlightProgramInfo     != null &&
                                            !String.IsNullOrEmpty(SelectedFlightProgramInfo.FlightProgXmlString);
      }

      // Private Events and functions

      private void comboCategory_SelectedIndexChanged(object sender, EventArgs e) {
         // A null selection occurs while the DataSource is being replaced, so updates are skipped
         // until a real item is selected.
         if ( this.comboCategory.SelectedItem == null ) { return; }

         SetButtonsEnabled();
         // If the derived class returns the same program as before, CurrFlightProg exits early and
         // the header labels are left as they are.
         CurrFlightProg = SelectedFlightProgramInfo;
      }

      private void comboCompetition_SelectedIndexChanged(object sender, EventArgs e) {
         if ( this.comboCompetition.SelectedItem == null ) { return; }

         // set checkFreezeDemo / checkFreezeFlightProg
         //
         bool abolishDemoOrFlightProgFreeze = SelectedCompetitionOrTraining == FlightFlownByMe.CompetitionOrTraining.Competition;
         // The block runs only when the Enabled state must flip, so the saved check states are
         // captured once on leaving training and restored once on returning. Without this guard a
         // repeated Competition selection would overwrite the saved state with Indeterminate.
         if ( abolishDemoOrFlightProgFreeze == checkFreezeDemo.Enabled ) {
            // Example: going from training to competition gives abolish true with Enabled true, so
            // this block runs. Choosing competition again finds Enabled already false and skips
            // it.
            labelFreezeDemo.Enabled           = !abolishDemoOrFlightProgFreeze;
            checkFreezeDemo.Enabled           = !abolishDemoOrFlightProgFreeze;
            labelFreezeFlightProg.Enabled     = !abolishDemoOrFlightProgFreeze;
            checkFreezeFlightProg.Enabled     = !abolishDemoOrFlightProgFreeze;
            if ( abolishDemoOrFlightProgFreeze ) {
               this.buffFreezeDemoChecked            = checkFreezeDemo.CheckState;
               // Indeterminate is not Checked, so buttonFly_Click passes false for both freeze
               // options while competition is selected, whatever the user had ticked before.
               checkFreezeDemo.CheckState            = CheckState.Indeterminate;
               this.buffFreezeFlightProgChecked      = checkFreezeFlightProg.CheckState;
               checkFreezeFlightProg.CheckState      = CheckState.Indeterminate;
            }
            else {
               checkFreezeDemo.CheckState            = this.buffFreezeDemoChecked;
               checkFreezeFlightProg.CheckState      = this.buffFreezeFlightProgChecked;
            }
         }

         // show population?
         //
         bool abolishShowPopulation = !abolishDemoOrFlightProgFreeze ||
                                      CurrEventBase.PopulationFullFilenames == null ||
                                      CurrEventBase.PopulationFullFilenames.Length == 0;
         // The same flip guard as above applies, so buffShowPopulationChecked keeps the last real
         // user choice across mode changes.
         if ( abolishShowPopulation == checkShowPopulation.Enabled ) {
            // Population is offered only in competition and only if the event lists at least one
            // file. Training always disables it, and so does competition with a null or empty
            // array. CurrEventBase is already stored when InitializeCombos triggers this handler,
            // because the setter assigns it first.
            checkShowPopulation.Enabled     = !abolishShowPopulation;
            labelShowPopulation.Enabled     = !abolishShowPopulation;
            if ( abolishShowPopulation ) {
               this.buffShowPopulationChecked = checkShowPopulation.CheckState;
               checkShowPopulation.CheckState = CheckState.Indeterminate;
            }
            else {
               checkShowPopulation.CheckState = this.buffShowPopulationChecked;
            }
         }

         // Runs on every competition change, even when neither flip block ran.
         SetButtonsEnabled();
      }

      /// <summary>
      /// The user name and home reference point are checked here on the UI thread, so a missing
      /// value shows a warning instead of starting the worker. DoWork checks the reference point
      /// again and throws if it is missing.
      /// </summary>
      private void buttonFly_Click(object sender, EventArgs e) {
         // Fehlende Daten?
         //
         if ( String.IsNullOrEmpty(AppData.AppOptions.UserName) || AppData.AppOptions.HomeRefPoint == null ) {
            this.ShowMessage(MsgMgr.getMsg("210NoNewFlightHomeBaseOrUserNull"), MessageBoxIcon.Warning);
            return;
         }

         // Flugprogramm aufzeichnen
         //
         InputDataRecording inputData = new InputDataRecording(CurrEventBase, SelectedFlightProgramInfo, 
                                                               SelectedCompetitionOrTraining == FlightFlownByMe.CompetitionOrTraining.Competition,
                                                               this.checkFreezeFlightProg.CheckState == CheckState.Checked,
                                                               this.checkFreezeDemo.CheckState == CheckState.Checked,
                                                               this.checkShowPopulation.CheckState == CheckState.Checked);
         // RunWorkerAsync throws if the worker is still busy. This relies on the form staying
         // disabled during recording.
         backgroundWorker.RunWorkerAsync(inputData);
      }

      /// <summary>
      /// Runs off the UI thread and touches no controls. All visible changes go through
      /// ReportProgress and RunWorkerCompleted.
      /// </summary>
      private void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
         try {
            FlightAnalyser          flightAnalyser = new FlightAnalyser();
            // Stays null when the recorder returns nothing or no log name. That null becomes
            // e.Result, which RunWorkerCompleted treats as no flight.
            FlightFlownByMe         flightFlownByMe = null;

            // Input
            //
            InputDataRecording      inputData = e.Argument as InputDataRecording;
            if ( inputData == null ) {
               // This reaches RunWorkerCompleted as e.Error, whose message is shown; the recorder
               // is never launched.
               throw new ArgumentNullException("InputDataRecording");
            }

            if ( AppData.AppOptions.HomeRefPoint == null ) {
               throw new ArgumentNullException("HomeRefPoint");
            }

            // In competition the event's own reference point is used when it has one; otherwise,
            // and always in training, the user's home reference point is used.
            SzRefPointRunway inputRefPoint = inputData.IsCompetition && inputData.FlightEvent.RefPoint != null ? 
                                             inputData.FlightEvent.RefPoint : AppData.AppOptions.HomeRefPoint.GetRefPointRunway();
            // populationFilenames is null when population display is off. It can also be null or
            // empty when the event has none, because ShowPopulation is then Indeterminate and
            // passes as false.
            string[]        populationFilenames = inputData.ShowPopulation ? inputData.FlightEvent.PopulationFullFilenames : null;

            // create 'FdrInputDataRecording' and start FDR recording
            //
            FdrInputDataRecording fdrInputDataRecording = new FdrInputDataRecording(inputData.FlightProgramInfo.FlightProgFilename,
                                                                                    inputData.FlightProgramInfo.FlightProgXmlString,
                                                                                    inputRefPoint,
                                                                                    populationFilenames,
                                                                                    !inputData.IsCompetition,
                                                                                    inputData.ShowFreezeFlightProg,
                                                                                    inputData.ShowExampleFlight,
                                                                                    FileMgrData.MyFlightsDirectory );

            // ReportProgress runs its handler on the UI thread. Recording minimizes the main form
            // and disables it for the whole time the simulator records.
            backgroundWorker.ReportProgress((int)ProgressState.Recording);
            // This call blocks the worker thread until the recording ends. The launcher is created
            // lazily and kept in fdrLauncher so that Dispose can kill it.
            FdrOutputDataRecording        fdrOutputDataRecording = FdrLauncher.LaunchRecording(fdrInputDataRecording);


            // recording done -> cteate 'FlightFlownByMe', calculate flight result
            //
            if ( fdrOutputDataRecording != null  && !String.IsNullOrEmpty(fdrOutputDataRecording.FltlogName) ) {

               // Built only when the recorder returned a log name. Example: a recording with an
               // empty FltlogName skips both construction and analysis but still waits for the
               // recorder to exit.
               flightFlownByMe = new FlightFlownByMe(inputData.FlightProgramInfo,
                                                                  fdrOutputDataRecording.FltlogName,
                                                                  fdrOutputDataRecording.StartDateTime,
                                                                  fdrOutputDataRecording.Duration,
                                                                  fdrOutputDataRecording.AircraftTitle, fdrOutputDataRecording.AircraftDisplayName,
                                                                  inputData.IsCompetition);
               backgroundWorker.ReportProgress((int)ProgressState.Analysing);
               // Evaluate reads from the flight log directory that FlightFlownByMe builds from the
               // log name, so the object must exist before the analysis runs.
               flightAnalyser.Evaluate(flightFlownByMe.FlightLogDirectory);
               // RunWorkerCompleted reads TotalPctGot from this result for the rating message.
               flightFlownByMe.FlightResult = flightAnalyser.Result;
            }

            // The worker waits for the recorder process to exit even when no flight was recorded.
            // The form stays disabled until RunWorkerCompleted runs after that.
            backgroundWorker.ReportProgress((int)ProgressState.Waiting);
            // Uses the same launcher instance that ran LaunchRecording, because the property
            // returns the cached field.
            FdrLauncher.WaitForFdrExit();

            // Null here means no flight; the analysis result travels inside the FlightFlownByMe
            // object.
            e.Result = flightFlownByMe;
         }
         catch (Exception ex) {
            // An exception thrown here reaches RunWorkerCompleted as e.Error, where its message is
            // shown.
            throw ex;
         }
      }
      private void backgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e) {
         // ProgressPercentage carries a ProgressState value here, not a percentage. Values outside
         // the enum are ignored by the switch.
         ProgressState progressState = (ProgressState)e.ProgressPercentage;
         // Only Recording changes the main form; the other two states just replace the status
         // text.
         switch ( progressState ) {
            case ProgressState.Recording: 
               ShowMessage(MsgMgr.getMsg("210StatusRecording"), MessageBoxIcon.Information);
               FormMain.Minimize();
               FormMain.DisableControls(FormMain.DisabledControls.MainButtonsAndForm);
               break;
            case ProgressState.Analysing: 
               ShowMessage(MsgMgr.getMsg("210StatusAnalysing"), MessageBoxIcon.Information);
               break;
            case ProgressState.Waiting: 
               ShowMessage(MsgMgr.getMsg("210StatusWaiting"), MessageBoxIcon.Information);
               break;
         }
      }
      private void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) {
         
         // Fehlermeldung?
         //
         FormMain.DisableControls(FormMain.DisabledControls.None);
         // The form is enabled and restored before the error check, so a failed recording does not
         // leave the main window disabled or minimized.
         FormMain.DeMinimize();

         if ( e.Error != null ) {
            ShowMessage(e.Error.Message, MessageBoxIcon.Error);
            // On error the buttons are not re-evaluated and no flight is added or saved.
            return;
         }

         // Besides updating the buttons, this clears the waiting status through
         // FormMain.HideMessage.
         SetButtonsEnabled();
         // Null means the recorder produced no flight log, so nothing is added or saved.
         FlightFlownByMe flightFlownByMe = e.Result as FlightFlownByMe;

         // Rekorderaufnahme vorhanden?
         //
         if ( flightFlownByMe != null ) {
            // The flight is added to the event before saving, so the save includes it. A failure
            // to save is shown instead of the rating.
            CurrEventBase.AddFlight(flightFlownByMe);
            // The added flight may use up the competition flights of its category.
            SetButtonsEnabled();
            // user data spreichern
            try{
               AppData.SaveUserData();
            }
            catch (Exception ex) {
               ShowMessage(ex.Message, MessageBoxIcon.Error);
               return;
            }

            // Only Valid and Disqualified produce a message; any other summary shows nothing.
            switch ( flightFlownByMe.FlightSummary ) {
               case FlightFlownByMe.FlightResultSummary.Valid:
                  // The rating message receives the analyser's total percentage and the points
                  // stored on the flight.
                  ShowMessage(MsgMgr.getMsg("210NewFlightRating", flightFlownByMe.FlightResult.TotalPctGot, flightFlownByMe.PointsGot), MessageBoxIcon.Information);
                  break;
               case FlightFlownByMe.FlightResultSummary.Disqualified:
                  ShowMessage(MsgMgr.getMsg("210NewFlightDisqualified"), MessageBoxIcon.Information);
                  break;
               default:
                  break;
            }
         }
      }

      private void buttonPrintFlightProg_Click(object sender, EventArgs e) {
         // Printing needs both an event and a program on the figure list; without them the click
         // does nothing.
         if ( this.flightProgFigureList.CurrEvent == null || this.flightProgFigureList.CurrFlightProg == null ) { return; }

         // The document is read on each click, so the dialog's printer settings apply to the
         // document for the program shown now.
         this.printDialog.Document = this.flightProgFigureList.FlightProgPrintDocument;

         // Cancelling the dialog leaves without printing.
         if ( printDialog.ShowDialog() != DialogResult.OK ) return;

         // Prints through the figure list, using the document given to the dialog above.
         this.flightProgFigureList.Print();

      }

      // Property handling

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
      protected FlightEventBase CurrEventBase {
         get { return currEventBase; }
         set{
            // Assigning the same event again is a no-op; null is rejected. A new event rebuilds
            // the combos, and the index changes trigger the handlers above.
            if ( currEventBase == value ) { return; }
            if ( value == null ) { throw new ArgumentNullException("CurrEventBase"); }

            currEventBase = value;

            // The figure list receives the event before the combos are rebuilt, so the program
            // chosen next is shown against the new event.
            this.flightProgFigureList.CurrEvent = currEventBase;
            InitializeCombos();
            SetButtonsEnabled();
            // Sets the program even if no category index change fired while the combos were
            // rebuilt.
            CurrFlightProg = SelectedFlightProgramInfo;

         }
      }

      private FlightProgramInfoBase CurrFlightProg {
         // The figure list is the only store for the current program; this control keeps no copy.
         get { return this.flightProgFigureList.CurrFlightProg; }
         set{

            // Early exit when the program is unchanged. This avoids refreshing the header labels
            // on every combo event.
            if ( flightProgFigureList.CurrFlightProg == value ) { return; }

            // Both callers pass SelectedFlightProgramInfo, so the check below tests the value just
            // assigned.
            this.flightProgFigureList.CurrFlightProg = value;

            // Wird ein Programm angezeigt?
            //
            if ( SelectedFlightProgramInfo != null && !string.IsNullOrEmpty(SelectedFlightProgramInfo.FlightProgXmlString) ) {
               // The header texts come from the figure list, which must already hold the new
               // program.
               this.labelFlightProgCategoryValue.Text = this.flightProgFigureList.CurrCategoryText;
               this.labelPreferredAcftValue.Text = this.flightProgFigureList.CurrPreferredAircraftName;
               this.labelMaxPointsValue.Text = this.flightProgFigureList.CurrMaxPoints.ToString();
               panelFlightProg.Visible = true;
            }
            else {
               // When the program is null or its XML is empty, the header is hidden, but the
               // figure list still receives the value.
               panelFlightProg.Visible = false;
            }
         }
      }

      /// <summary>
      /// InitializeCombos reads this once for each new event, as the category combo's DataSource.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
      protected virtual Category[] AllCategoryValues { get { return null; } }

      /// <summary>
      /// InitializeCombos reads this once for each new event, as the competition combo's
      /// DataSource.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
      protected virtual FlightFlownByMe.CompetitionOrTraining[] AllCompetitionOrTrainingValues { get { return null; } }
      
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
      protected Category SelectedCategory { 
         get {
            // Reads the selected combo item each time it is called; nothing is cached.
            return comboCategory.GetFilterValue<Category>();
         }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
      protected FlightFlownByMe.CompetitionOrTraining SelectedCompetitionOrTraining { 
         get {
            // Compared with Competition in the competition handler and in buttonFly_Click to
            // decide the mode.
            return comboCompetition.GetFilterValue<FlightFlownByMe.CompetitionOrTraining>();
         }
      }

      /// <summary>
      /// The base returns null, which keeps both buttons disabled and the program header hidden
      /// until a derived class supplies a program.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
      protected virtual FlightProgramInfoBase SelectedFlightProgramInfo { get { return null; } }

      private FdrLauncherRecording FdrLauncher {
         get{
            // Created lazily on the worker thread at the first flight and then reused for later
            // flights.
            if ( fdrLauncher == null ) {
               fdrLauncher = new FdrLauncherRecording();
            }
            // Every later flight reuses this instance, so Dispose kills the one recorder that was
            // launched.
            return fdrLauncher;
         }
      }
   }
}
