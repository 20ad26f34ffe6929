/*
 * Simulates results for offline events: open offline events whose date has passed are closed, and
 * each attended, closed event whose best-flight list is not yet final gets 20 to 29 generated
 * competitors per flight program. The user's best valid competition flight, if there is one, is
 * ranked alongside the generated flights. Generated scores spread around half of each program's
 * summed maximum figure points. All randomness comes from the shared AppData.Random, and the
 * ranked results are written into the event's BestFlights list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dorronor.AirshowPilotDataLib;
using dorronor.AirshowPilotEvalLib;
using dorronor.Aerobatics;

namespace dorronor.AirshowPilot {
    internal class EventUpdaterOffline {
        /// <summary>
        /// Flags every offline event that is still open and dated before the limit as closed; once
        /// closed, these events become candidates for UpdateRankings.
        /// </summary>
        public void CloseEvents(DateTime pDateTimeLimit) {
            // The matches are copied into an array before any flag is set.
            FlightEventOnOffline[] evntsToBeClosed = AppData.EventList.Where(evnt => evnt.IsOffline && evnt.IsOpen && evnt.DateTimeLocal < pDateTimeLimit).ToArray();
            foreach (FlightEventOnOffline e in evntsToBeClosed) {
                e.IsClosedSet = true;
            }
        }
        public void UpdateRankings() {
            // Builds one entry per event/program pair, keeping only offline, closed, attended
            // events whose best flights are not final yet, so each program of such an event gets
            // its own competitor field.
            var competitions = AppData.EventList.SelectMany(evnt => evnt.FlightPrograms, (evnt, prog) => new { evnt, prog })
                .Where(c => c.evnt.IsOffline && c.evnt.IsClosed && c.evnt.Attended && !c.evnt.AreBestFlightsFinal).Select(c => new { c.evnt, c.prog }).ToArray();
            // 3) gehe alle esgebauten comp-Events durch und fuelle sie auf
            // bekomme die besten Aspiranten einer Event- /progammUmgebung
            if (competitions.Count() == 0)
                return;

            foreach (var competitionToBeFilled in competitions) {
                // Next(10) gives 0 to 9, so each field has 20 to 29 generated participants.
                int nrParticipants = AppRandom.Next(10) + 20;
                List<FlightFlownBest> tempList = new List<FlightFlownBest>(nrParticipants + 1); // +1 wegen MyBest
                FlightFlownBest fltMyBestFake = null;
                // Takes the highest-scoring valid competition flight of the user in this program's
                // figure category; it stays null if the user flew none.
                FlightFlownByMe fltBest = competitionToBeFilled.evnt.MyFlights.Where(flt => flt.IsCompetition && flt.FigureCategory == competitionToBeFilled.prog.FigureCategory && flt.FlightSummary == FlightFlownByMe.FlightResultSummary.Valid).OrderByDescending(flt=>flt.PointsGot).FirstOrDefault();
                if (fltBest != null) { // wenn aber schon ein richtiger Flug da ist, diesen mit in die Liste and sich selbst setzen
                    // The copy carries the user's name and id so it can be ranked among the
                    // generated flights.
                    fltMyBestFake = new FlightFlownBest(fltBest, AppData.AppOptions.UserName, AppData.AppOptions.UserId);
                    tempList.Add(fltMyBestFake);
                }
                
                AddDummyFlights(tempList, nrParticipants, competitionToBeFilled.prog);
                // Ranks must be set before reading fltMyBestFake.Rank below.
                SetRanks(tempList);

                if (fltBest != null) {
                    // jetzt plaziere den besten Flug an seinen Platz, wenn es schon einen gegeben hat
                    fltMyBestFake.IsMyFlightFlag = FlightFlownBest.IsMyFlight.Yes;
                    // Gives the user's real flight the rank its copy earned in the generated
                    // field.
                    competitionToBeFilled.evnt.SetFlightRank(fltBest, fltMyBestFake.Rank.Value);
                }
                // Suspends change notifications during the bulk add; ResetBindings below then
                // sends a single refresh.
                competitionToBeFilled.evnt.BestFlights.RaiseListChangedEvents = false;
                foreach (FlightFlownBest flt in tempList)
                    competitionToBeFilled.evnt.BestFlights.Add(flt);
                competitionToBeFilled.evnt.BestFlights.RaiseListChangedEvents = true;
                competitionToBeFilled.evnt.BestFlights.ResetBindings(); // notwendig offenbar, da sonst synchrone Selection auf ListBoxes verlorengeht.

                competitionToBeFilled.evnt.IsRankingNew = true;
            }
        }
        /// <summary>
        /// Sorts by points, highest first, and numbers the flights from 1; equal scores share a
        /// rank and the next score skips ahead, e.g. points 90, 80, 80, 70 give ranks 1, 2, 2, 4.
        /// </summary>
        void SetRanks(List<FlightFlownBest> pFlightList) {
            var orderedList = pFlightList.OrderByDescending(flt => flt.PointsGot);
            for (int i = 0; i < orderedList.Count(); ++i) {
                if (i > 0 && orderedList.ElementAt(i).PointsGot == orderedList.ElementAt(i - 1).PointsGot) // bei zwei Flügen mit gleicher Punktzahl, nimm gleiche Rangnummer
                    orderedList.ElementAt(i).RankSet = orderedList.ElementAt(i - 1).Rank.Value;
                else
                    orderedList.ElementAt(i).RankSet = i + 1;
            }
        }
        /// <summary>
        /// Adds one generated flight per drawn name, each rated against all figure titles of the
        /// program.
        /// </summary>
        void AddDummyFlights(List<FlightFlownBest> pFlightList, int pNrParticipants, FlightProgramInfoBase pFltProg) {
            Stack<string> participants = GetParticipantNames(pNrParticipants);
            string[] flownFigures = pFltProg.AllFigureTitles;
            foreach (string name in participants) {
                FlightAnalyseResult dummyRating = GetDummyRatingForFlight(flownFigures);
                FlightFlownBestDummy fltBest = new FlightFlownBestDummy(pFltProg, name, dummyRating);
                pFlightList.Add(fltBest);
            }
        }
        /// <summary>
        /// Draws distinct names at random without replacement; the loop stops early if the name
        /// list runs out, so fewer than pNrNames may be returned.
        /// </summary>
        Stack<string> GetParticipantNames(int pNrNames) {
            Stack<string> participants = new Stack<string>(pNrNames);
            List<string> tempnames = new List<string>(Names);
            while (participants.Count < pNrNames && tempnames.Count > 0) {
                // Next(Count) picks any of the remaining names.
                int randomIndex = AppRandom.Next(tempnames.Count);
                participants.Push(tempnames[randomIndex]);
                tempnames.RemoveAt(randomIndex);
            }
            return participants;
        }
        /// <summary>
        /// Produces a single combined figure result: PointsMax is the sum of the maximum points of
        /// every figure in the program, and PointsGot is that total scaled by a random factor, e.g.
        /// a maximum of 120 with factor 0.5 gives 60.
        /// </summary>
        static FlightAnalyseResult GetDummyRatingForFlight(string[] pFiguresInFlightProg) {
            FlightAnalyseResult rating = new FlightAnalyseResult();
            FlightAnalyseFigureResult figRes = new FlightAnalyseFigureResult("");
            
            figRes.PointsMax = pFiguresInFlightProg.Select(title => AeroFigures.GetPointsMaxForFigure(title)).Sum();
            figRes.PointsGot = (int)(figRes.PointsMax * NextNormal_0to1());
            rating.FigureResults.Add(figRes);
            return rating;
        }
        /// <summary>
        /// Averages three uniform draws from [0, 1), so the result stays in [0, 1) with mean 0.5
        /// and values near the middle more likely than extremes; e.g. draws 0.2, 0.5 and 0.8 give
        /// 0.5.
        /// </summary>
        static double NextNormal_0to1() {
            double x = 0.0;
            const int NR_BASIC_RANDOMIZERS = 3;
            for (int i = 0; i < NR_BASIC_RANDOMIZERS; ++i)
                x += AppData.Random.NextDouble();
            return x/NR_BASIC_RANDOMIZERS;
        }
        public Random AppRandom {
            get {
                return AppData.Random;
            }
        }
        static string[] Names = { "Aldo Brackwater", "Bruna Ferncastle", "Cyril Mottram", "Delphine Quillby", "Edmund Larkspur", "Flora Pendergast", "Gideon Thornwick", "Hester Vayle", "Ignatius Crumley", "Juno Halvorsen", 
     "Leopold Dunmere", "Mabel Ostrowicz", "Nestor Fairweather", "Odile Brannock", "Percy Whitcombe", "Quentin Yarrow", "Rosalind Kettering", "Silas Pemberly", "Tabitha Gorst", "Ulric Saltonstall", "Vera Lindqvist", "Wendell Ambrose", "Xenia Corbel", "Yorick Featherstone", "Zelda Harrowgate", "Ansel Quimby", "Beatrix Montford", "Clement Osgood", "Dagny Fallowfield", "Ezra Tillinghast", "Fenna Rookwood", "Gunnar Bellweather", "Hilde Carraway", "Ivo Stanwick", 
     "Jolanda Penhallow", "Kasimir Dewhurst", "Linnea Ashgrove", "Magnus Trevelyan", "Nora Blackmoor", "Oskar Wendling", "Petra Goldthwaite", "Ruben Ellingham", "Saskia Varnell", "Tobias Crane", "Ursula Hembry", "Viktor Seddon", "Willa Farnaby", "Xavier Locksley", "Yvonne Brightmore", "Zoran Pettifer", "Agnes Holloway", "Bertram Quaile", "Cosima Renwick", "Dmitri Alcott", "Elspeth Garrow", "Felix Umber", "Greta Sallow", "Horace Penmarric", "Ilse Dornfeld", "Jasper Wickham", "Klara Mossgiel", "Lucius Harcourt", "Marguerite Tallis", "Nils Brockhurst", "Orla Fenwright", "Piers Gallowell", "Romilly Strand", "Sebastian Coldwell", "Thea Marlowe", "Ugo Berrington", "Valentina Roscoe", "Wilbur Ansty", "Yara Hollis", "Zeno Kirkby", "Aurelia Pask", "Barnaby Thistlewood", "Cordelia Fane", "Dorian Lacey", "Eleanor Quarrie", 
     "Florian Westerby", "Gwendolyn Ormsby", "Hugo Tresillian", "Imogen Calloway", "Julius Merridew", "Leonie Ashby", "Matthias Creswell", "Noemi Falkner", "Otto Brimble", "Priya Wendover", "Rupert Halloran", "Selma Yardley", "Tristan Oakhurst", "Una Penrose", "Vincent Stroud", "Winifred Callis", "Arlo Finchley", "Bianca Tewkes", "Caspar Ridley", "Dulcie Harwood", "Emeric Sowerby", "Frieda Lomax", "Gregor Avening", "Honora Blythe", "Isidore Pell", "Jessamy Cardew", "Konrad Whitlow", "Lavinia Drummond", "Milo Farrant", "Nerys Cottam", "Ottilie Grange", "Phineas Loxley", "Rowena Tarrant", "Stellan Mayhew" };

    }
}
