/*
 * Training event built from localized names, descriptions, a training flight program and an
 * optional demo flight identified by its log name; it has no reference point and is never closed.
 * UpdateValuesFrom copies another training's values into this instance through setters that
 * compare the old and new values. Those setters raise property change notifications only when
 * something differs, including for the derived Name and FigureCategory. Serialization stores
 * names, program and demo flight after the base data.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using static dorronor.Aerobatics.AeroFigures;
using sz.Utils;

namespace dorronor.AirshowPilotDataLib
{
    /// <summary>
    /// Training für das Airshow-Studio
    /// </summary>
    /// <remarks>Keine Equals-Methode, da die Apps sowieso nach Referenz suchen</remarks>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("FlightProgram = {FlightProgram.FlightProgFilename}")]
    public class FlightEventTraining : FlightEventBase
    {
        private Dictionary<string, string> names;

        private FlightProgramInfoTraining flightProgram;
        private FlightFlownDemo demoFlight;

        public FlightEventTraining(Dictionary<string, string> pNames,
            Dictionary<string, string> pDescriptions, 
            FlightProgramInfoTraining pFlightProgramInfo,
            string pDemoFlightLogName)
            : base(pDescriptions, null)
        {
            // An empty names dictionary is rejected like null.
            if (pNames == null || pNames.Count == 0)
            {
                throw new ArgumentNullException("pNames");
            }

            if (pFlightProgramInfo == null)
            {
                throw new ArgumentNullException("pFlightProgramInfo");
            }

            this.names = pNames;
            this.flightProgram = pFlightProgramInfo;

            // No demo flight is created for a null or empty log name; the demo is tied to this
            // event's flight program.
            this.demoFlight = !string.IsNullOrEmpty(pDemoFlightLogName)
                ? new FlightFlownDemo(this.flightProgram, pDemoFlightLogName)
                : null;
        }

        // --------------------------------------------------------------------

        public void UpdateValuesFrom(FlightEventTraining pTraining)
        {
            this.Names = pTraining.Names;
            this.Descriptions = pTraining.Descriptions;
            // FlightProgram is assigned before DemoFlight because the new demo flight is built
            // from this.FlightProgram; if the setter finds the programs equal, the existing
            // program is reused.
            this.FlightProgram = pTraining.FlightProgram;

            this.DemoFlight = 
                (pTraining.DemoFlight != null && 
                !string.IsNullOrEmpty(pTraining.DemoFlight.FlightLogName)) 
                ? new FlightFlownDemo(this.FlightProgram, pTraining.DemoFlight.FlightLogName)
                : null;
        }

        // ---------------------------------------------------------------------
        #region Properties

        public string Name { get { return GetLocalizedToken(this.names); } }

        protected Dictionary<string, string> Names {
            get { return this.names; } 
            set
            {
                // SequenceEqual compares key/value pairs in enumeration order, so equal content
                // enumerated in another order counts as a change; a null value makes it throw.
                bool lSeqEqual = this.names.SequenceEqual(value);
                if (lSeqEqual)
                {
                    return;
                }

                this.names = value;

                OnPropertyChanged("Names");
                // Name is derived from the names, so its listeners are notified too.
                OnPropertyChanged("Name");
            }
        }

        public FlightProgramInfoTraining FlightProgram
        { 
            get { return this.flightProgram; } 
            private set
            {
                // Equality is judged by SzUtils.PropertiesEqual with CategoryAttribute.Data; when
                // it reports equal, the old instance stays and no notification is raised.
                bool lPropEqual = SzUtils.PropertiesEqual(
                    this.flightProgram, value, CategoryAttribute.Data);

                if (lPropEqual)
                {
                    return;
                }

                this.flightProgram = value;
                OnPropertyChanged("FlightProgram");
                OnPropertyChanged("FigureCategory");
            }
        }

        public Category FigureCategory { get { return this.FlightProgram.FigureCategory; } }

        public FlightFlownDemo DemoFlight { 
            get { return this.demoFlight; } 
            private set
            {
                // Counted as equal only when both are non-null with the same log name and equal
                // programs; assigning null over null still replaces the value and raises
                // DemoFlight.
                bool lPropEqual = 
                    this.demoFlight != null && 
                    value != null &&
                    this.demoFlight.FlightLogName == value.FlightLogName &&
                    SzUtils.PropertiesEqual(
                        this.demoFlight.FlightProgramInfo, 
                        value.FlightProgramInfo,
                        CategoryAttribute.Data);

                if (lPropEqual)
                {
                    return;
                }

                this.demoFlight = value;
                OnPropertyChanged("DemoFlight");
            }
        }

        public override bool IsClosed { get { return false; } }
        #endregion

        #region Serialization
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("names", this.names);
            info.AddValue("flightProgram", this.flightProgram);
            info.AddValue("demoFlight", this.demoFlight);
        }

        protected FlightEventTraining(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Unlike the online event, no entry here has a fallback, so a missing key makes
            // deserialization throw.
            this.names = (Dictionary<string, string>)info.GetValue(
                "names", typeof(Dictionary<string, string>));
            this.flightProgram = (FlightProgramInfoTraining)info.GetValue(
                "flightProgram", typeof(FlightProgramInfoTraining));
            this.demoFlight = (FlightFlownDemo)info.GetValue("demoFlight", typeof(FlightFlownDemo));
        }
        #endregion
    }
}
