/*
 * Holds the application's shared state in static fields: the current user data, the icons, a
 * lazily created web database access object, the airport list, the simulator object lists, one
 * Random instance, and the message, font and color managers. Loading replaces the whole user data
 * object, and the list and option properties read through to whichever object is current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;

using dorronor.AirshowPilotDataLib;
using sz.UI;
using sz.SimConnectUtils;
using dorronor.BglAnalyser;
using sz.FSSimObjects;


namespace dorronor.AirshowPilot
{
    static class AppData
    {
        static UserData userData = new UserData();
        static AppIcons appIcons = new AppIcons();

        static WebDbAccess webDbAccess = null;

        static List<SzAirportData> allAirports = null;

        static FSSimObjList fsAeroFigureList = null;
        static FSSimObjList fsAircraftList = null;

        static Random random = null;

        static AppMsgMgr applMsgMgr;
        static AppFontMgr applFontMgr;
        static AppColorMgr applColorMgr;

        #region Set, Get

        public static void SaveUserData()
        {
            // Any exception from the main save propagates. Only the second file, which holds the
            // user name and id, has its errors swallowed, and it is written only after the main
            // save succeeds.
            UserData.SaveUserData(FileMgr.UserDataFile, userData);

            try
            {
                UserData2.SaveUserData(FileMgrData.UserDataFile2, new UserData2(userData.AppOptions.UserName, userData.AppOptions.UserId));
            }
            catch { }
        }

        public static void LoadUserData()
        {
            // A null result keeps the current user data, which may still be the default.
            UserData lUserData = UserData.LoadUserData(FileMgr.UserDataFile);
            if (lUserData != null)
            {
                userData = lUserData;
            }
        }

        /// <summary>
        /// References taken before a LoadUserData call keep pointing to the lists of the replaced
        /// object.
        /// </summary>
        public static BindingList<FlightEventTraining> TrainingList { get { return userData.TrainingList; } }
        public static BindingList<FlightEventOnOffline> EventList { get { return userData.EventList; } }

        public static List<SeasonRanking> SeasonRankings { get { return userData.SeasonRankings; } }

        public static AppOptions AppOptions { get { return userData.AppOptions; } }

        public static WebDbAccess WebDbAccess
        {
            get
            {
                if (webDbAccess == null)
                {
                    // Created on first access with the configured service URL; later changes to
                    // that setting do not affect the cached object.
                    webDbAccess = new WebDbAccess(Properties.Settings.Default.WebServiceUrl);
                }
                return webDbAccess;
            }
        }

        public static AppIcons AppIcons { get { return appIcons; } }

        public static List<SzAirportData> AllAirports
        {
            get
            {
                if (allAirports == null)
                {
                    // Sized for 25000 entries in advance but starts empty; callers fill it.
                    allAirports = new List<SzAirportData>(25000);
                }
                return allAirports;
            }
        }

        public static FSSimObjList FSAeroFigureList
        {
            get { return fsAeroFigureList; }
            set { fsAeroFigureList = value; }
        }

        public static FSSimObjList FSAircraftList
        {
            get { return fsAircraftList; }
            set { fsAircraftList = value; }
        }

        public static Random Random
        {
            get
            {
                // One shared instance means time-seeded generators are not created in quick
                // succession, where they could repeat the same sequence.
                if (random == null)
                {
                    random = new Random();
                }
                return random;
            }
        }

        /// <summary>
        /// The three manager properties stay null until they are assigned.
        /// </summary>
        internal static AppMsgMgr ApplMsgMgr
        {
            get { return applMsgMgr; }
            set { applMsgMgr = value; }
        }

        internal static AppFontMgr ApplFontMgr
        {
            get { return applFontMgr; }
            set { applFontMgr = value; }
        }

        internal static AppColorMgr ApplColorMgr
        {
            get { return applColorMgr; }
            set { applColorMgr = value; }
        }


        #endregion Set, Get

    }
}
