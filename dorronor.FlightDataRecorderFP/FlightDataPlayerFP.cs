/*
 * Extends the base flight data player with aerobatic flight-program data. While a log is loaded,
 * figure-shown, figure-start, figure-end and scenery population items are collected into
 * _logFileFP: all figures, begin/end interval marks and scenery populations. During playback,
 * ShowFlightProgAndPopulations makes the figures and populations visible in the sim. When playing
 * starts, the figure-shown item found for the start position is replayed so that only that figure
 * is shown. Export writes the base data and then three figure sections, with times shifted to the
 * export start and figure indices made relative to the figure current at that start. The lists in
 * _logFileFP are created only by Clear, so the loaders depend on Clear having run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using sz.UI;
using sz.Utils;
using sz.SimObjects;
using sz.FDRLib;
using dorronor.FDRLibFP;
using sz.FSPopulateUtils;
using dorronor.Aerobatics;

namespace dorronor.FlightDataRecorderFP
{
  class FlightDataPlayerFP : FlightDataPlayer
  {
    /// <summary>
    /// Per-log data; Clear replaces the whole value, so every list is reached through _logFileFP
    /// rather than through cached references.
    /// </summary>
    struct FltLogFileDataFP
    {
      public List<SimObjAeroFigure> AeroFiguresAll;
      public FSPopulationFP AeroFiguresToShow;
      public List<FSPopulation> SceneryPopulations;
      public List<SzIntervalMarkBase> MarksFiguresBegEnd;
    }
    FltLogFileDataFP _logFileFP = new FltLogFileDataFP();

    #region Helpers
    public override void Clear()
    {
      base.Clear();

      if (_logFileFP.AeroFiguresAll != null) _logFileFP.AeroFiguresAll.Clear();
      if (_logFileFP.AeroFiguresToShow != null) _logFileFP.AeroFiguresToShow.Clear();
      // Each scenery population is cleared on its own before the list is emptied, so the contents
      // of every population are cleared, not only the list holding them.
      if (_logFileFP.SceneryPopulations != null)
      {
        foreach (FSPopulation pop in _logFileFP.SceneryPopulations)
        {
          pop.Clear();
        }
        _logFileFP.SceneryPopulations.Clear();
      }

      _logFileFP = new FltLogFileDataFP();
      _logFileFP.AeroFiguresAll = new List<SimObjAeroFigure>();
      _logFileFP.AeroFiguresToShow = new FSPopulationFP("PlayingFltPrg", "");
      // The figures population starts with CreateInFS false and is switched on only when playback
      // calls ShowFlightProgAndPopulations.
      _logFileFP.AeroFiguresToShow.CreateInFS = false;
      _logFileFP.AeroFiguresToShow.CreateExampleFlightsInFS = false;
      _logFileFP.AeroFiguresToShow.CreateGatesEndInFS = true;
      _logFileFP.AeroFiguresToShow.AutoPosition = false;
      _logFileFP.SceneryPopulations = new List<FSPopulation>();
      _logFileFP.MarksFiguresBegEnd = new List<SzIntervalMarkBase>();
    }
    #endregion

    #region Loading helpers
    protected override void LoadSingleRecItem(sz.FDRLib.RecItem recItem)
    {
      // The base class handles the item first, then the flight-program item types are dispatched;
      // any other type gets no extra handling here.
      base.LoadSingleRecItem(recItem);
      if (recItem is RecItemFigureShown)
        LoadRecItemFigureShown((RecItemFigureShown)recItem);
      else if (recItem is RecItemFigureStart)
        LoadRecItemFigureStart((RecItemFigureStart)recItem);
      else if (recItem is RecItemFigureEnd)
        LoadRecItemFigureEnd((RecItemFigureEnd)recItem);
      else if (recItem is RecItemSceneryPop)
        LoadRecItemSceneryPop((RecItemSceneryPop)recItem);
    }

    void LoadRecItemFigureShown(RecItemFigureShown recFigureShown)
    {
      // A FigureIdx inside the list replaces that slot, while one at or past the end appends: with
      // 2 figures, index 1 replaces the second, but index 5 becomes the third entry, not the
      // sixth.
      if (recFigureShown.FigureIdx < _logFileFP.AeroFiguresAll.Count)
      {
        _logFileFP.AeroFiguresAll.RemoveAt(recFigureShown.FigureIdx);
        _logFileFP.AeroFiguresAll.Insert(recFigureShown.FigureIdx, recFigureShown.ShownFigure);
      }
      else
      {
        _logFileFP.AeroFiguresAll.Add(recFigureShown.ShownFigure);
      }

      // While the list holds exactly one figure, that figure's example aircraft title becomes the
      // preferred title of the shown population.
      if (_logFileFP.AeroFiguresAll.Count == 1)
      {
        _logFileFP.AeroFiguresToShow.PreferredAircraftTitle = recFigureShown.ShownFigure.ExampleAcftTitle;
      }
    }
    void LoadRecItemFigureStart(RecItemFigureStart recFigureStart)
    {
      if (_logFileFP.AeroFiguresAll == null) return;
      // Indices beyond the figures loaded so far are ignored, so a start item read before its
      // figure-shown item adds no mark.
      if (recFigureStart.FigureIdx >= _logFileFP.AeroFiguresAll.Count) return;
      SimObjAeroFigure aeroFigure = _logFileFP.AeroFiguresAll[recFigureStart.FigureIdx];
      _logFileFP.MarksFiguresBegEnd.Add(new MarkAeroFigureBeg(recFigureStart.SpanSinceStart, aeroFigure.DisplayName));
    }
    void LoadRecItemFigureEnd(RecItemFigureEnd recItemFigureEnd)
    {
      if (_logFileFP.AeroFiguresAll == null) return;
      if (recItemFigureEnd.FigureIdx >= _logFileFP.AeroFiguresAll.Count) return;
      SimObjAeroFigure aeroFigure = _logFileFP.AeroFiguresAll[recItemFigureEnd.FigureIdx];
      _logFileFP.MarksFiguresBegEnd.Add(new MarkAeroFigureEnd(recItemFigureEnd.SpanSinceStart, aeroFigure.DisplayName));
      // The end gate is stored as the aircraft position at figure end taken relative to the
      // figure's own position.
      PosAbsRelative posEndRelative = SzUtils.GCGetDiffPosAbs(aeroFigure.Pos.Value,
                                                                        recItemFigureEnd.DataFDR.Pos);
      aeroFigure.GateEndPosRelToBeg = posEndRelative;
    }

    void LoadRecItemSceneryPop(RecItemSceneryPop recPop)
    {
      FSPopulation pop = new FSPopulation(recPop.Name);
      // The population stays hidden in the sim until playback sets CreateInFS to true.
      pop.CreateInFS = false;
      pop.AddSimObj(recPop.SimObjects.ToArray());
      _logFileFP.SceneryPopulations.Add(pop);
    }
    #endregion

    #region Display while playing
    public override void Show(TimeSpan pTimeSpan)
    {
      if (!IsShowAllowed) return;
      // Figures and populations are switched on before base.Show renders the requested time.
      ShowFlightProgAndPopulations();
      base.Show(pTimeSpan);
    }
    public override void Show(TimeSpan pBeg, TimeSpan pEnd)
    {
      if (!IsShowAllowed) return;
      ShowFlightProgAndPopulations();
      base.Show(pBeg, pEnd);
    }
    void ShowFlightProgAndPopulations()
    {
      // The shown population is rebuilt from all figures only when the counts differ, for example
      // after PlayRecItemFigureShown has narrowed it to one figure out of several.
      if (_logFileFP.AeroFiguresToShow.Count != _logFileFP.AeroFiguresAll.Count)
      {
        _logFileFP.AeroFiguresToShow.Clear();
        _logFileFP.AeroFiguresToShow.AddSimObj(_logFileFP.AeroFiguresAll.ToArray());
      }
      _logFileFP.AeroFiguresToShow.CreateInFS = true;

      if (_logFileFP.SceneryPopulations != null)
      {
        foreach (FSPopulation pop in _logFileFP.SceneryPopulations)
        {
          pop.CreateInFS = true;
        }
      }
    }
    protected override void OnStatusChanged()
    {
      if (Status == PlayerStatus.Playing)
      {
        // A pseudo figure-shown item at the start position is looked up in RecItemsAll with
        // RecItemComparer; a non-negative result is replayed so that playback begins by showing
        // that figure.
        RecItemFigureShown pseudoRecItem = new RecItemFigureShown(SpanToStart, 0, null);
        IComparer<RecItem> comparer = new RecItemComparer();
        int iFigureChangeSpotted = SzUtils.BinarySearchInList_High<RecItem, RecItemFigureShown>(RecItemsAll, pseudoRecItem, comparer);
        if (iFigureChangeSpotted >= 0)
        {
          PlayOtherRecItem(RecItemsAll[iFigureChangeSpotted]);
        }
      }
      base.OnStatusChanged();
    }

    protected override void PlayOtherRecItem(RecItem pRecItem)
    {
      // Only figure-shown items have a playback effect here; other item types are ignored.
      if (pRecItem is RecItemFigureShown)
        PlayRecItemFigureShown((RecItemFigureShown)pRecItem);
    }
    void PlayRecItemFigureShown(RecItemFigureShown pRecItemFigureShown)
    {
      // When the single shown figure is already the requested one, it is left in place instead of
      // being removed and added again.
      if ((_logFileFP.AeroFiguresToShow.Count == 1) && 
          (_logFileFP.AeroFiguresToShow.ContainsSimObj(pRecItemFigureShown.ShownFigure)))
      {
        return;
      }
      _logFileFP.AeroFiguresToShow.Clear();
      _logFileFP.AeroFiguresToShow.AddSimObj(pRecItemFigureShown.ShownFigure);
    }

    public override void Stop()
    {
      if (!IsStopAllowed) return;
      base.Stop();
      // After the base stop, the whole program and all populations are shown again.
      ShowFlightProgAndPopulations();
    }
    #endregion

    #region Export
    public override void Export(TextWriter textWriter, TimeSpan pBeg, TimeSpan pEnd, float pExpFrequency)
    {
      if (!IsExportAllowed) return;
      // The base export writes the common sections first; the flight-program items follow as three
      // sections, each ended by a blank line.
      base.Export(textWriter, pBeg, pEnd, pExpFrequency);

      List<RecItem> recItemsFigureShown = new List<RecItem>(_logFileFP.AeroFiguresAll.Count);
      List<RecItem> recItemsFigureStart = new List<RecItem>(_logFileFP.AeroFiguresAll.Count);
      List<RecItem> recItemsFigureEnd = new List<RecItem>(_logFileFP.AeroFiguresAll.Count);

      // iCurrFigure is the figure index active at pBeg, and exported indices are made relative to
      // it: figure 4 with iCurrFigure 2 is written as 2.
      int iCurrFigure = 0;
      RecItemFigureShown pseudoRecItem = new RecItemFigureShown(pBeg, 0, null);
      IComparer<RecItem> comparer = new RecItemComparer();
      int iFigureChangeSpotted = SzUtils.BinarySearchInList_High<RecItem, RecItemFigureShown>(RecItemsAll, pseudoRecItem, comparer);
      if (iFigureChangeSpotted >= 0)
      {
        RecItemFigureShown recItemToCopy = (RecItemFigureShown)RecItemsAll[iFigureChangeSpotted];
        iCurrFigure = recItemToCopy.FigureIdx;
        // The figure active at pBeg is written first with index 0, and its time is clamped to zero
        // when it lies before pBeg.
        TimeSpan writtenSpan = GetTimeSpanForExport(recItemToCopy.SpanSinceStart, pBeg);
        RecItemFigureShown recNew = new RecItemFigureShown(writtenSpan, 0, recItemToCopy.ShownFigure);
        recItemsFigureShown.Add(recNew);
      }

      for (int i = 0; i < RecItemsAll.Count; i++)
      {
        RecItem recItem = RecItemsAll[i];
        // Items outside [pBeg, pEnd] are skipped, and so is the item already written as the
        // starting figure, so that it does not appear twice.
        if ((recItem.SpanSinceStart < pBeg) || (recItem.SpanSinceStart > pEnd)) continue;
        if (i == iFigureChangeSpotted) continue;
        if (recItem is RecItemFigureShown)
        {
          RecItemFigureShown recItemToCopy = (RecItemFigureShown)recItem;
          TimeSpan writtenSpan = GetTimeSpanForExport(recItem.SpanSinceStart, pBeg);
          RecItemFigureShown recNew = new RecItemFigureShown(writtenSpan,
                                                             recItemToCopy.FigureIdx - iCurrFigure,
                                                             recItemToCopy.ShownFigure);
          recItemsFigureShown.Add(recNew);
        }
        else if (recItem is RecItemFigureStart)
        {
          RecItemFigureStart recItemToCopy = (RecItemFigureStart)recItem;
          TimeSpan writtenSpan = GetTimeSpanForExport(recItem.SpanSinceStart, pBeg);
          RecItemFigureStart recNew = new RecItemFigureStart(writtenSpan,
                                                             recItemToCopy.FigureIdx - iCurrFigure,
                                                             recItemToCopy.DataFDR);
          recItemsFigureStart.Add(recNew);
        }
        else if (recItem is RecItemFigureEnd)
        {
          RecItemFigureEnd recItemToCopy = (RecItemFigureEnd)recItem;
          TimeSpan writtenSpan = GetTimeSpanForExport(recItem.SpanSinceStart, pBeg);
          RecItemFigureEnd recNew = new RecItemFigureEnd(writtenSpan,
                                                         recItemToCopy.FigureIdx - iCurrFigure,
                                                         recItemToCopy.DataFDR);
          recItemsFigureEnd.Add(recNew);
        }
      }

      ExportFigures(textWriter, recItemsFigureShown);
      textWriter.WriteLine();
      ExportFigures(textWriter, recItemsFigureStart);
      textWriter.WriteLine();
      ExportFigures(textWriter, recItemsFigureEnd);
      textWriter.WriteLine();
    }
    /// <summary>
    /// Shifts a time to the export start and clamps earlier times to zero: with pBeg 00:25, a time
    /// of 00:10 gives zero and 00:40 gives 00:15.
    /// </summary>
    TimeSpan GetTimeSpanForExport(TimeSpan pTimeSpan, TimeSpan pBeg)
    {
      TimeSpan retVal = pTimeSpan - pBeg;
      if (retVal < TimeSpan.Zero) retVal = TimeSpan.Zero;
      return retVal;
    }
    void ExportFigures(TextWriter textWriter, List<RecItem> recItemsToExport)
    {
      for (int i = 0; i < recItemsToExport.Count; i++)
      {
        // isFirst lets the first item of each section export a different string from the items
        // after it.
        bool isFirst = (i == 0);
        textWriter.Write(recItemsToExport[i].GetExportString(isFirst));
      }
    }

    protected override RecItemStart CreateExportStartInfo(RecItemStart pOriginalStartItem, float pFrequency, DateTime pStartTime)
    {
      // The short name and runway reference are copied only when the original is a RecItemStartFP;
      // any other start item yields an empty name and a null reference.
      RecItemStartFP recOriginalStart = pOriginalStartItem as RecItemStartFP;
      string fltProgShortName = (recOriginalStart != null) ? recOriginalStart.FlightProgShortName : string.Empty;
      SzRefPointRunway refPnt = (recOriginalStart != null) ? recOriginalStart.RefPointRunway : null;
      return new RecItemStartFP(pFrequency, fltProgShortName, refPnt, pStartTime);
    }
    protected override bool ExportUAPosTypeMatch { get { return true; } }

    // --------------------------
    // Other methods / Props
    // --------------------------
    public List<SzIntervalMarkBase> MarksFiguresBegEnd
    {
      get
      {
        // Before anything is loaded this returns a new empty list that is not stored, so anything
        // added to it is lost.
        if (_logFileFP.MarksFiguresBegEnd == null) return new List<SzIntervalMarkBase>();
        return _logFileFP.MarksFiguresBegEnd;
      }
    }
    #endregion
  }
}
