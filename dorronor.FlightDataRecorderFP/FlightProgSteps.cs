/*
 * Steps through a flight program one figure at a time and keeps at most one cloned figure in its
 * own population, placed at the program's DistFigures offset from the user aircraft. Proceed
 * removes the shown figure and advances to the next one; past the last figure the index returns to
 * -1 and nothing is shown. CurrentFigure and CurrentFigureIdx report the shown clone and its index
 * in the program, and RepositionCurrFigure moves that clone using the same offset.
 */
using System;

using sz.SimObjects;
using dorronor.Aerobatics;
using sz.UI;
using sz.Utils;

namespace dorronor.FlightDataRecorderFP
{
  class FlightProgSteps
  {
    FSPopulationFP _flightProgram;
    FSPopulationFP _figuresToShow;
    int _iCurrShownFigure;

    #region Constructor
    public FlightProgSteps(FSPopulationFP pFlightProgram)
    {
      // An empty program is rejected as well as a null one, both with ArgumentNullException.
      if ((pFlightProgram == null) || (pFlightProgram.Count == 0)) throw new ArgumentNullException("pFlightProgram");
      _flightProgram = pFlightProgram;
      _iCurrShownFigure = -1;
      _figuresToShow = new FSPopulationFP("RunningFltPrg", _flightProgram.PreferredAircraftTitle);
      _figuresToShow.CreateInFS = true;
      _figuresToShow.AutoPosition = false;
      _figuresToShow.ExampleAircraftTitle = _flightProgram.ExampleAircraftTitle;
      _figuresToShow.CreateExampleFlightsInFS = _flightProgram.CreateExampleFlightsInFS;
      _figuresToShow.CreateGatesEndInFS = _flightProgram.CreateGatesEndInFS;
    }
    #endregion

    #region Ops
    public void Proceed(PosAbs pUserAcftPos)
    {
      // Remove previous, if necessary:
      while (_figuresToShow.Count > 0)
      {
        _figuresToShow.RemoveSimObj(_figuresToShow[0]);
      }

      // With 3 figures, successive calls give indices 0, 1 and 2, then -1 with nothing shown, and
      // the next call starts over at 0.
      _iCurrShownFigure++;
      if (_iCurrShownFigure < _flightProgram.Count)
      {
        // The figure is cloned so that setting its position changes the copy rather than the
        // program's own entry.
        SimObjAeroFigure aeroFigure = (SimObjAeroFigure)_flightProgram[_iCurrShownFigure].Clone();
        PosAbs posNew = GetPosForNextFigure(pUserAcftPos);
        aeroFigure.PosSet = posNew;
        _figuresToShow.AddSimObj(aeroFigure);
      }
      else _iCurrShownFigure = -1;
    }
    public void RepositionCurrFigure(PosAbs pUserAcftPos)
    {
      if (CurrentFigure == null) return;
      PosAbs posNew = GetPosForNextFigure(pUserAcftPos);
      CurrentFigure.PosSet = posNew;
    }
    PosAbs GetPosForNextFigure(PosAbs pUserAcftPos)
    {
      return SzUtils.GCAddPosAbsRelative(pUserAcftPos, _flightProgram.DistFigures);
    }

    public void Stop()
    {
      _iCurrShownFigure = -1;
      _figuresToShow.CreateInFS = false;
      _figuresToShow.Clear();
    }
    #endregion

    #region Props
    public SimObjAeroFigure CurrentFigure
    {
      get
      {
        if (_figuresToShow.Count == 0) return null;
        else return (SimObjAeroFigure)_figuresToShow[0];
      }
    }
    public int CurrentFigureIdx { get { return _iCurrShownFigure; } }
    #endregion
  }
}
