using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

using sz.SimConnectUtils;
using sz.SimObjects;
using sz.UI;
using sz.Utils;

namespace sz.FSPopulateUtils
{
    /// <summary>
    /// A named set of objects around a reference point, read from and written to XML, and shown in
    /// the simulator while CreateInFS is on.
    /// </summary>
    public abstract class FSPopulationBase : INotifyPropertyChanged
    {
        protected BindingList<SimObjCrea> _SimObjectList = new BindingList<SimObjCrea>();
        private string _name;
        private SzRefPoint _refPoint;
        private double _simRadius;
        private bool _createInFS;
        private bool _hasUnsavedChanges;
        private SimConnectHandler _handler;

        public event PropertyChangedEventHandler PropertyChanged;

        protected FSPopulationBase()
        {
        }

        protected FSPopulationBase(string pTmpName)
        {
            _name = pTmpName;
        }

        #region Xml
        /// <summary>Reads the population from XML text; pName becomes its Name.</summary>
        public void Parse(string pName, string pXml, bool pCreateInFS)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(pXml);
            // Loading and validation come before Clear, so a bad document throws and leaves the
            // current population untouched.
            XmlValidator.Validate(doc);

            Clear();
            _loadTopLevelElements(doc.DocumentElement);
            // AddSimObj marks unsaved changes, so the flag is reset only after it.
            _loadSimObjectList(_loadSimObjNodes(doc));
            _name = pName;
            HasUnsavedChanges = false;
            // Set last, so the simulator is synced once the whole population is loaded.
            CreateInFS = pCreateInFS;
        }

        public void load(string pFileName, bool pCreateInFS)
        {
            // The file name as given becomes Name.
            Parse(pFileName, File.ReadAllText(pFileName), pCreateInFS);
        }

        protected virtual void _writeToXmlDocumentTopLevelElements(XmlDocument doc)
        {
            _writeToXmlDocumentRefPoint(doc);
            _writeToXmlDocumentSimRadius(doc);
        }

        protected abstract void _writeToXmlDocumentSimObjectList(XmlDocument doc);

        protected void _writeToXmlDocumentRefPoint(XmlDocument doc)
        {
            // No element is written without a reference point; on loading, RefPoint is then kept
            // as it is.
            if (RefPoint == null)
            {
                return;
            }
            XmlElement elem = XmlUtils.createXmlElement(doc, doc.DocumentElement, XmlValidator.TagRefPoint);
            _writePos(doc, elem, RefPoint.Pos);
            // Only runway reference points carry the ICAO code and runway id.
            SzRefPointRunway rw = RefPoint as SzRefPointRunway;
            if (rw != null)
            {
                XmlUtils.writeElement(doc, elem, XmlValidator.TagIcao, rw.Icao);
                XmlUtils.writeElement(doc, elem, XmlValidator.TagRunwayId, rw.RunwayId);
            }
        }

        protected void _writeToXmlDocumentSimRadius(XmlDocument doc)
        {
            XmlUtils.writeElement(doc, doc.DocumentElement, XmlValidator.TagSimRadius, SimRadius);
        }

        /// <summary>Latitude, longitude, altitude [ft] and heading as child elements of pElem.</summary>
        protected void _writePos(XmlDocument doc, XmlElement pElem, PosAbs pPos)
        {
            XmlUtils.writeElement(doc, pElem, XmlValidator.TagLatitude, pPos.Latitude);
            XmlUtils.writeElement(doc, pElem, XmlValidator.TagLongitude, pPos.Longitude);
            XmlUtils.writeElement(doc, pElem, XmlValidator.TagAltitudeFt, pPos.Altitude);
            XmlUtils.writeElement(doc, pElem, XmlValidator.TagHeading, pPos.Heading);
        }

        protected PosAbs _readPos(XmlNode pNode)
        {
            // A missing element reads as 0. Pitch and bank are not stored and are always 0.
            return new PosAbs(XmlUtils.readDouble(pNode, XmlValidator.TagLatitude, 0d),
                XmlUtils.readDouble(pNode, XmlValidator.TagLongitude, 0d),
                XmlUtils.readDouble(pNode, XmlValidator.TagAltitudeFt, 0d),
                XmlUtils.readDouble(pNode, XmlValidator.TagHeading, 0d), 0d, 0d);
        }

        protected virtual void _loadTopLevelElements(XmlNode pParentNode)
        {
            _loadRefPointRw(pParentNode);
            _loadSimRadius(pParentNode);
        }

        /// <summary>A missing element leaves RefPoint as it is.</summary>
        protected void _loadRefPointRw(XmlNode pParentNode)
        {
            XmlNode node = pParentNode.SelectSingleNode(XmlValidator.TagRefPoint);
            if (node == null)
            {
                return;
            }
            PosAbs pos = _readPos(node);
            // The altitude is rounded to whole units, e.g. 1234.6 becomes 1235. Every reference
            // point read is a runway one.
            _refPoint = new SzRefPointRunway(pos.Latitude, pos.Longitude, (int)Math.Round(pos.Altitude), pos.Heading,
                XmlUtils.readString(node, XmlValidator.TagIcao), XmlUtils.readString(node, XmlValidator.TagRunwayId));
        }

        protected void _loadSimRadius(XmlNode pParentNode)
        {
            _simRadius = XmlUtils.readDouble(pParentNode, XmlValidator.TagSimRadius, 0d);
        }

        protected abstract XmlNodeList _loadSimObjNodes(XmlDocument pDoc);

        /// <summary>Adds the objects in the order of their seqNr attribute.</summary>
        protected virtual void _loadSimObjectList(XmlNodeList pSimObjNodes)
        {
            // A missing seqNr sorts as 0, i.e. first. OrderBy is stable, so equal numbers keep
            // document order. A non-numeric seqNr throws.
            IEnumerable<XmlNode> nodes = pSimObjNodes.Cast<XmlNode>().OrderBy(n => n.Attributes[TagSeqNr] == null ?
                0 : int.Parse(n.Attributes[TagSeqNr].Value, CultureInfo.InvariantCulture));
            // Added in one call, so the simulator is synced once for all objects.
            AddSimObj(nodes.Select(n => _loadSimObject(n)).ToArray());
        }

        protected abstract SimObjCrea _loadSimObject(XmlNode pParentNode);

        protected abstract FSPopulationValidatorBase XmlValidator { get; }

        protected string TagSeqNr { get { return XmlValidator.TagSeqNr; } }

        protected string TagTitle { get { return XmlValidator.TagTitle; } }
        #endregion	// Xml

        #region Objects
        public int Count { get { return _SimObjectList.Count; } }

        public SimObjCrea this[int pIndex] { get { return _SimObjectList[pIndex]; } }

        public bool ContainsSimObj(SimObjCrea pSimObj)
        {
            return _SimObjectList.Contains(pSimObj);
        }

        /// <summary>Copies of the objects, none of them in the simulator.</summary>
        public List<SimObjCrea> SimObjectsAsCopy
        {
            get { return _SimObjectList.Select(o => (SimObjCrea)o.Clone()).ToList(); }
        }

        public virtual void AddSimObj(params SimObjCrea[] pSimObjectsToAdd)
        {
            foreach (SimObjCrea simObj in pSimObjectsToAdd)
            {
                _SimObjectList.Add(simObj);
            }
            // Marked even when the array is empty.
            HasUnsavedChanges = true;
            createPopulationInFS(null, null);
        }

        public void RemoveSimObj(SimObjCrea pSimObj)
        {
            // Removed from the simulator before it leaves the list, where later syncs would no
            // longer reach it.
            pSimObj.removeFromFS();
            _SimObjectList.Remove(pSimObj);
            HasUnsavedChanges = true;
        }

        public virtual void ReplaceSimObject(SimObjCrea pSimObjectToRemove, SimObjCrea pSimObjectToInsert)
        {
            // pSimObjectToRemove must be in the list; otherwise IndexOf gives -1 and the indexer
            // throws.
            int index = _SimObjectList.IndexOf(pSimObjectToRemove);
            pSimObjectToRemove.removeFromFS();
            _SimObjectList[index] = pSimObjectToInsert;
            HasUnsavedChanges = true;
            createPopulationInFS(null, null);
        }

        /// <summary>Removes all objects (from the simulator too).</summary>
        public void Clear()
        {
            foreach (SimObjCrea simObj in _SimObjectList)
            {
                simObj.removeFromFS();
            }
            // Does not touch HasUnsavedChanges.
            _SimObjectList.Clear();
        }

        protected virtual FSPopulationObj CreateFSPopulationObj(SimObjCrea pSimObj)
        {
            return new FSPopulationObj(_SimObjectList, pSimObj);
        }
        #endregion	// Objects

        #region Simulator
        /// <summary>
        /// On: the objects are created in the simulator, now and again whenever the simulator
        /// (re)connects. Off: they are removed from it.
        /// </summary>
        public bool CreateInFS
        {
            get { return _createInFS; }
            set
            {
                // Stored before the sync below, which reads CreateInFS.
                _createInFS = value;
                if (_handler != null)
                {
                    // The old subscription is dropped first, so repeated setting never subscribes
                    // twice and no longer-current handler keeps calling.
                    _handler.StatusChanged -= createPopulationInFS;
                }
                _handler = value ? SimConnectHandler.Current : null;
                if (_handler != null)
                {
                    _handler.StatusChanged += createPopulationInFS;
                }
                createPopulationInFS(null, null);
            }
        }

        /// <summary>
        /// Brings the simulator in line with the population: with CreateInFS off every object is
        /// removed; with it on, each object is created, removed or re-created as
        /// _chkSimObjStatusFS says.
        /// </summary>
        protected void createPopulationInFS(object pSender, EventArgs pArgs)
        {
            // Iterates a snapshot, so changes to the list during the pass do not break the
            // enumeration.
            foreach (SimObjCrea simObj in _SimObjectList.ToList())
            {
                if (!CreateInFS)
                {
                    simObj.removeFromFS();
                    continue;
                }
                bool toBeCreated, toBeRemoved;
                _chkSimObjStatusFS(simObj, out toBeCreated, out toBeRemoved);
                // An object still Created that is to be created is removed first, so it never
                // exists twice in the simulator.
                if (toBeRemoved || (toBeCreated && simObj.status == SimObjBase.Status.Created))
                {
                    simObj.removeFromFS();
                }
                if (toBeCreated)
                {
                    simObj.createInFS();
                }
            }
        }

        /// <summary>An object is to be created when it is not in the simulator and not disabled.</summary>
        protected virtual void _chkSimObjStatusFS(SimObjCrea pSimObj, out bool toBeCreated, out bool toBeRemoved)
        {
            toBeCreated = CreateInFS && pSimObj.status == SimObjBase.Status.NotCreated;
            toBeRemoved = !CreateInFS && pSimObj.status == SimObjBase.Status.Created;
        }
        #endregion	// Simulator

        #region Properties
        /// <summary>The file name or the temporary name given.</summary>
        public string Name { get { return _name; } }

        /// <summary>
        /// For example, "pops/home.xml" gives "home".
        /// </summary>
        public string ShortName { get { return Path.GetFileNameWithoutExtension(_name); } }

        public SzRefPoint RefPoint { get { return _refPoint; } }

        /// <summary>Radius [nm] around the reference point that the population covers; 0 = not set.</summary>
        public double SimRadius { get { return _simRadius; } }

        /// <summary>
        /// Sets the reference point; with pMovePopulation the objects keep their place relative
        /// to it (distance, bearing and heading turn with its heading).
        /// </summary>
        public virtual void setRefPoint(SzRefPoint pNewRefPoint, bool pMovePopulation)
        {
            // Moving needs both an old and a new point. Objects without a position stay where they
            // are.
            if (pMovePopulation && _refPoint != null && pNewRefPoint != null)
            {
                foreach (SimObjCrea simObj in _SimObjectList.Where(o => o.Pos.HasValue))
                {
                    PosAbsRelative rel = SzUtils.GCGetDiffPosAbs(_refPoint.Pos, simObj.Pos.Value);
                    simObj.PosSet = SzUtils.GCAddPosAbsRelative(pNewRefPoint.Pos, rel);
                }
            }
            _refPoint = pNewRefPoint;
            OnPropertyChanged("RefPoint");
            HasUnsavedChanges = true;
        }

        public bool HasUnsavedChanges
        {
            get { return _hasUnsavedChanges; }
            set
            {
                // Notifies only on a real change.
                if (_hasUnsavedChanges == value)
                {
                    return;
                }
                _hasUnsavedChanges = value;
                OnPropertyChanged("HasUnsavedChanges");
            }
        }

        /// <summary>
        /// An empty population cannot be saved.
        /// </summary>
        public virtual bool IsSaveAllowed { get { return HasUnsavedChanges && Count > 0; } }

        public virtual bool IsSaveAsAllowed { get { return Count > 0; } }

        protected void OnPropertyChanged(string pPropertyName)
        {
            // The local copy keeps the check and the call on the same delegate, even if a handler
            // is removed in between.
            PropertyChangedEventHandler h = PropertyChanged;
            if (h != null)
            {
                h(this, new PropertyChangedEventArgs(pPropertyName));
            }
        }
        #endregion	// Properties
    }
}
