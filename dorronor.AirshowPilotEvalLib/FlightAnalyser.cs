/*
 * Scores an aerobatic flight from a recorded flight-data log. Evaluate loads the log, either given
 * or read from a directory, and sorts its records into a start record and per-figure shown, start
 * and end lists, all held in one per-run struct. It then scans the position samples for slew or a
 * non-1.0 sim rate and stops at the first such sample with a disqualification. Otherwise each
 * shown figure index is scored in ascending order. Its samples between its start and end markers
 * are checked for duration, ground contact, fly-past geometry, altitude and speed, and surviving
 * figures are scored, then reduced for each start-gate reposition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dorronor.Aerobatics;
using sz.FDRLib;
using dorronor.FDRLibFP;
using sz.SimConnectUtils;
using sz.SimObjects;
using sz.UI;
using sz.Utils;

namespace dorronor.AirshowPilotEvalLib
{
//
// Class FlightAnalyser
//
public class FlightAnalyser
{
  // Data
  private struct CurrAnaData
  {
    /// <summary>
    /// Per-run state; LoadFlightLog replaces the whole struct, so lists and Result never carry over
    /// from a previous evaluation.
    /// </summary>
    public FDRFlightLogFP FlightLog;
    public RecItemStartFP RecItemStart;
    public List<RecItemFigureShown> RecItemsFigureShown;
    public List<RecItemFigureStart> RecItemsFigureStart;
    public List<RecItemFigureEnd> RecItemsFigureEnd;
    public FlightAnalyseResult Result;
  };
  private CurrAnaData currData = new CurrAnaData();

  // Interface
  public FDRFlightLogFP CurrFlightLog
  {
    get { return currData.FlightLog; }
    set { currData.FlightLog = value; }
  }

  /// <summary>
  /// Yields null until a log has been assigned.
  /// </summary>
  private List<RecItem> RecItemsAll
  {
    get { return ((currData.FlightLog == null) ? null : currData.FlightLog.RecItemsAll); }
  }
  private RecItemStartFP RecItemStart
  {
    get { return currData.RecItemStart; }
    set { currData.RecItemStart = value; }
  }
  /// <summary>
  /// Created on first access, so a log without figure records still gives an empty list and
  /// EvaluateFigures simply does nothing.
  /// </summary>
  private List<RecItemFigureShown> RecItemsFigureShown
  {
    get
    {
      if (currData.RecItemsFigureShown == null) { currData.RecItemsFigureShown = new List<RecItemFigureShown>(); }
      return currData.RecItemsFigureShown;
    }
  }
  private List<RecItemFigureStart> RecItemsFigureStart
  {
    get
    {
      if (currData.RecItemsFigureStart == null) { currData.RecItemsFigureStart = new List<RecItemFigureStart>(); }
      return currData.RecItemsFigureStart;
    }
  }
  private List<RecItemFigureEnd> RecItemsFigureEnd
  {
    get
    {
      if (currData.RecItemsFigureEnd == null) { currData.RecItemsFigureEnd = new List<RecItemFigureEnd>(); }
      return currData.RecItemsFigureEnd;
    }
  }
  /// <summary>
  /// Created lazily, so callers always get an object, even after a disqualification or a run with
  /// no scored figures.
  /// </summary>
  public FlightAnalyseResult Result
  {
    get
    {
      if (currData.Result == null) { currData.Result = new FlightAnalyseResult(); }
      return currData.Result;
    }
  }
  public void Evaluate(string pFltLogDirectory)
  {
    FDRFlightLogFP fdrLog = FDRFlightLogFP.CreateFromLogDirectory(pFltLogDirectory, true);
    Evaluate(fdrLog);
  }
  /// <summary>
  /// Loading must come first because every later step reads currData; a disqualified run returns
  /// with no figure results.
  /// </summary>
  public void Evaluate(FDRFlightLogFP pFltLog)
  {
    LoadFlightLog(pFltLog);

    CheckForDisqualification();
    if (this.Result.Disqualified) { return; }

    EvaluateFigures();
  }
  private void LoadFlightLog(FDRFlightLogFP pFltLog)
  {
    currData = new CurrAnaData();
    this.CurrFlightLog = pFltLog;
    // Records must be loaded before RecItemsAll is enumerated below.
    CurrFlightLog.LoadRecItems();

    foreach (RecItem recItem in this.RecItemsAll) {
      // Each start record overwrites the previous one, so only the last one in the log is kept.
      if (recItem is RecItemStartFP) { RecItemStart = recItem as RecItemStartFP; }
      else if (recItem is RecItemFigureShown) { RecItemsFigureShown.Add(recItem as RecItemFigureShown); }
      else if (recItem is RecItemFigureStart) { RecItemsFigureStart.Add(recItem as RecItemFigureStart); }
      else if (recItem is RecItemFigureEnd) { RecItemsFigureEnd.Add(recItem as RecItemFigureEnd); }
    }
  }
  private void CheckForDisqualification()
  {
    // Takes the first offending sample in recording order; its time since start is stored with the
    // reason.
    RecItemUAPos recDisqual = RecItemsAll.OfType<RecItemUAPos>().FirstOrDefault(r =>
                                (GetDisqualificationReason(r) != FlightAnalyseResult.DisqualificationReason.None));
    if (recDisqual != null) {
      this.Result.Disqualify(GetDisqualificationReason(recDisqual), recDisqual.SpanSinceStart);
    }
  }
  private static FlightAnalyseResult.DisqualificationReason GetDisqualificationReason(RecItemUAPos pRecItem)
  {
    FlightAnalyseResult.DisqualificationReason reason = FlightAnalyseResult.DisqualificationReason.None;
    // Slew takes priority when both apply; the sim rate must equal 1.0f exactly, so any other rate
    // disqualifies.
    if (pRecItem.DataFDR.IsSlewActive) {
      reason = FlightAnalyseResult.DisqualificationReason.Slew;
    } else if (pRecItem.DataFDR.SimRate != 1.0f) {
      reason = FlightAnalyseResult.DisqualificationReason.SimRate;
    }

    return reason;
  }
  private void EvaluateFigures()
  {
    // Distinct and sorted, so a figure shown several times is scored once, in index order.
    int[] figIndices = RecItemsFigureShown.Select(r => r.FigureIdx).Distinct().OrderBy(i => i).ToArray();
    foreach (int figIdx in figIndices) {
      EvaluateFigure(figIdx);
    }
  }
  private void EvaluateFigure(int pFigureIndex)
  {
    RecItemFigureShown[] recItemsFigureShownForIdx = RecItemsFigureShown.Where(r => (r.FigureIdx == pFigureIndex)).ToArray();
    if (recItemsFigureShownForIdx.Length == 0) {
      return;
    }
    // The last showing supplies title and limits; the number of showings feeds the reposition
    // count below.
    RecItemFigureShown recItemForFigure = recItemsFigureShownForIdx.Last();
    FlightAnalyseFigureResult figRes = new FlightAnalyseFigureResult(recItemForFigure.ShownFigure.title);
    figRes.PointsMax = GetPointsMax(recItemForFigure.ShownFigure);
    // Figures with no positive maximum, or missing start/end markers, or no samples, add no entry
    // to FigureResults at all.
    if (figRes.PointsMax <= 0) {
      return;
    }

    // Uses the first start and end marker for this index, whatever the number of showings.
    RecItemFigureStart recFigStart = RecItemsFigureStart.FirstOrDefault(r => r.FigureIdx == pFigureIndex);
    RecItemFigureEnd recFigEnd = RecItemsFigureEnd.FirstOrDefault(r => r.FigureIdx == pFigureIndex);
    if ((recFigStart == null) || (recFigEnd == null)) {
      return;
    }
    // get all UAPos items within start and end figure
    const float analyseSpeed = -1.0f;// use sampling of FDR Recorder
    List<RecItemUAPos> recItemUAPos = CurrFlightLog.GetRecItemPosForInterval(recFigStart.SpanSinceStart, recFigEnd.SpanSinceStart, analyseSpeed, false);
    if (recItemUAPos.Count == 0) {
      return;// bail out. there are no recItems to answer the analyse
    }

    // Each check is guarded by IsFigureValid, re-read before each step, so later checks may not
    // run once an earlier one has set its flag.
    if (figRes.IsFigureValid) { figRes.DurationTooShort = CheckFigureDurationTooShort(recItemUAPos); }
    if (figRes.IsFigureValid) { figRes.WasOnGround = WasOnGround(recItemUAPos); }
    double factorMaxPointsOutside = 1.0;
    if (figRes.IsFigureValid) {
      // A factor of 0 marks a failed fly-past; otherwise the factor scales the points
      // FlightCoordinates may award.
      factorMaxPointsOutside = CheckFlyPast(recItemUAPos, recItemForFigure.ShownFigure.IsFlyBy, RecItemStart.RefPointRunway);
      figRes.FlyPastFailed = (factorMaxPointsOutside == 0.0);
    }
    // Altitude limits are relative to the runway reference altitude, so the check is skipped
    // without one.
    if (figRes.IsFigureValid && (RecItemStart.RefPointRunway != null)) {
      figRes.AltitudeLimitExceeded = LimitExceededAltitude(recItemUAPos, RecItemStart.RefPointRunway.AltitudeInFt,
                                                           recItemForFigure.ShownFigure.AltAboveGroundFtMin, recItemForFigure.ShownFigure.AltAboveGroundFtMax);
    }
    if (figRes.IsFigureValid) {
      figRes.SpeedLimitExceeded = LimitExceededSpeed(recItemUAPos, recItemForFigure.ShownFigure.SpeedKtsMin, recItemForFigure.ShownFigure.SpeedKtsMax);
    }

    // compute points got
    if (!figRes.IsFigureValid) {
      figRes.PointsGot = 0;// disqualified for figure -> 0 points
    } else {
      bool seqCheckFailed;
      figRes.PointsGot = GetPointsActual(recItemForFigure.ShownFigure, recItemUAPos, factorMaxPointsOutside, out seqCheckFailed);
      figRes.SequenceCheckFailed = seqCheckFailed;
      // Example: shown 3 times gives 2 repositions; 100 points become round(100 × 0.75²) =
      // round(56.25) = 56.
      figRes.NrStartGateRepositions = recItemsFigureShownForIdx.Length - 1;
      figRes.PointsGot = DeductPoints(figRes.PointsGot, figRes.NrStartGateRepositions);
    }

    Result.FigureResults.Add(figRes);
  }
  /// <summary>
  /// Multiplies by 0.75 per deduction; zero or negative points and zero deductions pass through
  /// unchanged. Math.Round uses banker's rounding here, so 37.5 becomes 38 and 12.5 becomes 12.
  /// </summary>
  private static int DeductPoints(int pPointOrig, int pDeduction)
  {
    int pointGot = pPointOrig;
    if ((pointGot > 0) && (pDeduction > 0)) {
      const double FaktorDeduction = 0.75;
      double ptsProzent = Math.Pow(FaktorDeduction, pDeduction);
      double ptsDedFractVal = Math.Round(pointGot * ptsProzent, 0);
      pointGot = Math.Max((int)ptsDedFractVal, 0);
    }

    return pointGot;
  }
  private static int GetPointsMax(SimObjAeroFigure pFigure)
  {
    return pFigure.PointsMax;
  }
  private static int GetPointsActual(SimObjAeroFigure pFigure, List<RecItemUAPos> pRecItemUAPos, double pFactorOutside, out bool pSequenceCheckFailed)
  {
    FlightCoordinates flightCoords = new FlightCoordinates(pRecItemUAPos, pFigure);
    int pointsGot = flightCoords.evaluate(pFigure, pFactorOutside, out pSequenceCheckFailed);
    return pointsGot;
  }
  /// <summary>
  /// A figure counts as too short under 7 seconds between first and last sample; null or empty
  /// input counts as too short.
  /// </summary>
  private static bool CheckFigureDurationTooShort(List<RecItemUAPos> pRecItemUAPos)
  {
    bool durationTooShort = true;
    if ((pRecItemUAPos == null) ||
        (pRecItemUAPos.Count == 0)) {
      return durationTooShort;
    }

    double durationSecs = (pRecItemUAPos.Last().SpanSinceStart - pRecItemUAPos.First().SpanSinceStart).TotalSeconds;
    durationTooShort = (durationSecs < 7.0);

    return durationTooShort;
  }
  private static bool WasOnGround(List<RecItemUAPos> pRecItemUAPos)
  {
    // A single on-ground sample anywhere in the figure is enough.
    bool wasOnGround = pRecItemUAPos.Any(rec => rec.DataFDR.onGround);
    return wasOnGround;
  }
  /// <summary>
  /// Returns 1.0, i.e. no reduction, for non-fly-by figures or when no runway reference exists.
  /// </summary>
  private static double CheckFlyPast(List<RecItemUAPos> pRecItemUAPos, bool pIsFlyPast, SzRefPointRunway pRefPointRunway)
  {
    double factorInside = 1.0;
    if ((pRecItemUAPos == null) ||
        (pRecItemUAPos.Count == 0) ||
        (pRefPointRunway == null)) {
      return factorInside;
    }

    if (!pIsFlyPast) { return factorInside; }

    PosAbs posStart = pRecItemUAPos.First().DataFDR.Pos;
    PosAbs posEnd = pRecItemUAPos.Last().DataFDR.Pos;
    // figure out minimum distance from figure flyby to ground reference
    double distFromRefPoint = pRecItemUAPos.Min(pos => SzUtils.GCDistance(pos.DataFDR.latitude, pos.DataFDR.longitude, pRefPointRunway.Latitude, pRefPointRunway.Longitude));
    // Track is taken from the first to the last sample only, not from individual headings.
    double headingFigure = SzUtils.GCHeading(posStart.Latitude, posStart.Longitude, posEnd.Latitude, posEnd.Longitude);
    double headingDiffAbs = SzDegreeHeading.GetAbsDiff(headingFigure, pRefPointRunway.Heading);
    double valDist = GetPct(distFromRefPoint, 0.5, 0.1);
    double valHead = GetPct(headingDiffAbs, 25.0, 5.0);
    // Example: distance 0.35 gives 1 − 0.25/0.5 = 0.5, heading difference 15° gives 1 − 10/25 =
    // 0.6, factor 0.3; at distance 0.6 or more, or 30° or more, the factor is 0.
    factorInside = valDist * valHead;

    return factorInside;
  }
  /// <summary>
  /// Linear score: 1.0 up to the tolerance, falling to 0.0 at tolerance + max, clamped outside.
  /// Example: value 3, max 10, tolerance 1 gives 1 − 2/10 = 0.8.
  /// </summary>
  private static double GetPct(double pValue, double pMax, double pTolerance)
  {
    double cappedAtPositive = Math.Max(pValue - pTolerance, 0.0);
    double cappedVal = Math.Min(cappedAtPositive, pMax);
    double retVal = cappedVal / pMax;
    retVal = 1.0 - retVal;

    return retVal;
  }
  /// <summary>
  /// Limits of zero or below are disabled. The tolerance multiplies the runway altitude too.
  /// Example: reference 500 ft, min 300 gives a floor of 720 ft; max 1500 gives a ceiling of 2200
  /// ft.
  /// </summary>
  private static bool LimitExceededAltitude(List<RecItemUAPos> pRecItemUAPos, int pAltRef, int pAltMin, int pAltMax)
  {
    const double factAltMinTolerance = 0.9;
    const double factAltMaxTolerance = 1.1;
    bool limitExceeded = false;
    if (pAltMin > 0) {
      // Any single sample below the floor sets the flag.
      double limit  = (pAltRef + pAltMin) * factAltMinTolerance;
      limitExceeded |= pRecItemUAPos.Any(rec => rec.DataFDR.altitude < limit);
    }
    if (pAltMax > 0) {
      double limit = (pAltRef + pAltMax) * factAltMaxTolerance;
      limitExceeded |= pRecItemUAPos.Any(rec => rec.DataFDR.altitude > limit);
    }

    return limitExceeded;
  }
  private static bool LimitExceededSpeed(List<RecItemUAPos> pRecItemUAPos, int pSpeedKtsMin, int pSpeedKtsMax)
  {
    const double factSpeedMinTolerance = 0.9;
    const double factSpeedMaxTolerance = 1.1;
    bool limitExceeded = false;
    if ((pRecItemUAPos == null) ||
        (pRecItemUAPos.Count == 0)) { // bail out needed
      return limitExceeded;
    }
    if ((pSpeedKtsMin <= 0) && (pSpeedKtsMax <= 0)) {
      return limitExceeded;
    }

    RecItemUAPos recStart = pRecItemUAPos.First();
    RecItemUAPos recEnd = pRecItemUAPos.Last();
    // Speed is an average over the straight line from first to last sample, so a figure returning
    // near its start yields a low value.
    double distGcNMflown = SzUtils.GCDistance(recStart.DataFDR.latitude, recStart.DataFDR.longitude, recEnd.DataFDR.latitude, recEnd.DataFDR.longitude);
    TimeSpan timeFlown = recEnd.SpanSinceStart - recStart.SpanSinceStart;
    // Example: 1 NM covered in 30 s is 1 / (30/3600) = 120 kts.
    double ktsAct = distGcNMflown / timeFlown.TotalHours;

    if (pSpeedKtsMin > 0) {
      // Example: a minimum of 100 kts flags only averages below 90; a maximum of 200 flags only
      // averages above 220.
      double speedKtsLimit = pSpeedKtsMin * factSpeedMinTolerance;
      limitExceeded |= (ktsAct < speedKtsLimit);
    }
    if (pSpeedKtsMax > 0) {
      double speedKtsLimit = pSpeedKtsMax * factSpeedMaxTolerance;
      limitExceeded |= (ktsAct > speedKtsLimit);
    }

    return limitExceeded;
  }
}
}
