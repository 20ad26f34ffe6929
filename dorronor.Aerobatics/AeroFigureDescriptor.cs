/*
 * Holds the fixed description of one aerobatic figure: scoring, altitude and speed bands, example
 * flight, coordinate lists and gate geometry. Orientation is stored only as bank offsets on the
 * two gates. StartsInverted and EndsInverted read it back from those offsets, so the constructor
 * and both properties must keep the same 0/180 encoding.
 */
using System.Collections.Generic;
using sz.Utils;

namespace dorronor.Aerobatics
{
	internal class AeroFigureDescriptor
	{
		public readonly string Title;
		public readonly AeroFigures.Family Family;
		public readonly AeroFigures.Category Category;
		public readonly PosAbsRelative RelStartGate;
		public readonly PosAbsRelative RelEndGate;
		public readonly int PointsMax;
		public readonly int AltAboveGroundFtMin;
		public readonly int AltAboveGroundFtMax;
		public readonly int SpeedKtsMin;
		public readonly int SpeedKtsMax;
		public readonly bool IsFlyBy;
		public readonly PosAbsRelative[] ExampleFlight;
		public readonly List<FlightCoordinate[]> FlightCoordinateList;
		public readonly PassTolerance PassingTolerance;

		public AeroFigureDescriptor(string pTitle, AeroFigures.Family pFamily, AeroFigures.Category pCategory, bool pStartsInverted, bool pEndsInverted,
									int pPointsMax, int pAltAboveGroundFtMin, int pAltAboveGroundFtMax, int pSpeedKtsMin, int pSpeedKtsMax, bool pIsFlyBy,
									PosAbsRelative pGateEndRelPos,
									PosAbsRelative[] pAcftPos, List<FlightCoordinate[]> pFlightCoordinates)
		{
			Title = pTitle;
			Family = pFamily;
			Category = pCategory;
			PointsMax = pPointsMax;
			AltAboveGroundFtMin = pAltAboveGroundFtMin;
			AltAboveGroundFtMax = pAltAboveGroundFtMax;
			SpeedKtsMin = pSpeedKtsMin;
			SpeedKtsMax = pSpeedKtsMax;
			IsFlyBy = pIsFlyBy;

			// force the Gate End to be placed at the Start Gate position with the right Bank, when Start position is used as Start Gate position by default
			RelStartGate = new PosAbsRelative(0, 0, 0, 0, 0, pStartsInverted ? 180 : 0);
			RelEndGate = pGateEndRelPos;
			RelEndGate.DiffPitch = 0;
			// The end bank records only whether the orientation flips across the figure. Starting
			// inverted and ending upright gives 180; both upright or both inverted gives 0.
			RelEndGate.DiffBank = (pStartsInverted == pEndsInverted) ? 0 : 180;

			ExampleFlight = pAcftPos;
			// A null coordinate list becomes an empty list, so readers can iterate without a null
			// check.
			FlightCoordinateList = pFlightCoordinates == null ? new List<FlightCoordinate[]>() : pFlightCoordinates;
			PassingTolerance = defPass;
		}

		public bool StartsInverted
		{
			get
			{
				return RelStartGate.DiffBank != 0d;
			}
		}

		public bool EndsInverted
		{
			get
			{
				// Example: starting inverted with an end bank of 180 gives true XOR true = false,
				// which is an upright finish.
				return StartsInverted ^ (RelEndGate.DiffBank != 0d);
			}
		}

		/// <summary>
		/// Static and shared, so every descriptor gets this same tolerance from its constructor.
		/// </summary>
		private static PassTolerance defPass = new PassTolerance(60, 60, 80);
	}
}
