using System;
using System.Collections.Generic;
using System.Linq;

using sz.SimObjects;
using sz.Utils;

namespace dorronor.Aerobatics
{
    /// <summary>
    /// The start gate of an aerobatic figure, titled with the figure title. In the simulator it
    /// brings along, as wanted, its end gate and the example aircraft that show how the figure is
    /// flown. The figure data come from the catalogue (AeroFigures) by title; an unknown title
    /// gives 0, false or an empty list.
    /// </summary>
    [Serializable]
    public class SimObjAeroFigure : SimObjCrea
    {
        private string _exampleAcftTitle;
        private PosAbsRelative _gateEndPosRelToBeg;
        private bool _gateEndToBeCreatedInFS;
        private bool _exampleToBeCreatedInFS;
        /// <summary>
        /// Live simulator objects are not serialized; a deserialized figure starts without them,
        /// and a later createInFS makes new ones.
        /// </summary>
        [NonSerialized]
        private SimObjCrea _gateEnd;
        [NonSerialized]
        private List<SimObjCrea> _examples;

        public SimObjAeroFigure(string pTitle, double pLatitude, double pLongitude, double pHeading, double pAltitudeFt, string pExampleAcftTitle)
            : base(pTitle, pLatitude, pLongitude, pHeading, pAltitudeFt)
        {
            _exampleAcftTitle = pExampleAcftTitle;
        }

        private AeroFigureDescriptor Descriptor
        {
            // Looked up by title on each access, so a changed title changes all figure data; null
            // for an unknown title.
            get { return AeroFigures.GetAeroFigureDescriptor(title); }
        }

        #region Simulator
        /// <summary>Creates the gate, then the end gate and the example aircraft as wanted.</summary>
        public override bool createInFS()
        {
            // When the gate itself fails, neither the end gate nor the examples are made.
            if (!base.createInFS())
            {
                return false;
            }
            // The IsCreated checks keep a repeated createInFS from making a second end gate or
            // example set.
            if (GateEndToBeCreatedInFS && !GateEndIsCreatedInFS)
            {
                _gateEnd = new SimObjCrea(AeroFigures.GateEndTitle, GateEndPos, false);
                // Only the gate's own creation decides the return value.
                _gateEnd.createInFS();
            }
            if (ExampleToBeCreatedInFS && !ExampleIsCreatedInFS && !String.IsNullOrEmpty(ExampleAcftTitle))
            {
                // One example aircraft per ExampleFlight row; an unknown title gives none.
                _examples = ExamplePositions.Select(p => new SimObjCrea(ExampleAcftTitle, p, false)).ToList();
                _examples.ForEach(e => e.createInFS());
            }
            return true;
        }

        public override void removeFromFS()
        {
            // Both references are cleared so that createInFS can make the dependents again.
            base.removeFromFS();
            if (_gateEnd != null)
            {
                _gateEnd.removeFromFS();
                _gateEnd = null;
            }
            if (_examples != null)
            {
                _examples.ForEach(e => e.removeFromFS());
                _examples = null;
            }
        }

        /// <summary>Moves the figure; in the simulator its end gate and example aircraft follow.</summary>
        public override PosAbs PosSet
        {
            set
            {
                // The base position goes first: GateEndPos and ExamplePositions are computed from
                // Pos.
                base.PosSet = value;
                if (_gateEnd != null)
                {
                    _gateEnd.PosSet = GateEndPos;
                }
                if (_examples != null)
                {
                    List<PosAbs> positions = ExamplePositions;
                    // Expects as many positions as example aircraft, i.e. the same ExampleFlight
                    // rows as when they were created.
                    for (int i = 0; i < _examples.Count; i++)
                    {
                        _examples[i].PosSet = positions[i];
                    }
                }
            }
        }

        public override object Clone()
        {
            SimObjAeroFigure copy = (SimObjAeroFigure)base.Clone();
            // The copy shares no simulator objects with the original, so removing one never
            // removes the other's end gate or examples.
            copy._gateEnd = null;
            copy._examples = null;
            return copy;
        }

        public bool GateEndToBeCreatedInFS
        {
            get { return _gateEndToBeCreatedInFS; }
            set { _gateEndToBeCreatedInFS = value; }
        }

        public bool GateEndIsCreatedInFS
        {
            get { return _gateEnd != null && _gateEnd.status == Status.Created; }
        }

        public bool ExampleToBeCreatedInFS
        {
            get { return _exampleToBeCreatedInFS; }
            set { _exampleToBeCreatedInFS = value; }
        }

        public bool ExampleIsCreatedInFS
        {
            // True when at least one example aircraft is live, not necessarily all.
            get { return _examples != null && _examples.Any(e => e.status == Status.Created); }
        }
        #endregion	// Simulator

        #region Positions
        /// <summary>The end gate relative to the start gate: the catalogue's, unless set (e.g. from a flown figure).</summary>
        public PosAbsRelative GateEndPosRelToBeg
        {
            get
            {
                // A set value wins over the catalogue's; setting null brings the catalogue's back.
                if (_gateEndPosRelToBeg != null)
                {
                    return _gateEndPosRelToBeg;
                }
                return Descriptor != null ? Descriptor.RelEndGate : new PosAbsRelative();
            }
            set { _gateEndPosRelToBeg = value; }
        }

        public PosAbs GateEndPos
        {
            get { return Pos.Value.GCAddPosAbsRelative(GateEndPosRelToBeg); }
        }

        private List<PosAbs> ExamplePositions
        {
            get
            {
                PosAbsRelative[] rows = Descriptor != null ? Descriptor.ExampleFlight : new PosAbsRelative[0];
                return rows.Select(r => Pos.Value.GCAddPosAbsRelative(r)).ToList();
            }
        }

        public string ExampleAcftTitle
        {
            get { return _exampleAcftTitle; }
            set { _exampleAcftTitle = value; }
        }
        #endregion	// Positions

        #region Figure data
        public AeroFigures.Category AeroCategory
        {
            // An unknown title gives the enum's default (zero) member.
            get { return Descriptor != null ? Descriptor.Category : default(AeroFigures.Category); }
        }

        public bool StartsInverted
        {
            get { return Descriptor != null && Descriptor.StartsInverted; }
        }

        public bool EndsInverted
        {
            get { return Descriptor != null && Descriptor.EndsInverted; }
        }

        public bool IsFlyBy { get { return AeroFigures.GetIsFlyByForFigure(title); } }
        public int PointsMax { get { return AeroFigures.GetPointsMaxForFigure(title); } }
        public int AltAboveGroundFtMin { get { return AeroFigures.GetAltAboveGroundFtMinForFigure(title); } }
        public int AltAboveGroundFtMax { get { return AeroFigures.GetAltAboveGroundFtMaxForFigure(title); } }
        public int SpeedKtsMin { get { return AeroFigures.GetSpeedKtsMinForFigure(title); } }
        public int SpeedKtsMax { get { return AeroFigures.GetSpeedKtsMaxForFigure(title); } }

        /// <summary>The coordinate templates that a flown figure is scored against.</summary>
        public List<FlightCoordinate[]> FlightCoordinateList
        {
            get { return Descriptor != null ? Descriptor.FlightCoordinateList : new List<FlightCoordinate[]>(); }
        }
        #endregion	// Figure data
    }
}
