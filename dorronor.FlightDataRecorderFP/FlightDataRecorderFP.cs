using System;
using System.Collections.Generic;

using sz.UI;
using sz.Utils;
using sz.SimObjects;
using sz.FDRLib;
using dorronor.FDRLibFP;
using sz.FSPopulateUtils;
using dorronor.Aerobatics;


namespace dorronor.FlightDataRecorderFP
{
  /// <summary>
  /// Recorder driven by a FlightProgramRecorder: recording begins with the first displayed figure,
  /// not with Start.
  /// </summary>
  class FlightDataRecorderFP : FlightDataRecorder
  {
    FlightProgramRecorder _fltprogRecorder;     // "Main" recording functionality, based on flight progam
    List<FSPopulation> _sceneryPopulations;     // Scenery changes, activated depending on flight status
    List<FSPopulationBase> _startPopulations;   // Static/additional scenery to show while starting flight prog.

    // --------------------------
    // Constructor
    // --------------------------
    public FlightDataRecorderFP()
    {
      _fltprogRecorder = new FlightProgramRecorder();
      _sceneryPopulations = new List<FSPopulation>();
      _startPopulations = new List<FSPopulationBase>();

      UserAcft.PropertyChanged += UserAcft_PropertyChanged;
      _fltprogRecorder.StatusChanged += _fltprogRecorder_StatusChanged;
      _fltprogRecorder.FigureStarted += _fltprogRecorder_FigureStarted;
      _fltprogRecorder.FigureFinished += _fltprogRecorder_FigureFinished;
      _fltprogRecorder.DisplayedFigureChanged += _fltprogRecorder_DisplayedFigureChanged;
    }

    // --------------------------
    // Internals+Overrides: ops
    // --------------------------
    public void Load(FSPopulationFP pFlightProg, List<FSPopulation> pSceneryPopulations, List<FSPopulationBase> pStartPopulations, bool pIsCompetition)
    {
      if (_isActive) return;       // Recorder is already running

      _fltprogRecorder.Load(pFlightProg, pIsCompetition);
      if (pSceneryPopulations != null) _sceneryPopulations = pSceneryPopulations;
      foreach (FSPopulation pop in _sceneryPopulations)
      {
        pop.CreateInFS = true;
      }
      if (pStartPopulations != null) _startPopulations = pStartPopulations;
    }
    public override void Start()
    {
      // Only the figures recorder starts here; the base recording starts when the first figure is
      // displayed.
      _fltprogRecorder.Start();
      foreach (FSPopulationBase pop in _startPopulations)
      {
        pop.CreateInFS = true;
      }
      TimeSpanRecorded = TimeSpan.Zero;
      // Clears the previous log, so RecordSummary sees null if no figure was ever displayed.
      FlightLog = null;
    }

    protected override FDRFlightLogBase _CreateNewFlightLog()
    {
      return FDRFlightLogFP.CreateNew();
    }
    protected override RecItemStart _CreateRecStart()
    {
      return new RecItemStartFP(RecordingFrequency, _fltprogRecorder.FlightProgShortName, _fltprogRecorder.RefPoint);
    }
    public override void Stop()
    {
      _fltprogRecorder.Stop();
      // The figures recorder is stopped first because its status change records the scenery
      // populations and then stops the base recorder.
      base.Stop();      // When the FiguresRecorder has stopped, the SimObjRecorder will be stopped.
    }
    protected override void RecordSummary()
    {
      // Only a regularly finished program or an imported log keeps its log; anything else deletes
      // it.
      if (_fltprogRecorder.FinishedRegularly ||
          ((_recItemStart != null) && (_recItemStart.WasImported)))
      {
        RecItemSummary recSummary = CreateRecSummary();
        FlightLog.UpdateSummary(recSummary);
      }
      else 
      {
        // There was an aborted flightprog, or even no flightprog at all. In both cases, destroy log.
        if (FlightLog != null)
        {
          FlightLog.Remove();
        }
        FlightLog = null;
      }
    }

    protected override void StartMonitorPosUserAcft() 
    {
      // Disable base functionality, because we already use the FlightProgramRecorder to do this
    }
    protected override void StopMonitorPosUserAcft() 
    {
      // Disable base functionality, because we already use the FlightProgramRecorder to do this
    }

    // --------------------------
    // Internals+Overrides: events
    // --------------------------
    void _fltprogRecorder_DisplayedFigureChanged(object sender, EventArgs e)
    {
      if (!_isActive)
      {
        // The first displayed figure starts the base recording and hides the start scenery.
        base.Start();
        foreach (FSPopulationBase pop in _startPopulations)
        {
          pop.CreateInFS = false;
        }
      }

      // Checked again because base.Start may leave the recorder inactive.
      if (!_isActive) return;
      RecordItem(new RecItemFigureShown(DateTime.Now - TimeStarted, _fltprogRecorder.CurrentFigureIdx, _fltprogRecorder.CurrentFigure));
    }

    void _fltprogRecorder_StatusChanged(object sender, EventArgs e)
    {
      if (!_fltprogRecorder.IsActive)                     // Stopped
      {
        if (IsActive)                                     // This recorder is also still active...
        {
          // Scenery is recorded once, at the stop time, with copies of the objects so later
          // changes do not alter the log.
          foreach (FSPopulation pop in _sceneryPopulations)   // ...dump the populations..
          {
            RecordItem(new RecItemSceneryPop(TimeSpanRecorded, pop.ShortName, pop.SimObjectsAsCopy));
          }
          base.Stop();                                        // ...and stop (lower-level base functionality)
        }
        else OnStatusChanged();
      }
      else OnStatusChanged();                             // Just "normal" status change (like going from standby to active)
    }
    void _fltprogRecorder_FigureStarted(object sender, EventArgs e)
    {
      if (!_isActive) return;
      RecordItem(new RecItemFigureStart(DateTime.Now - TimeStarted, _fltprogRecorder.CurrentFigureIdx, _fltprogRecorder.UserAcft.Data));
    }
    void _fltprogRecorder_FigureFinished(object sender, EventArgs e)
    {
      if (!_isActive) return;
      RecordItem(new RecItemFigureEnd(DateTime.Now - TimeStarted, _fltprogRecorder.CurrentFigureIdx, _fltprogRecorder.UserAcft.Data));
    }

    protected override object ImportItem(string[] pHeaderTags, string[] pDataStrings)
    {
      object item = null;

      // Header tags may end with a colon and match case-insensitively; unknown tags fall back to
      // the base import.
      string tag = pHeaderTags[0].TrimEnd(new char[] { ':' });
      if (tag.Equals(ExpOptionsFP.TagStart, StringComparison.InvariantCultureIgnoreCase))
      {
        item = RecItemStartFP.Parse(pHeaderTags, pDataStrings);  // Get a new object with required properties.
      }
      else if (tag.Equals(ExpOptionsFP.TagFlightFigures, StringComparison.InvariantCultureIgnoreCase))
        item = RecItemFigureShown.Parse(pHeaderTags, pDataStrings);
      else if (tag.Equals(ExpOptionsFP.TagFlightFigureStarts, StringComparison.InvariantCultureIgnoreCase))
        item = RecItemFigureStart.Parse(pHeaderTags, pDataStrings);
      else if (tag.Equals(ExpOptionsFP.TagFlightFigureEnds, StringComparison.InvariantCultureIgnoreCase))
        item = RecItemFigureEnd.Parse(pHeaderTags, pDataStrings);
      else
        item = base.ImportItem(pHeaderTags, pDataStrings);

      return item;
    }

    // --------------------------
    // "Getters"
    // --------------------------
    ExpImportOptions ExpOptionsFP { get { return (ExpImportOptions)RecItem.ExpOptions; } }

    public override bool IsActive
    {
      // True also while the figures recorder runs but the base recording has not begun yet.
      get { return _fltprogRecorder.IsActive || base.IsActive; }         // True also when figures recorder is active, even if plane isn't
    }
    protected override SimObjFDR UserAcft { get { return _fltprogRecorder.UserAcft; } }
  }
}
