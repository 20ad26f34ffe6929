using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using sz.SimObjects;

namespace sz.FDRLib
{
    /// <summary>A recording rate offered to the user: seconds between samples and its text.</summary>
    public struct FrequencyDescr
    {
        public float freqInSec;
        public string displayText;
    }

    /// <summary>An aircraft that can show the figures in the simulator (a combo box item).</summary>
    public class ShowAircraftDescr
    {
        public ShowAircraftDescr(string pTitle)
        {
            Title = pTitle;
        }

        public string Title { get; private set; }
        public string displayText { get { return SimObjBase.GetDisplayName(Title); } }
    }

    /// <summary>
    /// Options of the flight data recorder: the program keeps them in its settings and gives them
    /// through the abstract *Property members.
    /// </summary>
    public abstract class AppOptionsBase
    {
        public abstract FrequencyDescr[] GetAllRecordingFreqDescr();
        public abstract string OutputDirectory { get; set; }
        public abstract ExpImportOptionsBase ExpImportOptions { get; }
        public abstract float DefRecordingFrequency { get; }
        public abstract float MinRecordingFrequency { get; }
        public abstract float MaxRecordingFrequency { get; }

        protected abstract float RecodingFrequencyProperty { get; set; }
        protected abstract float ShowFrequencyProperty { get; set; }
        protected abstract float PlayFrequencyProperty { get; }
        protected abstract bool PlayAutoRepeatProperty { get; set; }
        protected abstract Size SizeUserMarksProperty { get; set; }
        protected abstract Size SizeCurrPositionProperty { get; set; }
        protected abstract string ShowAircraftTitleProperty { get; set; }
        protected abstract string DummyAircraftSmallProperty { get; }
        protected abstract string DummyAircraftMediumProperty { get; }
        protected abstract string DummyAircraftLargeProperty { get; }
        protected abstract bool StartupFSProperty { get; set; }
        protected abstract bool ActivateFSProperty { get; set; }
        protected abstract bool ShowMiniFormRecordingProperty { get; set; }
        protected abstract bool ShowMiniFormPlayingProperty { get; set; }
        protected abstract bool ShowMiniFormShowingProperty { get; set; }
        protected abstract ContentAlignment MiniFormPositionProperty { get; set; }
        protected abstract int MiniFormTransparencyProperty { get; set; }
        protected abstract CheckState LoadFSFlightProperty { get; set; }
        protected abstract string FSProcessNameProperty { get; }
        protected abstract bool ShowMarkListProperty { get; set; }
        protected abstract string ProductKeyProperty { get; set; }
        protected abstract bool IsFirstStartupProperty { get; set; }

        /// <summary>Seconds between two recorded samples, kept within Min..MaxRecordingFrequency.</summary>
        public float RecordingFrequency
        {
            get
            {
                float f = RecodingFrequencyProperty;
                return (f < MinRecordingFrequency || f > MaxRecordingFrequency) ? DefRecordingFrequency : f;
            }
        }

        /// <summary>Seconds between two positions set in the simulator during playback.</summary>
        public float PlayFrequency
        {
            get { return PlayFrequencyProperty > 0 ? PlayFrequencyProperty : DefRecordingFrequency; }
        }

        public Size SizeUserMarks { get { return SizeUserMarksProperty == Size.Empty ? DefMarkSize : SizeUserMarksProperty; } }
        public bool StartupFS { get { return StartupFSProperty; } }
        public CheckState LoadFSFlight { get { return LoadFSFlightProperty; } }
        public bool ShowMarkList { get { return ShowMarkListProperty; } }
        public bool IsFirstStartup { get { return IsFirstStartupProperty; } set { IsFirstStartupProperty = value; } }

        /// <summary>Size of a mark on the interval bar when none is set.</summary>
        public Size DefMarkSize { get { return new Size(2, 30); } }

        /// <summary>The aircraft that can show figures: the installed airplanes (the dummy ones first).</summary>
        public List<ShowAircraftDescr> GetAllShowAircraftDescr()
        {
            List<ShowAircraftDescr> res = new List<ShowAircraftDescr>();
            foreach (string title in new string[] { DummyAircraftSmallProperty, DummyAircraftMediumProperty, DummyAircraftLargeProperty })
            {
                res.Add(new ShowAircraftDescr(title));
            }
            if (SimObjBase.fsSimObjList != null)
            {
                foreach (sz.FSSimObjects.FSSimObj obj in SimObjBase.fsSimObjList)
                {
                    if (obj.Kind == "Airplanes" && !res.Exists(d => d.Title == obj.title))
                    {
                        res.Add(new ShowAircraftDescr(obj.title));
                    }
                }
            }
            return res;
        }
    }
}
