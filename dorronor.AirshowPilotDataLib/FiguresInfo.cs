/*
 * Pairs an aerobatic figure category with a figures string; both are fixed by the constructor and
 * can only be read afterwards through getter-only properties.
 */
using static dorronor.Aerobatics.AeroFigures;

namespace dorronor.AirshowPilotDataLib
{
    [System.Diagnostics.DebuggerDisplay("Cat = {FigureCategory}")]
    public class FiguresInfo
    {
        private Category figureCategory;
        private string figuresString;

        /// <summary>
        /// Neither argument is checked, so a null string is kept as given.
        /// </summary>
        public FiguresInfo(Category pFigureCategory, string pFiguresString)
        {
            this.figureCategory = pFigureCategory;
            this.figuresString = pFiguresString;
        }

        public Category FigureCategory { get { return this.figureCategory; } }
        public string FiguresString { get { return this. figuresString; } }
    }
}
