/*
 * Abstract base for a flight event. It holds localized descriptions, a runway reference point and
 * the user's own flights, and raises property-change notifications when these change. Flights are
 * stored in an inner list that a binding list wraps lazily, so flights added through MyFlights
 * land in the list that gets serialized. Events built by the normal constructor are marked new;
 * events restored from serialized data are not.
 */
using sz.UI;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace dorronor.AirshowPilotDataLib
{
	[Serializable]
	public abstract class FlightEventBase : INotifyPropertyChanged, ISerializable
	{
		private Dictionary<string, string> descriptions;
		private SzRefPointRunway refPoint;

		private BindingList<FlightFlownByMe> myFlightsBind = null;
		private List<FlightFlownByMe> myFlightsInner = null;
		private bool isNew;

		public enum OpenOrClosed
		{
			Open,
			Closed,
		}

		public enum IsNewStatus
		{
			/// <summary>
			/// event is not new, no news
			/// </summary>
			None,
			/// <summary>
			/// event is new
			/// </summary>
			IsEventNew,
			/// <summary>
			/// event is new enough for a ranking
			/// </summary>
			IsRankingNew,
		}

		public abstract bool IsClosed { get; }

		/// <summary>
		/// constructor in use by child classes
		/// </summary>
		protected FlightEventBase(
			Dictionary<string, string> pDescriptions,
			SzRefPointRunway pRefPoint
		)
		{
			// An empty dictionary is rejected as well, because GetLocalizedToken calls First() on
			// it and would throw later.
			if (pDescriptions == null || pDescriptions.Count == 0)
			{
				throw new ArgumentNullException("pDescriptions");
			}
			descriptions = pDescriptions;
			refPoint = pRefPoint;

			myFlightsInner = new List<FlightFlownByMe>();

			isNew = true;
		}

		/// <summary>
		/// add a flightthat was flew by me to this event's flights
		/// maybe updates this event
		/// </summary>
		/// <param name="pRecordedFlight"></param>
		public virtual void AddFlight(FlightFlownByMe pRecordedFlight) /* public for backward compatibility */
		{
			// The best score is captured before adding so a change can be detected. For example,
			// with no flights it is null, and after a first flight scoring 80 it differs, so
			// BestPoints is notified.
			Nullable<int> oldBestPoints = this.BestPoints;

			this.MyFlights.Add(pRecordedFlight);

			OnPropertyChanged("NrMyFlights");

			if (oldBestPoints != this.BestPoints)
			{
				OnPropertyChanged("BestPoints");
			}
		}

		/// <summary>
		/// Picks the entry for the current language by exact key, else "en", else the first entry;
		/// pDict must not be empty. With current language "nl-NL" and keys {"de","en"} it returns
		/// the "en" value; with only {"de"} it returns the "de" value.
		/// </summary>
		protected static String GetLocalizedToken(Dictionary<string, string> pDict)
		{
			String res = pDict.First().Value;

			string useThisLang = MsgMgr.currLang; // e.g. "nl-NL"

			if (useThisLang == null || !pDict.ContainsKey(useThisLang))
			{
				useThisLang = "en";
			}

			if (pDict.ContainsKey(useThisLang))
			{
				res = pDict[useThisLang];
			}
			return res;
		}

		public Nullable<int> NrMyFlights
		{
			get
			{
				// Zero flights is reported as null, not 0.
				Nullable<int> res = this.MyFlights.Count;
				if (res == 0)
				{
					res = null;
				}
				return res;
			}
		}

		public Nullable<int> BestPoints
		{
			get
			{
				return this.MyFlights.Max(f => f.PointsGot);
			}
		}


		public string Description
		{
			get
			{
				return GetLocalizedToken(this.descriptions);
			}
		}

		public Dictionary<string, string> Descriptions
		{
			get
			{
				return this.descriptions;
			}

			protected set
			{
				// SequenceEqual compares key/value pairs in enumeration order, so the same content
				// in a different order still counts as a change and raises both notifications.
				if (this.descriptions.SequenceEqual(value))
				{
					return;
				}
				this.descriptions = value;
				OnPropertyChanged("Descriptions");
				OnPropertyChanged("Description");
			}
		}

		public SzRefPointRunway RefPoint
		{
			get
			{
				return refPoint;
			}
		}

		public BindingList<FlightFlownByMe> MyFlights
		{
			get
			{
				// The binding list wraps myFlightsInner rather than copying it, so adds through it
				// reach the list written by GetObjectData.
				if (myFlightsBind == null)
				{
					// we put each flight that we fly into a binding list
					// so that others (e.g. the EventList view) can bind and update
					// people that want to use List<> can use .Flights.ToList<FlightFlownByMe>()
					myFlightsBind = new BindingList<FlightFlownByMe>(myFlightsInner);
				}
				return myFlightsBind;
			}
		}

		public virtual string[] PopulationFullFilenames
		{
			get
			{
				return null;
			}
		}

		public bool IsNew
		{
			get
			{
				return isNew;
			}
		}

		public virtual IsNewStatus NewStatus
		{
			get
			{
				IsNewStatus res = IsNewStatus.None;
				if (this.IsNew)
				{
					res = IsNewStatus.IsEventNew;
				}
				return res;
			}
		}

		public bool IsOpen
		{
			get
			{
				return !IsClosed;
			}
		}

		public OpenOrClosed IsOpenOrClosed
		{
			get
			{
				return IsClosed ? OpenOrClosed.Closed : OpenOrClosed.Open;
			}
		}

		#region INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string pPropertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(pPropertyName));
			}
		}
		#endregion


		#region ISerializable
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("descriptions", this.descriptions);
			info.AddValue("refPoint", this.refPoint);

			// Only the inner list is stored; the binding wrapper is rebuilt on first access after
			// loading.
			info.AddValue("myFlightsInner", this.myFlightsInner);
		}

		protected FlightEventBase(SerializationInfo info, StreamingContext context)
		{
			descriptions = (Dictionary<string, string>)info.GetValue("descriptions", typeof(Dictionary<string, string>));
			refPoint = (SzRefPointRunway)info.GetValue("refPoint", typeof(SzRefPointRunway));
			// If the stored data has no flights entry, GetValue throws and the event starts with
			// an empty list instead of failing.
			try
			{
				myFlightsInner = (List<FlightFlownByMe>)info.GetValue("myFlightsInner", typeof(List<FlightFlownByMe>));
			}
			catch
			{
				myFlightsInner = new List<FlightFlownByMe>();
			}
			// Restored events are not new, so the base NewStatus returns None for them.
			isNew = false;
		}

		#endregion ISerializable
	} // FlightEventBase
}//namespace dorronor.AirshowPilotDataLib
