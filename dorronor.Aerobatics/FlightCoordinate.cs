namespace dorronor.Aerobatics
{
    /// <summary>
    /// One point of a figure path relative to the start gate: x forward, y left, z up (scaled so
    /// that the largest absolute value is 1) and the orientation code p (0 upright, 1 inverted,
    /// 2 and 3 the transitions between them).
    /// </summary>
    public class FlightCoordinate
    {
        public double x;
        public double y;
        public double z;
        public int p;

        public FlightCoordinate()
        {
        }

        public FlightCoordinate(double pX, double pY, double pZ, int pP)
        {
            x = pX;
            y = pY;
            z = pZ;
            p = pP;
        }
    }
}
