/*
 * Pairs a flight event with a FlightFlownByMe record and defines equality over such pairs for use
 * in hash-based collections.
 */
using System;
using System.Collections.Generic;
using dorronor.AirshowPilotDataLib;

namespace dorronor.AirshowPilot
{
    class EventAndFlight
    {
        public readonly FlightEventOnOffline FlightEvent;
        public readonly FlightFlownByMe MyFlight;

        public EventAndFlight( FlightEventOnOffline pFlightEvent, FlightFlownByMe pMyFlight ) {
            FlightEvent = pFlightEvent;
            MyFlight = pMyFlight;
        }
    }

    class EventAndFlightComparer : IEqualityComparer<EventAndFlight>
    {
        public bool Equals( EventAndFlight x, EventAndFlight y ) {
            // Two null references count as equal, while a single null never matches.
            if ( x == null && y == null ) {
                return true;
            }
            if ( x == null || y == null ) {
                return false;
            }
            // Both parts must be equal; GetHashCode hashes only FlightEvent, which stays
            // consistent because equal pairs share an equal FlightEvent.
            return x.FlightEvent.Equals( y.FlightEvent ) && x.MyFlight.Equals( y.MyFlight );
        }

        public int GetHashCode( EventAndFlight pEventAndFlight ) {
            return pEventAndFlight.FlightEvent.GetHashCode();
        }
    }
}
