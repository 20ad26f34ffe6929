using System.Collections.Generic;

using sz.SimObjects;

namespace sz.FSPopulateUtils
{
    /// <summary>
    /// A row of a population list: one object with its running number; the Reserve slots carry
    /// what a kind of population wants to show besides.
    /// </summary>
    public class FSPopulationObj
    {
        protected IList<SimObjCrea> _simObjList;
        protected SimObjCrea _simObj;

        public FSPopulationObj(IList<SimObjCrea> pSimObjList, SimObjCrea pSimObj)
        {
            _simObjList = pSimObjList;
            _simObj = pSimObj;
        }

        public virtual object Reserve1 { get { return null; } }
        public virtual object Reserve2 { get { return null; } }
        public virtual object Reserve3 { get { return null; } }
        public virtual object Reserve4 { get { return null; } }

        public string DisplayName { get { return _simObj.DisplayName; } }

        /// <summary>1-based position of the object in its population.</summary>
        public int LfdNr { get { return _simObjList.IndexOf(_simObj) + 1; } }
    }
}
