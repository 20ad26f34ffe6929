using System;
using System.Collections.Generic;
using System.Linq;
using dorronor.Aerobatics;
using sz.FDRLib;
using sz.Utils;
using sz.SimConnectUtils;

namespace dorronor.AirshowPilotEvalLib
{
    /// <summary>
    /// Turns a recorded path into coordinates relative to the figure start, each tagged with an
    /// orientation code, and scores it against the figure's templates.
    /// </summary>
    class FlightCoordinates
    {
        
        internal List<FlightCoordinate> coordList;
        private FlightCoordinate[] coordListScaled;
        internal List<double> resultList;

        public FlightCoordinates()
        {            
            coordList = new List<FlightCoordinate>();                
        }

        public FlightCoordinates( List<RecItemUAPos> recItemList, SimObjAeroFigure pFigure )
        {
            PosAbs figureStartPos = (PosAbs)pFigure.Pos;
            coordList = new List<FlightCoordinate>();


            // Orientation codes: 0 and 1 are the two level states, negative codes are knife-edge
            // states still to be resolved, and 2 and 3 are what those become. evaluateFlightPhases
            // indexes arrays of four by these codes, so only 0 to 3 may remain.
            int nml = 0, hnm = 1, hmn = -2, hlm = -3, hml=2, hmr=3;
            foreach( RecItemUAPos recItem in recItemList )
            {
                FlightCoordinate flCoordinate = new FlightCoordinate();
                PosAbsRelative posDiff = SzUtils.GCGetDiffPosAbs(figureStartPos, recItem.DataFDR.Pos);
				// Converts the heading to radians and turns distance plus heading into x and y; y
				// is negated, so positive y lies to the left of the x axis.
				double cartBasedDegrees = SzUtils.DegreesToRadians( posDiff.DistanceHeading );
				if (posDiff.DistanceInFt != 0)
				{
					flCoordinate.x = Math.Cos(cartBasedDegrees) * posDiff.DistanceInFt;
					flCoordinate.y = Math.Sin(cartBasedDegrees) * posDiff.DistanceInFt * -1;
				}
				else
				{
					flCoordinate.x = 0;
					flCoordinate.y = 0;
				}
				// z is the altitude difference to the figure start.
				flCoordinate.z = posDiff.DiffAltutideInFt;

                // Bank ranges: within 45 degrees gives 0, beyond 135 gives 1, 45 to 135 gives -2,
                // -135 to -45 gives -3. Exactly 45 and 135 fall into the first two ranges.
                if (recItem.DataFDR.bank >= -45 && recItem.DataFDR.bank <= 45)
                    flCoordinate.p = nml;
                if (recItem.DataFDR.bank <= -135 || recItem.DataFDR.bank >= 135)
                    flCoordinate.p = hnm;
                if (recItem.DataFDR.bank > 45 && recItem.DataFDR.bank < 135)
                    flCoordinate.p = hmn;
                if (recItem.DataFDR.bank > -135 && recItem.DataFDR.bank < -45)
                    flCoordinate.p = hlm;

                coordList.Add(flCoordinate);
            }


            int nor;
            int eor;

            if (pFigure.StartsInverted) nor = hnm;
            else nor = nml;
            if (pFigure.EndsInverted) eor = hnm;
            else eor = nml;

            int newOrientationL = nor;
            int newOrientationR = eor;

            {
                int lefInd = -1;
                int rigInd = -1;
                bool foundFlag;
                // Repeatedly finds the first run of negative codes and recodes it by its
                // neighbours until none is left. A run at the first or last point takes the
                // figure's start or end orientation as its missing neighbour.
                do {
                    foundFlag = false;
                    for (int i = 0; i < coordList.Count; i++)
                    {
                        if (coordList[i].p < 0)
                        {
                            if (foundFlag == false)
                            {
                                lefInd = i;
                                rigInd = i;
                                foundFlag = true;
                            }
                            if (foundFlag == true)
                            {
                                rigInd = i;
                            }
                        }               
                        if (coordList[i].p >= 0)
                        {
                            if (foundFlag == true)
                                break;
                        }
                    }
                    if (foundFlag)
                    {
                        newOrientationL = (lefInd > 0) ? coordList[lefInd-1].p : nor;
                        newOrientationR = (rigInd < coordList.Count - 1) ? coordList[rigInd+1].p : eor;
						for (int i = lefInd; i <= rigInd; i++)
						{
							// Near-vertical points, pitch beyond 80 degrees, take the left
							// neighbour's code, since bank says little at that attitude.
							bool pitchFlagNear90 = recItemList[i].DataFDR.pitch < -80 || recItemList[i].DataFDR.pitch > 80;
							if (newOrientationL == nml)
							{
								// A run between two equal level states, or a near-vertical point,
								// takes the left state; otherwise the direction of the bank
								// decides between 2 and 3.
								if (newOrientationR == nml || pitchFlagNear90)
								{
									coordList[i].p = newOrientationL;
								}
								else if (coordList[i].p == hmn)
								{
									coordList[i].p = hml;
								}
								else coordList[i].p = hmr;
							}
							else
							{
								if (newOrientationR == hnm || pitchFlagNear90)
								{
									coordList[i].p = newOrientationL;
								}
								else if (coordList[i].p == hlm)
								{
									coordList[i].p = hml;
								}
								else coordList[i].p = hmr;
							}
						}
                    }
                }
                while (foundFlag);


                // The extent over all axes sets one common scale, so shape proportions are kept
                // and every scaled value lies in -1..1.
                double xMin = double.MaxValue;
                double xMax = double.MinValue;
                double yMin = double.MaxValue;
                double yMax = double.MinValue;
                double zMin = double.MaxValue;
                double zMax = double.MinValue;

                foreach (FlightCoordinate coordinate in coordList)
                {
                    xMin = Math.Min(xMin, coordinate.x);
                    xMax = Math.Max(xMax, coordinate.x);
                    yMin = Math.Min(yMin, coordinate.y);
                    yMax = Math.Max(yMax, coordinate.y);
                    zMin = Math.Min(zMin, coordinate.z);
                    zMax = Math.Max(zMax, coordinate.z);
                }

                double[] minMaxValues = new double[6] { xMin, xMax, yMin, yMax, zMin, zMax };
                // If every point sits at the start position, this is 0 and the scaled values
                // become NaN.
                double maxAbsVal = minMaxValues.Select(d => Math.Abs(d)).Max();

                List<FlightCoordinate> coordListScal = new List<FlightCoordinate>();
                foreach (FlightCoordinate coord in coordList)
                {
                    FlightCoordinate scaledCoordinate = new FlightCoordinate();
                    scaledCoordinate.x = coord.x / maxAbsVal;
                    scaledCoordinate.y = coord.y / maxAbsVal;
                    scaledCoordinate.z = coord.z / maxAbsVal;
                    scaledCoordinate.p = coord.p;
                    coordListScal.Add(scaledCoordinate);
                }
                coordListScaled = coordListScal.ToArray();
            }
        }

        /// <summary>
        /// Scores against every template and returns the best points. The sequence flag of the
        /// first template that reaches those points is reported. An empty template list makes Max
        /// throw.
        /// </summary>
        public int evaluate( SimObjAeroFigure pFigure, double pFactorOutside, out Boolean pSequenceCheckFailed  )
        {
            List<PointsAndFlag> figureResults = new List<PointsAndFlag>();
			for (int iter = 0; iter < pFigure.FlightCoordinateList.Count; iter++)
			{
				// There are three categories of mistakes you can make to fly the figure poorly:
				//   1) you don't place the figure ( or parts of it ) correctly in the sky, 
				//      fly it too close or too far from the template
				//   2) you place the pieces correctly, but you don't move long enough straight or enough inverted
				//   3) you fly all pieces right, but in the wrong order 
				// Therefore the evaluation of the figure is based on three control factors,      
				// that check the errors of each category
				double evalFormat;
				double evalOrientation;
				double evalCoordination;

				evalFormat = evaluateFlightSequences(pFigure.FlightCoordinateList[iter], coordListScaled);
				evalOrientation = evaluateFlightPhases(pFigure.FlightCoordinateList[iter], coordListScaled);
				evalCoordination = evaluateFlightStretchout(pFigure.FlightCoordinateList[iter], coordListScaled);

				// Has the correct sequence of orientation phases?
				// if not, skip actual figure evaluation
				double evalFigure;
				// A wrong orientation sequence already gives a factor of 0, so the distance check
				// is skipped.
				if (evalFormat != 0)
					evalFigure = evaluateFlightFigure(pFigure.FlightCoordinateList[iter], coordListScaled);
				else evalFigure = 0;

				double resultingFactor;
				double factor = 1;
				// The factors multiply, so any one of 0 gives 0 points. Example: 0.9 * 0.8 * 1 * 1
				// * 1 with PointsMax 50 gives 36.
				factor = evalFigure * evalOrientation * evalCoordination * evalFormat * pFactorOutside;
				resultingFactor = pFigure.PointsMax * factor;
				resultingFactor = Math.Round(resultingFactor, 0, MidpointRounding.AwayFromZero);
				PointsAndFlag pointAndFlag = new PointsAndFlag();
				pointAndFlag.points = (int)resultingFactor;
				pointAndFlag.sequenceCheckFailed = (evalFormat == 0);
				figureResults.Add(pointAndFlag);
			}

            int bestPoints;
            bestPoints = figureResults.Max(pnt => pnt.points);
            pSequenceCheckFailed =  figureResults.Where( pnt => pnt.points == bestPoints).Select(pnt => pnt.sequenceCheckFailed).FirstOrDefault();
            return bestPoints;
        }

        /// <summary>
        /// Maps 0..1 onto 0..1 through a cube root around 0.5: 0.75 becomes 0.5 to 0.794, then
        /// about 0.897.
        /// </summary>
        private double improvedFactor(double factorIn)
        {
            double factor = factorIn * 2-1;
            double correction = 1.0 / 3;

            if (factor >= 0)
            {
                factor = Math.Pow(factor, correction);
            }
            else
            {
                factor = -1 * Math.Pow(factor * -1, correction);
            }
            factor = (factor + 1) / 2;
            return factor;
        }

        /// <summary>
        /// Walks the template one orientation run at a time, pairs it with the matching run of the
        /// flight and collects point distances in resultList. An empty resultList makes the average
        /// divide by zero and give NaN.
        /// </summary>
        public double evaluateFlightFigure(FlightCoordinate[] templateList, FlightCoordinate[] flightList)
        {           
            resultList = new List<double>();
            
            int curOrientation = templateList[0].p;
            int iterTpl = 0;
            int countTpl = templateList.Length;
            int iterFlt = 0;           
            int countFlt = flightList.Length;
            bool nextRunFound = true;
            FlightCoordinate[] subListTpl, subListFlt;
            List<FlightCoordinate> subGroupTpl = new List<FlightCoordinate>();
            List<FlightCoordinate> subGroupFlt = new List<FlightCoordinate>();
            
            while (nextRunFound)
            {
                subGroupTpl.Clear(); subGroupFlt.Clear(); // each run is compared on its own
                for (int i = iterTpl; i < countTpl; i++)
                {
                    if (templateList[i].p == curOrientation)
                    {
                        FlightCoordinate newFligCoordinate = new FlightCoordinate();
                        newFligCoordinate.x = templateList[i].x;
                        newFligCoordinate.y = templateList[i].y;
                        newFligCoordinate.z = templateList[i].z;
                        newFligCoordinate.p = templateList[i].p;
                        subGroupTpl.Add(newFligCoordinate);
                        nextRunFound = false;
                    }
                    else
                    {
                        curOrientation = templateList[i].p;
                        iterTpl = i;
                        nextRunFound = true;
                        break;
                    }
                }

                for (int i = iterFlt; i < countFlt; i++ )
                {
                    if (flightList[i].p == subGroupTpl[0].p )
                    {
                        FlightCoordinate newFlightSequence = new FlightCoordinate();
                        newFlightSequence.x = flightList[i].x;
                        newFlightSequence.y = flightList[i].y;
                        newFlightSequence.z = flightList[i].z;
                        newFlightSequence.p = flightList[i].p;
                        subGroupFlt.Add(newFlightSequence);
                    }
                    else
                    {
                        iterFlt=i;
                        break;
                    }
                }                
                subListTpl = subGroupTpl.ToArray();
                subListFlt = subGroupFlt.ToArray();
                evaluateDistances(subListFlt, subListTpl);
            }
            double resultingFactor = 0;
            double percFactor;
            int outOfBoundCounter = 0;

            foreach (double d in resultList)
            {
                percFactor = d;
                // Distances over 30 percent count as out of bounds; more than a third of them
                // forces 0.
                if (percFactor > 30)
                    outOfBoundCounter++;
                // Distances over 7 percent are tripled and capped at 100: 10 becomes 30.
                if (percFactor > 7)
                    percFactor = Math.Min(100, percFactor * 3);
                resultingFactor += percFactor;
            }

            // One minus the mean distance percentage: a mean of 20 gives 0.8.
            resultingFactor = 1 - resultingFactor / resultList.Count() / 100;
            if (outOfBoundCounter > resultList.Count() / 3)
                resultingFactor = 0;

            return resultingFactor;
        }

        public void evaluateDistances(FlightCoordinate[] listFlt, FlightCoordinate[] listTpl)
        {
            if (listFlt.Length == 0 || listTpl.Length == 0)
                return;
            double diffDouble, diffPerc, quotient;
            // The square root of 12 is the largest distance between two points inside the -1..1
            // cube, so diffPerc runs from 0 to 100.
            double max = Math.Sqrt(12);

            // Resamples the template onto the flight's points: 10 template points against 5 flight
            // points compares flight point 2 with template point 4.
            quotient = (double)listTpl.Length / listFlt.Length;
            for (int m = 0; m < listFlt.Length; m++)
            {
                FlightCoordinate xyzFlt = listFlt[m];                
                double indexD = Math.Round(m * quotient, 0, MidpointRounding.AwayFromZero);
                indexD = Math.Min(indexD, listTpl.Length - 1);
                FlightCoordinate xyzTpl = listTpl[(int)indexD];

                double x = Math.Pow(xyzFlt.x - xyzTpl.x, 2.00);
                double y = Math.Pow(xyzFlt.y - xyzTpl.y, 2.00);
                double z = Math.Pow(xyzFlt.z - xyzTpl.z, 2.00);

                diffDouble = Math.Sqrt(x + y + z);
                diffPerc = diffDouble * 100 / max;
                resultList.Add(diffPerc);
            }
        }

        /// <summary>
        /// Compares how much of each path is spent in each of the four orientation codes; the
        /// result is 0 to 1.
        /// </summary>
        public double evaluateFlightPhases(FlightCoordinate[] list1, FlightCoordinate[] list2)
        {
            bool devQuotientSection = true;
            if (! devQuotientSection )
                return 1;
            int[]       levelCount    = new int[4] { 0, 0, 0, 0 };
            double[]    levelTime     = new double[4] { 0, 0, 0, 0 };
            int         countFlt      = 0;

            int[]     levelCountTpl    = new int[4]    { 0, 0, 0, 0 };
            double[]  levelTimeTpl     = new double[4] { 0, 0, 0, 0 };
            int       countTpl         = 0;
            double[]  levelRelation    = new double[4];
            foreach (FlightCoordinate xyz in list1)
            {
                levelCount[xyz.p]++;
                countFlt++;
            }

            foreach (FlightCoordinate xyz in list2)
            {
                levelCountTpl[xyz.p]++;
                countTpl++;
            }

            for (int i = 0; i < 4; i++)
            {
                // Integer division truncates the shares to whole percents: 1 of 3 gives 33.
                levelRelation[i] = levelCount[i] * 100 / countFlt;
                levelTimeTpl[i] = levelCountTpl[i] * 100 / countTpl;
                levelTime[i] = 100.0 - Math.Abs(levelRelation[i] - levelTimeTpl[i]);
                // An orientation present in only one of the two paths scores 0 for that
                // orientation.
                if ((levelRelation[i] == 0) && (levelTimeTpl[i] != 0))
                    levelTime[i] = 0;
                if ((levelTimeTpl[i] == 0) && (levelRelation[i] != 0))
                    levelTime[i] = 0;
            }  

            for (int i = 0; i < 4; i++)
            {
                // Maps the match onto a quarter circle: a 10 point difference gives 90 and then
                // about 99.5, so small differences cost little.
                levelTime[i] = Math.Sqrt(10000 - (levelTime[i] - 100) * (levelTime[i] - 100));
            }
            double finalFactorPerc = 0;
            int countOutOfBounds = 0;

            for (int i = 0; i < 4; i++)
            {
                finalFactorPerc += levelTime[i];
                if (levelTime[i] == 0)
                    countOutOfBounds++;
            }
            finalFactorPerc /= 4;

            double penalty = 0.50;
            if (countOutOfBounds > 0)
            {
                double penaltyFactor = 1;
                // Each orientation scoring 0 halves the result; two give a quarter.
                penaltyFactor = Math.Pow(penalty, countOutOfBounds);
                finalFactorPerc *= penaltyFactor;
            }

            finalFactorPerc /= 100;
            return finalFactorPerc;
        }

        /// <summary>
        /// Compares the extent of both paths on each axis; both are in scaled units, so the extents
        /// lie between 0 and 2.
        /// </summary>
        public double evaluateFlightStretchout(FlightCoordinate[] coordinatesTemplate, FlightCoordinate[] coordinatesFlight)
        {
            // This function handles for the 'cube criterium', it's an index that tells us how symmetrical the flight path is 
            // in contrast to the template.
            if ( ! true )
                return 1;
            double xMinTpl = double.MaxValue;
            double yMinTpl = double.MaxValue;
            double zMinTpl = double.MaxValue;

            double xMaxTpl = double.MinValue;
            double yMaxTpl = double.MinValue;
            double zMaxTpl = double.MinValue;

            double xMinFlt = double.MaxValue;
            double yMinFlt = double.MaxValue;
            double zMinFlt = double.MaxValue;

            double xMaxFlt = double.MinValue;
            double yMaxFlt = double.MinValue;
            double zMaxFlt = double.MinValue;

            foreach (FlightCoordinate coordinate in coordinatesTemplate)
            {
                xMinTpl = Math.Min(xMinTpl, coordinate.x);
                yMinTpl = Math.Min(yMinTpl, coordinate.y);
                zMinTpl = Math.Min(zMinTpl, coordinate.z);
                xMaxTpl = Math.Max(xMaxTpl, coordinate.x);
                yMaxTpl = Math.Max(yMaxTpl, coordinate.y);
                zMaxTpl = Math.Max(zMaxTpl, coordinate.z);
            }

            foreach (FlightCoordinate coordinate in coordinatesFlight)
            {
                xMinFlt = Math.Min(xMinFlt, coordinate.x);
                yMinFlt = Math.Min(yMinFlt, coordinate.y);
                zMinFlt = Math.Min(zMinFlt, coordinate.z);
                xMaxFlt = Math.Max(xMaxFlt, coordinate.x);
                yMaxFlt = Math.Max(yMaxFlt, coordinate.y);
                zMaxFlt = Math.Max(zMaxFlt, coordinate.z);
            }
            double diffXTpl = xMaxTpl - xMinTpl;
            double diffYTpl = yMaxTpl - yMinTpl;
            double diffZTpl = zMaxTpl - zMinTpl;

            double diffXFlt = xMaxFlt - xMinFlt;
            double diffYFlt = yMaxFlt - yMinFlt;
            double diffZFlt = zMaxFlt - zMinFlt;

            double factorX = 2 - Math.Abs(diffXTpl - diffXFlt);
            double factorY = 2 - Math.Abs(diffYTpl - diffYFlt);
            double factorZ = 2 - Math.Abs(diffZTpl - diffZFlt);

            // When either extent is below 0.1 the axis is nearly flat and is scored by 0.7 raised
            // to five times the difference; otherwise the score falls linearly from 1 at a
            // difference of 0 to 0 at 2.
            if (diffXTpl < 0.1 || diffXFlt < 0.1)
            {
                factorX = Math.Pow(0.7, Math.Abs(diffXTpl - diffXFlt) * 5);
            }
            else factorX = (2 - Math.Abs(diffXTpl - diffXFlt)) / 2;

            if (diffYTpl < 0.1 || diffYFlt < 0.1)
            {
                factorY = Math.Pow(0.7, Math.Abs(diffYTpl - diffYFlt) * 5);
            }
            else factorY = (2 - Math.Abs(diffYTpl - diffYFlt)) / 2;

            if (diffZTpl < 0.1 || diffZFlt < 0.1)
            {
                factorZ = Math.Pow(0.7, Math.Abs(diffZTpl - diffZFlt) * 5);
            }
            else factorZ = (2 - Math.Abs(diffZTpl - diffZFlt)) / 2;

            double resultFactor = (factorX + factorY + factorZ) / 3;

            return resultFactor;

        }

        public double evaluateFlightQuadrants(FlightCoordinate[] coordinatesTemplate, FlightCoordinate[] coordinatesFlight)
        {
            double xMinTpl = double.MaxValue;
            double yMinTpl = double.MaxValue;
            double zMinTpl = double.MaxValue;

            double xMaxTpl = double.MinValue;
            double yMaxTpl = double.MinValue;
            double zMaxTpl = double.MinValue;

            double xMinFlt = double.MaxValue;
            double yMinFlt = double.MaxValue;
            double zMinFlt = double.MaxValue;

            double xMaxFlt = double.MinValue;
            double yMaxFlt = double.MinValue;
            double zMaxFlt = double.MinValue;

            foreach (FlightCoordinate coordinate in coordinatesTemplate)
            {
                xMinTpl = Math.Min(xMinTpl, coordinate.x);
                yMinTpl = Math.Min(yMinTpl, coordinate.y);
                zMinTpl = Math.Min(zMinTpl, coordinate.z);
                xMaxTpl = Math.Max(xMaxTpl, coordinate.x);
                yMaxTpl = Math.Max(yMaxTpl, coordinate.y);
                zMaxTpl = Math.Max(zMaxTpl, coordinate.z);
            }

            foreach (FlightCoordinate coordinate in coordinatesFlight)
            {
                xMinFlt = Math.Min(xMinFlt, coordinate.x);
                yMinFlt = Math.Min(yMinFlt, coordinate.y);
                zMinFlt = Math.Min(zMinFlt, coordinate.z);
                xMaxFlt = Math.Max(xMaxFlt, coordinate.x);
                yMaxFlt = Math.Max(yMaxFlt, coordinate.y);
                zMaxFlt = Math.Max(zMaxFlt, coordinate.z);
            }

            double diffXTpl = xMaxTpl - xMinTpl;
            double diffYTpl = yMaxTpl - yMinTpl;
            double diffZTpl = zMaxTpl - zMinTpl;

            double diffXFlt = xMaxFlt - xMinFlt;
            double diffYFlt = yMaxFlt - yMinFlt;
            double diffZFlt = zMaxFlt - zMinFlt;

            double factorX = 2 - Math.Abs(diffXFlt - diffXTpl);
            double factorY = 2 - Math.Abs(diffYFlt - diffYTpl);
            double factorZ = 2 - Math.Abs(diffZFlt - diffZTpl);

            // This is the penalty for being too close,
            // applied for each Dimension seperately

            if (diffXFlt < 0.1 || diffXTpl < 0.1)
            {
                factorX = Math.Pow(0.7, Math.Abs(diffXFlt - diffXTpl) * 5);
            }
            else factorX = (2 - Math.Abs(diffXFlt - diffXTpl)) / 2;

            if (diffYFlt < 0.1 || diffYTpl < 0.1)
            {
                factorY = Math.Pow(0.7, Math.Abs(diffYFlt - diffYTpl) * 5);
            }
            else factorY = (2 - Math.Abs(diffYFlt - diffYTpl)) / 2;

            if (diffZFlt < 0.1 || diffZTpl < 0.1)
            {
                factorZ = Math.Pow(0.7, Math.Abs(diffZFlt - diffZTpl) * 5);
            }
            else factorZ = (2 - Math.Abs(diffZFlt - diffZTpl)) / 2;

            double resultFactor = (factorX + factorY + factorZ) / 3;

            return resultFactor;

        }

        /// <summary>
        /// Returns 1 only when both paths pass through the same orientation codes in the same
        /// order, otherwise 0.
        /// </summary>
        public double evaluateFlightSequences(FlightCoordinate[] coordinatesTemplate, FlightCoordinate[] coordinatesFlight)
        {
            List<int> listTpl = new List<int>();
            List<int> listFlt = new List<int>();

            listTpl = getSequenceList(coordinatesTemplate);
            listFlt = getSequenceList(coordinatesFlight);

            bool sequencesMatch;
            if (listTpl.Count != listFlt.Count)
            {
                sequencesMatch = false;
                return 0;
            }
            sequencesMatch = true;

            for (int i = 0; i < listTpl.Count; i++)
            {
                if (listTpl[i] != listFlt[i])
                    sequencesMatch = false;
            }

            if (sequencesMatch)
                return 1;
            else return 0;

        }

        public List<int> getSequenceList(FlightCoordinate[] coordinateList)
        {
            List<int> newSequenceList = new List<int>();
            {
                newSequenceList.Clear();
                // Starts at -1, below every code that remains after the recoding, so the first
                // point always opens a run. Repeats inside a run collapse: 0,0,2,2,0 gives 0,2,0.
                int curSeq = -1;
                foreach (FlightCoordinate coordinate in coordinateList)
                {
                    if (coordinate.p != curSeq)
                    {
                        newSequenceList.Add(coordinate.p);
                        curSeq = coordinate.p;
                    }
                }
            }
            return newSequenceList;
        }

        private class PointsAndFlag
        {
            public int points;
            public bool sequenceCheckFailed;
        }
    }
}
