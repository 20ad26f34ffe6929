/*
 * Manages an ordered sequence of aerobatic figures placed in the simulator around a reference
 * point. Adding or replacing a figure first stamps it with the population's example aircraft and
 * creation flags; with auto-positioning on, it also gets a provisional spot. ArrangeFigures then
 * lays out the whole list: it stacks fly-by figures about the reference point and chains the other
 * figures from the start position, each off the previous item's end gate. Saving writes top-level
 * settings only when they differ from their defaults, plus each figure's sequence number and
 * title. Loading restores defaults for missing elements, forces auto-positioning on and rearranges
 * the figures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.ComponentModel;
using System.Diagnostics;

using sz.FSPopulateUtils;
using sz.SimObjects;
using sz.UI;
using sz.Utils;
using sz.SimConnectUtils;

namespace dorronor.Aerobatics
{
    [DebuggerDisplay("Name = {Name}, Count = {Count}")]
    public class FSPopulationFP : FSPopulationBase
    {
        private string _preferredAircraftTitle;
        /// <summary>
        /// When null or empty, ExampleAircraftTitle returns PreferredAircraftTitle instead.
        /// </summary>
        private string _exampleAircraftTitle;
        /// <summary>
        /// Population-wide switches that are copied onto every figure, both when it is added and
        /// when the switch changes. They decide whether each figure's end gate and example flight
        /// are created in the simulator.
        /// </summary>
        private bool _createGatesEndInFS = true;
        private bool _createExampleFlightsInFS = true;

        /// <summary>
        /// Offset from the reference point to the first non-fly-by figure, combined in
        /// DistRefPointToFirstFigure. The Def constants are also the values that are left out of
        /// the saved XML.
        /// </summary>
        private int _startDistanceFt;
        private int _startDistHeading;
        private int _startAboveGroundFt = DefStartAboveGroundFt;
        private int _startDiffHeading;
        private const int DefStartDistanceFt = 0;
        private const int DefStartDistHeading = 0;
        private const int DefStartAboveGroundFt = 1500;
        private const int DefStartDiffHeading = 0;

        /// <summary>
        /// Gap in feet between one figure's end gate and the next figure's start.
        /// </summary>
        private int _ftBetweenFigures = DefFtBetweenFigures;
        private const int DefFtBetweenFigures = 750;

        /// <summary>
        /// When true, ArrangeFigures decides figure positions, and a new reference point triggers a
        /// rearrangement instead of moving the population.
        /// </summary>
        private bool _autoPosition = true;

        private FSPopulationValidatorFP xmlValidator;

        #region Construction / Destruction
        public FSPopulationFP()
            : base()
        {
            // Keeps PointsMaxTotal listeners in step with list changes.
            _SimObjectList.ListChanged += new ListChangedEventHandler(_SimObjectList_ListChanged);
        }

        public FSPopulationFP(string pTmpName, string pPreferredAircraft)
            : base(pTmpName)
        {
            _SimObjectList.ListChanged += new ListChangedEventHandler(_SimObjectList_ListChanged);

            // Set without events, so building the population raises no notifications and does not
            // mark it unsaved.
            PreferredAircraftTitleNoEvents = pPreferredAircraft;
        }
        #endregion	// Construction / Destruction

        public override void AddSimObj(params SimObjCrea[] pSimObjectsToAdd)
        {
            // Each figure is prepared before the base class adds it, so it enters the list already
            // carrying the population's settings. Other object kinds pass through unchanged.
            foreach (SimObjCrea simObj in pSimObjectsToAdd)
            {
                SimObjAeroFigure simObjAero = simObj as SimObjAeroFigure;
                if (simObjAero != null)
                {
                    AdjustFigureToAdd(simObjAero);
                }
            }
            base.AddSimObj(pSimObjectsToAdd);
        }

        public override void ReplaceSimObject(SimObjCrea pSimObjectToRemove, SimObjCrea pSimObjectToInsert)
        {
            SimObjAeroFigure simObjAero = pSimObjectToInsert as SimObjAeroFigure;
            if (simObjAero != null)
            {
                AdjustFigureToAdd(simObjAero);
            }
            base.ReplaceSimObject(pSimObjectToRemove, pSimObjectToInsert);
        }

        protected void AdjustFigureToAdd(SimObjAeroFigure pFigure)
        {
            // With auto-positioning on, the figure gets a provisional position 600 ft above the
            // reference point, or an all-zero position when there is none. It keeps that position
            // until ArrangeFigures places it.
            if (AutoPosition)
            {
                pFigure.PosSet = RefPoint != null ?
                    RefPoint.Pos.GCAddPosAbsRelative(new PosAbsRelative(0d, 0d, 600, 0d, 0, 0)) :
                    new PosAbs(0d, 0d, 0d, 0d, 0d, 0d);
            }
            pFigure.ExampleAcftTitle = ExampleAircraftTitle;
            pFigure.GateEndToBeCreatedInFS = CreateGatesEndInFS;
            pFigure.ExampleToBeCreatedInFS = CreateExampleFlightsInFS;
        }

        public override void setRefPoint(sz.UI.SzRefPoint pNewRefPoint, bool pMovePopulation)
        {
            if (AutoPosition)
            {
                // Passing false stops the base from shifting the existing figures, because
                // ArrangeFigures recomputes every position from the new reference point.
                base.setRefPoint(pNewRefPoint, false);
                ArrangeFigures();
            }
            else
            {
                base.setRefPoint(pNewRefPoint, pMovePopulation);
            }
        }

        protected override sz.FSPopulateUtils.FSPopulationObj CreateFSPopulationObj(SimObjCrea pSimObj)
        {
            return new FSPopulationObjFP(_SimObjectList, pSimObj);
        }

        public void ArrangeFigures()
        {
            // Does nothing without a reference point or with auto-positioning off. Every list item
            // is cast to SimObjAeroFigure, so the list must hold only figures.
            if (RefPoint == null) return;
            if (!AutoPosition) return;

            // Relative positions already given to fly-by figures, used to push later duplicates
            // upward.
            List<PosAbsRelative> listExistingPos = new List<PosAbsRelative>();
            for (int i = 0; i < _SimObjectList.Count; i++)
            {
                SimObjAeroFigure simObjAero = (SimObjAeroFigure)_SimObjectList[i];
                if (simObjAero.IsFlyBy)
                {
                    PosAbsRelative relPos = new PosAbsRelative();

                    AeroFigureDescriptor afd = AeroFigures.GetAeroFigureDescriptor(simObjAero.title);
                    PosAbsRelative relEndGate = afd.RelEndGate;
                    // When the end gate lies at heading 0, the fly-by is centred on the reference
                    // point. For example, an end gate 1000 ft away gives a position 500 ft away at
                    // heading 180. Other end-gate headings leave the distance as the parameterless
                    // constructor set it.
                    if (relEndGate.DistanceHeading == 0d)
                    {
                        relPos.DistanceInFt = afd.RelEndGate.DistanceInFt / 2d;
                        relPos.DistanceHeading = 180d;
                    }

                    // A zero bound is replaced by the other bound before averaging. Min 500 and
                    // max 1500 give 1000 ft; min 0 and max 1000 also give 1000 ft.
                    int acft_pos_alt_above_ground_min = afd.AltAboveGroundFtMin > 0 ? afd.AltAboveGroundFtMin : afd.AltAboveGroundFtMax;
                    int acft_pos_alt_above_ground_max = afd.AltAboveGroundFtMax > 0 ? afd.AltAboveGroundFtMax : afd.AltAboveGroundFtMin;
                    relPos.DiffAltutideInFt = (acft_pos_alt_above_ground_min + acft_pos_alt_above_ground_max) / 2;

                    // Fly-bys that land on an identical relative position are lifted by twice the
                    // tolerance's altitude step, repeated until the spot is free.
                    while (listExistingPos.Any<PosAbsRelative>(pos => { return pos.PropertiesEqual(relPos);}))
                    {
                        // diffAlt is deliberately increased by passing tolerance, as we don't want the two planes to pass each other!
                        relPos.DiffAltutideInFt += afd.PassingTolerance.DiffAltInFt * 2;
                    }
                    listExistingPos.Add(relPos);
                    simObjAero.PosSet = RefPoint.Pos.GCAddPosAbsRelative(relPos);
                }
                else if (i == 0)
                {
                    // The first figure, unless it is a fly-by, starts at StartPos; this depends on
                    // the reference point checked above.
                    simObjAero.PosSet = StartPos;
                }
                else
                {
                    // Chaining uses the previous list item's end gate whatever its kind, so a
                    // figure that follows a fly-by starts from that fly-by's end gate.
                    PosAbs posAbsPrev = ((SimObjAeroFigure)_SimObjectList[i - 1]).GateEndPos;
                    simObjAero.PosSet = posAbsPrev.GCAddPosAbsRelative(DistFigures);
                }
            }
        }

        private void _SimObjectList_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Only additions, deletions and resets change the point total; other change kinds
            // raise nothing.
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                    OnPropertyChanged("PointsMaxTotal");
                    break;
            }
        }

        protected override void _chkSimObjStatusFS(SimObjCrea pSimObj, out bool toBeCreated, out bool toBeRemoved)
        {
            base._chkSimObjStatusFS(pSimObj, out toBeCreated, out toBeRemoved);

            SimObjAeroFigure simObjAero = pSimObj as SimObjAeroFigure;
            // Applies only when the base finds nothing to do. An enabled figure is flagged for
            // creation when its wanted end-gate or example-flight state differs from what exists
            // in the simulator, so toggling those flags re-creates it. A disabled figure is not
            // flagged here.
            if (simObjAero != null && !toBeCreated && !toBeRemoved)
            {
                toBeCreated = simObjAero.status != SimObjBase.Status.Disabled ?
                    simObjAero.GateEndToBeCreatedInFS != simObjAero.GateEndIsCreatedInFS ||
                        simObjAero.ExampleToBeCreatedInFS != simObjAero.ExampleIsCreatedInFS :
                    false;
            }
        }

        #region Xml Save
        protected override void _writeToXmlDocumentTopLevelElements(XmlDocument doc)
        {
            // Written in the same order that _loadTopLevelElements reads the elements back.
            _writeToXmlDocumentRefPoint(doc);
            _writeToXmlDocumentPreferredAcft(doc);
            _writeToXmlDocumentSimRadius(doc);
            _writeToXmlDocumentStartPos(doc);
            _writeToXmlDocumentDistBetweenFigures(doc);
        }

        protected virtual void _writeToXmlDocumentPreferredAcft(XmlDocument doc)
        {
            // An empty title writes nothing, and loading then leaves the current title unchanged.
            if (!String.IsNullOrEmpty(PreferredAircraftTitle))
            {
                XmlUtils.writeElement(doc, doc.DocumentElement, TagPreferredAircraft, PreferredAircraftTitle);
            }
        }

        protected virtual void _writeToXmlDocumentStartPos(XmlDocument doc)
        {
            // Each value is written only when it differs from its default. _loadStartPos supplies
            // the default for any missing element, so default values survive a round trip.
            if (StartDistanceFt != DefStartDistanceFt)
            {
                XmlUtils.writeElement(doc, doc.DocumentElement, TagStartDistanceFt, StartDistanceFt);
            }
            if (StartDistHeading != DefStartDistHeading)
            {
                XmlUtils.writeElement(doc, doc.DocumentElement, TagStartDistHeading, StartDistHeading);
            }
            if (StartAboveGroundFt != DefStartAboveGroundFt)
            {
                XmlUtils.writeElement(doc, doc.DocumentElement, TagStartAboveGroundFt, StartAboveGroundFt);
            }
            if (StartDiffHeading != DefStartDiffHeading)
            {
                XmlUtils.writeElement(doc, doc.DocumentElement, TagStartDiffHeading, StartDiffHeading);
            }
        }

        protected virtual void _writeToXmlDocumentDistBetweenFigures(XmlDocument doc)
        {
            if (FtBetweenFigures != DefFtBetweenFigures)
            {
                XmlUtils.writeElement(doc, doc.DocumentElement, TagDistBetweenFiguresFt, FtBetweenFigures);
            }
        }
        #endregion	// Xml Save

        #region Xml Load
        protected override void _loadTopLevelElements(XmlNode pParentNode)
        {
            // Read first; _loadSimObject uses RefPoint's coordinates when it builds each figure.
            _loadRefPointRw(pParentNode);
            _loadPreferredAcft(pParentNode);
            _loadSimRadius(pParentNode);
            _loadStartPos(pParentNode);
            _loadDistBetweenFigures(pParentNode);
        }

        protected virtual void _loadPreferredAcft(XmlNode pParentNode)
        {
            string PreferredAcft = XmlUtils.readString(pParentNode, TagPreferredAircraft);
            if (!String.IsNullOrEmpty(PreferredAcft))
            {
                // The event-free setter keeps loading from marking the population as changed.
                PreferredAircraftTitleNoEvents = PreferredAcft;
            }
        }

        protected virtual void _loadStartPos(XmlNode pParentNode)
        {
            // Assigns the fields directly instead of using the setters, so loading raises no
            // change events and does not set HasUnsavedChanges.
            _startDistanceFt = XmlUtils.readInt(pParentNode, TagStartDistanceFt, DefStartDistanceFt);
            _startDistHeading = XmlUtils.readInt(pParentNode, TagStartDistHeading, DefStartDistHeading);
            _startAboveGroundFt = XmlUtils.readInt(pParentNode, TagStartAboveGroundFt, DefStartAboveGroundFt);
            _startDiffHeading = XmlUtils.readInt(pParentNode, TagStartDiffHeading, DefStartDiffHeading);
        }

        protected virtual void _loadDistBetweenFigures(XmlNode pParentNode)
        {
            _ftBetweenFigures = XmlUtils.readInt(pParentNode, TagDistBetweenFiguresFt, DefFtBetweenFigures);
        }

        protected override void _writeToXmlDocumentSimObjectList(XmlDocument doc)
        {
            //	Write the SimObjects
            XmlElement elemObjectGroup = null;
            // The group element is created on the first figure, so an empty list writes no group
            // at all. Any non-figure object aborts the save with ArgumentException.
            for (int i = 0; i < _SimObjectList.Count; i++)
            {
                if (_SimObjectList[i] is SimObjAeroFigure)
                {
                    _writeToXmlDocumentAeroFigure(doc, ref elemObjectGroup, _SimObjectList[i], i);
                }
                else
                {
                    throw new ArgumentException("Unknown SimObject type", "simObj");
                }
            }
        }

        protected virtual void _writeToXmlDocumentAeroFigure(XmlDocument doc, ref XmlElement elemObjectGroup, SimObjCrea simObj, int simObjIndex)
        {
            if (elemObjectGroup == null)
            {
                elemObjectGroup = XmlUtils.createXmlElement(doc, doc.DocumentElement, TagAerobaticFigures);
            }
            XmlElement elemObj = XmlUtils.createXmlElement(doc, elemObjectGroup, TagAerobaticFigure);

            // Sequence numbers are 1-based, so index 0 is written as 1. Only the title is stored;
            // positions are rebuilt by ArrangeFigures on load.
            XmlUtils.writeAttribute(doc, elemObj, TagSeqNr, (simObjIndex + 1).ToString());

            XmlUtils.writeElement(doc, elemObj, TagTitle, simObj.title);
        }

        protected override XmlNodeList _loadSimObjNodes(XmlDocument pDoc)
        {
            // The leading // matches a group element at any depth of the document.
            return pDoc.SelectNodes("//" + TagAerobaticFigures + "/" + TagAerobaticFigure);
        }

        protected override void _loadSimObjectList(XmlNodeList pSimObjNodes)
        {
            base._loadSimObjectList(pSimObjNodes);

            // Saved files hold no figure positions, so auto-positioning is forced on and the
            // figures are laid out afresh.
            AutoPosition = true;
            ArrangeFigures();
        }

        protected override sz.SimObjects.SimObjCrea _loadSimObject(XmlNode pParentNode)
        {
            string title = XmlUtils.readString(pParentNode, TagTitle);

            // Each figure starts at the reference point's coordinates and heading, so RefPoint
            // must already be set. ExampleAircraftTitle may fall back to the preferred title
            // loaded earlier.
            return new SimObjAeroFigure(title, RefPoint.Latitude, RefPoint.Longitude,
                RefPoint.Heading, RefPoint.AltitudeInFt, this.ExampleAircraftTitle);
        }
        #endregion	// Xml Load

        #region Publics
        public bool CheckFigureInversions()
        {
            // Checks orientation continuity: the first figure must start upright, and each later
            // figure must start the way the previous one ends. For example, a figure ending
            // inverted followed by one starting upright returns false. An empty list returns true.
            bool ret = true;
            for (int i = 0; i < _SimObjectList.Count; i++)
            {
                bool prevFigureEndsInverted = i == 0 ? false : ((SimObjAeroFigure)_SimObjectList[i - 1]).EndsInverted;
                if (((SimObjAeroFigure)_SimObjectList[i]).StartsInverted != prevFigureEndsInverted)
                {
                    ret = false;
                    break;
                }
            }
            return ret;
        }
        #endregion	// Publics

        #region Properties
        public override bool IsSaveAllowed
        {
            get
            {
                // Saving also requires a reference point and a preferred aircraft title.
                return base.IsSaveAllowed && (RefPoint != null) && !String.IsNullOrEmpty(PreferredAircraftTitle);
            }
        }

        public override bool IsSaveAsAllowed
        {
            get
            {
                return base.IsSaveAsAllowed && (RefPoint != null) && !String.IsNullOrEmpty(PreferredAircraftTitle);
            }
        }

        public string PreferredAircraftTitle
        {
            get
            {
                return _preferredAircraftTitle;
            }
            set
            {
                // Old values are captured first, so events fire only for what actually changed.
                // IsSaveAllowed can flip when the title moves between empty and non-empty.
                string oldPreferredAircraftTitle = PreferredAircraftTitle;
                bool oldIsSaveAllowed = IsSaveAllowed;
                bool oldIsSaveAsAllowed = IsSaveAsAllowed;

                PreferredAircraftTitleNoEvents = value;

                if (oldPreferredAircraftTitle != PreferredAircraftTitle)
                {
                    OnPropertyChanged("PreferredAircraftTitle");
                    if (IsSaveAllowed != oldIsSaveAllowed)
                    {
                        OnPropertyChanged("IsSaveAllowed");
                    }
                    if (IsSaveAsAllowed != oldIsSaveAsAllowed)
                    {
                        OnPropertyChanged("IsSaveAsAllowed");
                    }

                    HasUnsavedChanges = true;
                }
            }
        }

        /// <summary>
        /// Write-only setter that skips notifications and the unsaved flag; used during
        /// construction and loading.
        /// </summary>
        private string PreferredAircraftTitleNoEvents
        {
            set
            {
                _preferredAircraftTitle = value;
            }
        }

        public string ExampleAircraftTitle
        {
            get
            {
                return String.IsNullOrEmpty(_exampleAircraftTitle) ? PreferredAircraftTitle : _exampleAircraftTitle;
            }
            set
            {
                if (_exampleAircraftTitle == value)
                {
                    return;
                }
                _exampleAircraftTitle = value;
                // Each figure receives the effective title, so clearing the example title hands
                // the preferred title to all figures.
                foreach (SimObjCrea simObj in _SimObjectList)
                {
                    SimObjAeroFigure figure = simObj as SimObjAeroFigure;
                    if (figure != null)
                    {
                        figure.ExampleAcftTitle = ExampleAircraftTitle;
                    }
                }
            }
        }

        public int PointsMaxTotal
        {
            get
            {
                // Sums PointsMax over figures only; an empty list gives 0.
                return _SimObjectList.OfType<SimObjAeroFigure>().Sum<SimObjAeroFigure>(simObj => simObj.PointsMax);
            }
        }

        public bool CreateGatesEndInFS
        {
            get
            {
                return _createGatesEndInFS;
            }
            set
            {
                if (_createGatesEndInFS == value)
                {
                    return;
                }

                _createGatesEndInFS = value;
                foreach (SimObjCrea simObj in _SimObjectList)
                {
                    SimObjAeroFigure figure = simObj as SimObjAeroFigure;
                    if (figure != null)
                    {
                        figure.GateEndToBeCreatedInFS = _createGatesEndInFS;
                    }
                }
                // Re-syncs the simulator after every figure is updated. _chkSimObjStatusFS then
                // sees each figure's wanted state differ from its created state.
                createPopulationInFS(null, null);
            }
        }

        public bool CreateExampleFlightsInFS
        {
            get
            {
                return _createExampleFlightsInFS;
            }
            set
            {
                if (_createExampleFlightsInFS == value)
                {
                    return;
                }

                _createExampleFlightsInFS = value;
                foreach (SimObjCrea simObj in _SimObjectList)
                {
                    SimObjAeroFigure figure = simObj as SimObjAeroFigure;
                    if (figure != null)
                    {
                        figure.ExampleToBeCreatedInFS = _createExampleFlightsInFS;
                    }
                }
                // Same re-sync as for end gates, now driven by the example-flight flag.
                createPopulationInFS(null, null);
            }
        }

        public PosAbs StartPos
        {
            get
            {
                // Dereferences RefPoint, so a reference point must be set first.
                return RefPoint.Pos.GCAddPosAbsRelative(DistRefPointToFirstFigure);
            }
        }

        public PosAbsRelative DistRefPointToFirstFigure
        {
            get
            {
                // The third argument carries StartAboveGroundFt. With all defaults the offset is 0
                // ft at heading 0 and 1500 ft higher.
                return new PosAbsRelative(StartDistanceFt, StartDistHeading, StartAboveGroundFt, StartDiffHeading, 0d, 0d);
            }
        }

        public PosAbsRelative DistFigures
        {
            get
            {
                // A straight distance at relative heading 0, with no altitude, heading, pitch or
                // bank change.
                return new PosAbsRelative(FtBetweenFigures, 0, 0, 0, 0, 0);
            }
        }

        public int StartDistanceFt
        {
            get
            {
                return _startDistanceFt;
            }
            set
            {
                if (_startDistanceFt == value)
                {
                    return;
                }

                // Like the other start and spacing setters, this only notifies and marks the
                // population unsaved. Figure positions follow only when ArrangeFigures runs.
                _startDistanceFt = value;
                OnPropertyChanged("StartDistanceFt");
                HasUnsavedChanges = true;
            }
        }

        public int StartDistHeading
        {
            get
            {
                return _startDistHeading;
            }
            set
            {
                if (_startDistHeading == value)
                {
                    return;
                }

                _startDistHeading = value;
                OnPropertyChanged("StartDistHeading");
                HasUnsavedChanges = true;
            }
        }

        public int StartAboveGroundFt
        {
            get
            {
                return _startAboveGroundFt;
            }
            set
            {
                if (_startAboveGroundFt == value)
                {
                    return;
                }

                _startAboveGroundFt = value;
                OnPropertyChanged("StartAboveGroundFt");
                HasUnsavedChanges = true;
            }
        }

        public int StartDiffHeading
        {
            get
            {
                return _startDiffHeading;
            }
            set
            {
                if (_startDiffHeading == value)
                {
                    return;
                }

                _startDiffHeading = value;
                OnPropertyChanged("StartDiffHeading");
                HasUnsavedChanges = true;
            }
        }


        public int FtBetweenFigures
        {
            get
            {
                return _ftBetweenFigures;
            }
            set
            {
                if (_ftBetweenFigures == value)
                {
                    return;
                }

                _ftBetweenFigures = value;
                OnPropertyChanged("FtBetweenFigures");
                HasUnsavedChanges = true;
            }
        }

        public List<SimObjAeroFigure> AeroFiguresAsCopy
        {
            get
            {
                // Returns clones rather than the live list objects; every item must be a figure
                // for the cast to succeed.
                List<SimObjAeroFigure> list = new List<SimObjAeroFigure>(_SimObjectList.Count);
                foreach (SimObjCrea simObj in _SimObjectList)
                {
                    list.Add((SimObjAeroFigure)simObj.Clone());
                }
                return list;
            }
        }

        public bool AutoPosition
        {
            get
            {
                return _autoPosition;
            }
            set
            {
                // Setting this does not rearrange the figures by itself.
                _autoPosition = value;
            }
        }

        protected override FSPopulationValidatorBase XmlValidator
        {
            get
            {
                // Created once and kept, so every tag name below comes from the same validator
                // instance.
                if (xmlValidator == null)
                {
                    xmlValidator = new FSPopulationValidatorFP();
                }
                return xmlValidator;
            }
        }

        private FSPopulationValidatorFP XmlValidatorFP
        {
            get
            {
                return XmlValidator as FSPopulationValidatorFP;
            }
        }

        protected String TagAerobaticFigures
        {
            get
            {
                // Tag names come from the validator, so the saved XML and its validation use the
                // same names.
                return XmlValidatorFP.TagAerobaticFigures;
            }
        }

        protected String TagAerobaticFigure
        {
            get
            {
                return XmlValidatorFP.TagAerobaticFigure;
            }
        }

        protected String TagPreferredAircraft
        {
            get
            {
                return XmlValidatorFP.TagPreferredAircraft;
            }
        }

        protected string TagStartDistanceFt
        {
            get
            {
                return XmlValidatorFP.TagStartDistanceFt;
            }
        }

        protected string TagStartDistHeading
        {
            get
            {
                return XmlValidatorFP.TagStartDistHeading;
            }
        }

        protected string TagStartAboveGroundFt
        {
            get
            {
                return XmlValidatorFP.TagStartAboveGroundFt;
            }
        }

        protected string TagStartDiffHeading
        {
            get
            {
                return XmlValidatorFP.TagStartDiffHeading;
            }
        }

        protected string TagDistBetweenFiguresFt
        {
            get
            {
                return XmlValidatorFP.TagDistBetweenFiguresFt;
            }
        }
        #endregion	// Properties

    }
}
