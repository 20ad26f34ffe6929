/*
 * Sums AeroFigures.GetPointsMaxForFigure over AllFigureTitles. It returns 0 when there are no
 * figures, and also when any lookup throws, because the exception discards the partial sum.
 */
namespace dorronor.AirshowPilotDataLib
{
    using dorronor.Aerobatics;
    using System.Linq;

    public partial class FlightProgramInfoBase
    {
        public int MaxPoints
        {
            get
            {
                int maxPoints = 0;
                try
                {
                    maxPoints = this.AllFigureTitles.Sum(title => AeroFigures.GetPointsMaxForFigure(title));
                }
                catch
                {
                }
                return maxPoints;
            }
        }
    }
}
