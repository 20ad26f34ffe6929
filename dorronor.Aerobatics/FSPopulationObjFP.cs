/*
 * Adapts an aerobatic figure to the population's generic object rows. The four reserve values
 * expose the figure's category, whether it starts inverted, whether it ends inverted, and its
 * maximum points. The wrapped object is cast to SimObjAeroFigure on each read, so it must be one.
 */
using System.Collections.Generic;

using sz.FSPopulateUtils;
using sz.SimObjects;
using System.Diagnostics;

namespace dorronor.Aerobatics
{
    [DebuggerDisplay("Name = {DisplayName}, LfdNr = {LfdNr}")]
    class FSPopulationObjFP : FSPopulationObj
    {
        internal FSPopulationObjFP(IList<SimObjCrea> pSimObjList, SimObjCrea pSimObj)
            : base(pSimObjList, pSimObj)
        { }

        private SimObjAeroFigure SimObjAero
        {
            get
            {
                return (SimObjAeroFigure)_simObj;
            }
        }

        public override object Reserve1
        {
            get
            {
                return SimObjAero.AeroCategory;
            }
        }

        public override object Reserve2
        {
            get
            {
                return SimObjAero.StartsInverted;
            }
        }

        public override object Reserve3
        {
            get
            {
                return SimObjAero.EndsInverted;
            }
        }

        public override object Reserve4
        {
            get
            {
                return SimObjAero.PointsMax;
            }
        }

    }
}
