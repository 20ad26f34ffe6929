using sz.FSPopulateUtils;

namespace dorronor.Aerobatics
{
    /// <summary>
    /// Element names of a flight-program file, the same that dorronor.AirshowPilotDataLib reads:
    /// &lt;Aerobatic-Flight-Program&gt; … &lt;PreferredAircraft&gt; … &lt;AerobaticFigures&gt;
    /// &lt;AerobaticFigure seqNr="1"&gt;&lt;title&gt;….
    /// </summary>
    public class FSPopulationValidatorFP : FSPopulationValidatorBase
    {
        /// <summary>
        /// The element names must stay equal to those the file reader uses; renaming one only here
        /// makes valid files fail.
        /// </summary>
        public override string TagRoot { get { return "Aerobatic-Flight-Program"; } }
        /// <summary>
        /// Container element; each child is a TagAerobaticFigure carrying a seqNr attribute.
        /// </summary>
        public string TagAerobaticFigures { get { return "AerobaticFigures"; } }
        public string TagAerobaticFigure { get { return "AerobaticFigure"; } }
        public string TagPreferredAircraft { get { return "PreferredAircraft"; } }
        public string TagStartDistanceFt { get { return "StartDistanceFt"; } }
        public string TagStartDistHeading { get { return "StartDistHeading"; } }
        public string TagStartAboveGroundFt { get { return "StartAboveGroundFt"; } }
        public string TagStartDiffHeading { get { return "StartDiffHeading"; } }
        public string TagDistBetweenFiguresFt { get { return "DistBetweenFiguresFt"; } }
    }
}
