/*
 * Maps the display enums of flight events, flown flights, awards, season ranks and combo box
 * filters to the icon and tooltip text shown for each value. Each enum gets one private static
 * SortedList per kind of output (tooltip, icon, and for awards a second icon set). A private
 * property builds its list on first access and keeps it in a static field. Public GetToolTip and
 * GetIcon overloads, picked by the enum type of their argument, only index into those lists. Icons
 * come from AppData.AppIcons and texts from MsgMgr.getMsg, and both are read once, when the list
 * is built, and reused for the rest of the process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using dorronor.Aerobatics;
using dorronor.AirshowPilotDataLib;
using dorronor.AirshowPilotEvalLib;
using sz.UI;

namespace dorronor.AirshowPilot
{
    /// <summary>
    /// Static class, so the extension-method forms of GetIcon can be declared here. Every public
    /// method is a plain indexer lookup. A value with no entry in its list makes SortedList throw
    /// KeyNotFoundException; it does not return a default.
    /// </summary>
    static internal class EnumMapping
    {
        //======================================================================================
        #region Event open or closed

        private static SortedList<FlightEventBase.OpenOrClosed, Icon> eventOpenOrClosed;

        /// <summary>
        /// Only Open and Closed are mapped, so any other value of OpenOrClosed throws here.
        /// </summary>
        public static Icon GetIcon(this FlightEventBase.OpenOrClosed pEventOpenOrClosed) { return EventOpenOrClosed[pEventOpenOrClosed]; }


        /// <summary>
        /// Built on the first call to GetIcon for OpenOrClosed. Later calls get the same list and
        /// the same Icon objects.
        /// </summary>
        static private SortedList<FlightEventBase.OpenOrClosed, Icon> EventOpenOrClosed
        {
            get
            {
                // A null field means the list has not been built yet. Once it is assigned it is
                // never cleared, so this branch runs at most once per list.
                if (eventOpenOrClosed == null)
                {
                    eventOpenOrClosed = new SortedList<FlightEventBase.OpenOrClosed, Icon>();

                    // The icons are read from AppData.AppIcons at this point, so AppIcons must be
                    // usable before the first lookup.
                    eventOpenOrClosed.Add(FlightEventBase.OpenOrClosed.Open, AppData.AppIcons.IconEventOpen);
                    eventOpenOrClosed.Add(FlightEventBase.OpenOrClosed.Closed, AppData.AppIcons.IconEventClosed);
                }

                return eventOpenOrClosed;
            }
        }
        #endregion Event open or closed
        //======================================================================================
        #region Event status

        private static SortedList<FlightEventOnOffline.EventStatus, String> eventStatusToolTips;
        /// <summary>
        /// Two parallel lists keyed by the same four EventStatus values. A value added to only one
        /// of them would work for that lookup and throw in the other.
        /// </summary>
        private static SortedList<FlightEventOnOffline.EventStatus, Icon> eventStatusIcons;

        /// <summary>
        /// Not an extension method: it is called as EnumMapping.GetToolTip(status). The compiler
        /// picks among the many GetToolTip overloads by the enum type of the argument, so passing a
        /// plain int does not reach this one.
        /// </summary>
        public static String GetToolTip(FlightEventOnOffline.EventStatus pEventStatus) { return EventStatusToolTips[pEventStatus]; }
        /// <summary>
        /// Extension method, so status.GetIcon() works as well as EnumMapping.GetIcon(status). It
        /// throws for any EventStatus outside Open, Attended, Complete and Finished.
        /// </summary>
        public static Icon GetIcon     (this FlightEventOnOffline.EventStatus pEventStatus) { return EventStatusIcons[pEventStatus]; }


        /// <summary>
        /// The tooltip texts are fetched from MsgMgr once, on the first GetToolTip call for an
        /// EventStatus, and the same strings are returned after that.
        /// </summary>
        static private SortedList<FlightEventOnOffline.EventStatus, String> EventStatusToolTips
        {
            get
            {
                if (eventStatusToolTips == null)
                {
                    eventStatusToolTips = new SortedList<FlightEventOnOffline.EventStatus, string>();

                    // Each key may be added only once; SortedList.Add throws ArgumentException on
                    // a repeated key. Entry order does not matter, because the list keeps its keys
                    // sorted by the enum's underlying value.
                    eventStatusToolTips.Add(FlightEventOnOffline.EventStatus.Open    , MsgMgr.getMsg("030EventStatus_Open"));
                    eventStatusToolTips.Add(FlightEventOnOffline.EventStatus.Attended, MsgMgr.getMsg("030EventStatus_Attended"));
                    eventStatusToolTips.Add(FlightEventOnOffline.EventStatus.Complete, MsgMgr.getMsg("030EventStatus_Complete"));
                    eventStatusToolTips.Add(FlightEventOnOffline.EventStatus.Finished, MsgMgr.getMsg("030EventStatus_Finished"));
                }

                return eventStatusToolTips;
            }
        }
        /// <summary>
        /// Holds the same keys as EventStatusToolTips, so any status that has a tooltip also has an
        /// icon.
        /// </summary>
        static private SortedList<FlightEventOnOffline.EventStatus, Icon> EventStatusIcons
        {
            get
            {
                if (eventStatusIcons == null)
                {
                    eventStatusIcons = new SortedList<FlightEventOnOffline.EventStatus, Icon>();

                    eventStatusIcons.Add(FlightEventOnOffline.EventStatus.Open    , AppData.AppIcons.IconEventStatusOpen);
                    eventStatusIcons.Add(FlightEventOnOffline.EventStatus.Attended, AppData.AppIcons.IconEventStatusAttended);
                    eventStatusIcons.Add(FlightEventOnOffline.EventStatus.Complete, AppData.AppIcons.IconEventStatusComplete);
                    eventStatusIcons.Add(FlightEventOnOffline.EventStatus.Finished, AppData.AppIcons.IconEventStatusFinished);
                }

                return eventStatusIcons;
            }
        }
        #endregion Event status
        //======================================================================================
        #region Event isNew

        private static SortedList<FlightEventBase.IsNewStatus, String> isNewStatusToolTips;
        /// <summary>
        /// Unlike most lists here, both IsNewStatus lists hold an entry for None, so lookups for
        /// every value shown succeed.
        /// </summary>
        private static SortedList<FlightEventBase.IsNewStatus, Icon> isNewStatusIcons;

        /// <summary>
        /// For None this returns an empty string, not null. Callers can assign the result to a
        /// tooltip without a null check.
        /// </summary>
        public static String GetToolTip(FlightEventBase.IsNewStatus pIsNewStatus) { return IsNewStatusToolTips[pIsNewStatus]; }
        /// <summary>
        /// For None this returns null, so a caller has to handle a cell without an icon.
        /// </summary>
        public static Icon   GetIcon   (this FlightEventBase.IsNewStatus pIsNewStatus) { return IsNewStatusIcons[pIsNewStatus]; }


        static private SortedList<FlightEventBase.IsNewStatus, String> IsNewStatusToolTips
        {
            get
            {
                if (isNewStatusToolTips == null)
                {
                    isNewStatusToolTips = new SortedList<FlightEventBase.IsNewStatus, string>();

                    // None gets an empty string so that the lookup succeeds and shows no tooltip.
                    // Without this entry the indexer would throw for the most common value.
                    isNewStatusToolTips.Add(FlightEventBase.IsNewStatus.None       , "");
                    // Only these two values get real text. Any IsNewStatus value beyond None,
                    // IsEventNew and IsRankingNew throws on lookup.
                    isNewStatusToolTips.Add(FlightEventBase.IsNewStatus.IsEventNew, MsgMgr.getMsg("030IsNewStatus_IsEventNew"));
                    isNewStatusToolTips.Add(FlightEventBase.IsNewStatus.IsRankingNew, MsgMgr.getMsg("030IsNewStatus_IsRankingNew"));
                }

                return isNewStatusToolTips;
            }
        }
        /// <summary>
        /// Same three keys as IsNewStatusToolTips, so a status that resolves here also resolves
        /// there.
        /// </summary>
        static private SortedList<FlightEventBase.IsNewStatus, Icon> IsNewStatusIcons
        {
            get
            {
                if (isNewStatusIcons == null)
                {
                    isNewStatusIcons = new SortedList<FlightEventBase.IsNewStatus, Icon>();

                    // SortedList accepts null as a value for a reference type such as Icon. The
                    // lookup for None therefore succeeds and returns null instead of throwing.
                    isNewStatusIcons.Add(FlightEventBase.IsNewStatus.None       , null);
                    isNewStatusIcons.Add(FlightEventBase.IsNewStatus.IsEventNew, AppData.AppIcons.IconNewEvent);
                    isNewStatusIcons.Add(FlightEventBase.IsNewStatus.IsRankingNew, AppData.AppIcons.IconNewRanking);
                }

                return isNewStatusIcons;
            }
        }
        #endregion Event isNew
        //======================================================================================
        #region Category

        private static SortedList<AeroFigures.Category, String> categoryToolTips;
        /// <summary>
        /// Both Category lists hold exactly Sportsman, Advanced and Display.
        /// </summary>
        private static SortedList<AeroFigures.Category, Icon  > categoryIcons;

        /// <summary>
        /// Not an extension method, unlike the GetIcon beside it. Any category other than the three
        /// mapped ones throws KeyNotFoundException.
        /// </summary>
        public static String GetToolTip(AeroFigures.Category pCategory) { return CategoryToolTips[pCategory]; }
        public static Icon   GetIcon   (this AeroFigures.Category pCategory) { return CategoryIcons[pCategory]; }


        /// <summary>
        /// Texts are read from MsgMgr on first use and kept.
        /// </summary>
        static private SortedList<AeroFigures.Category, String> CategoryToolTips
        {
            get
            {
                if (categoryToolTips == null)
                {
                    categoryToolTips = new SortedList<AeroFigures.Category, string>();

                    categoryToolTips.Add(AeroFigures.Category.Sportsman, MsgMgr.getMsg("030CategorySportsman"));
                    categoryToolTips.Add(AeroFigures.Category.Advanced , MsgMgr.getMsg("030CategoryAdvanced"));
                    categoryToolTips.Add(AeroFigures.Category.Display  , MsgMgr.getMsg("030CategoryDisplay"));
                }

                return categoryToolTips;
            }
        }
        /// <summary>
        /// Icon list with the same three keys as CategoryToolTips.
        /// </summary>
        static private SortedList<AeroFigures.Category, Icon  > CategoryIcons
        {
            get
            {
                if (categoryIcons == null)
                {
                    categoryIcons = new SortedList<AeroFigures.Category, Icon>();

                    categoryIcons.Add(AeroFigures.Category.Sportsman, AppData.AppIcons.IconCatSportsman);
                    categoryIcons.Add(AeroFigures.Category.Advanced , AppData.AppIcons.IconCatAdvanced);
                    categoryIcons.Add(AeroFigures.Category.Display  , AppData.AppIcons.IconCatDisplay);
                }

                return categoryIcons;
            }
        }
        #endregion Category
        //======================================================================================
        #region Offline / Online

        private static SortedList<FlightEventOnOffline.OnOffline, String> onOfflineToolTips;
        /// <summary>
        /// Two-entry lists; Offline and Online are the only keys, and there is no entry for any
        /// other value.
        /// </summary>
        private static SortedList<FlightEventOnOffline.OnOffline, Icon> onOfflineIcons;

        /// <summary>
        /// Lookup by OnOffline value; throws for values other than Offline and Online.
        /// </summary>
        public static String GetToolTip(FlightEventOnOffline.OnOffline pOnOffline) { return OnOfflineToolTips[pOnOffline]; }
        public static Icon GetIcon(this FlightEventOnOffline.OnOffline pOnOffline) { return OnOfflineIcons[pOnOffline]; }


        /// <summary>
        /// Built once, on the first OnOffline tooltip request.
        /// </summary>
        static private SortedList<FlightEventOnOffline.OnOffline, String> OnOfflineToolTips
        {
            get
            {
                if (onOfflineToolTips == null)
                {
                    onOfflineToolTips = new SortedList<FlightEventOnOffline.OnOffline, string>();

                    onOfflineToolTips.Add(FlightEventOnOffline.OnOffline.Offline, MsgMgr.getMsg("030Offline"));
                    onOfflineToolTips.Add(FlightEventOnOffline.OnOffline.Online, MsgMgr.getMsg("030Online"));
                }

                return onOfflineToolTips;
            }
        }
        /// <summary>
        /// Same two keys as OnOfflineToolTips.
        /// </summary>
        static private SortedList<FlightEventOnOffline.OnOffline, Icon> OnOfflineIcons
        {
            get
            {
                if (onOfflineIcons == null)
                {
                    onOfflineIcons = new SortedList<FlightEventOnOffline.OnOffline, Icon>();

                    onOfflineIcons.Add(FlightEventOnOffline.OnOffline.Offline, AppData.AppIcons.IconOffline);
                    onOfflineIcons.Add(FlightEventOnOffline.OnOffline.Online, AppData.AppIcons.IconOnline);
                }

                return onOfflineIcons;
            }
        }
        #endregion Offline/Online
        //======================================================================================
        #region FlightLog directory exists ?

        private static SortedList<FlightFlownBase.FlightLogDirExist, String> flightLogDirExistToolTips;
        /// <summary>
        /// Keys are Yes and No only. Unlike IsMyFlight, No has a real icon and text here, not null
        /// or an empty string.
        /// </summary>
        private static SortedList<FlightFlownBase.FlightLogDirExist, Icon> flightLogDirExistIcons;

        /// <summary>
        /// Throws for any FlightLogDirExist value other than Yes and No.
        /// </summary>
        public static String GetToolTip(FlightFlownBase.FlightLogDirExist pFlightLogDirExist) { return FlightLogDirExistToolTips[pFlightLogDirExist]; }
        public static Icon GetIcon(this FlightFlownBase.FlightLogDirExist pFlightLogDirExist) { return FlightLogDirExistIcons[pFlightLogDirExist]; }


        /// <summary>
        /// Both values get MsgMgr text, so neither tooltip is empty.
        /// </summary>
        static private SortedList<FlightFlownBase.FlightLogDirExist, String> FlightLogDirExistToolTips
        {
            get
            {
                if (flightLogDirExistToolTips == null)
                {
                    flightLogDirExistToolTips = new SortedList<FlightFlownBase.FlightLogDirExist, string>();

                    flightLogDirExistToolTips.Add(FlightFlownBase.FlightLogDirExist.Yes, MsgMgr.getMsg("030FlightLogDirExistsYes"));
                    flightLogDirExistToolTips.Add(FlightFlownBase.FlightLogDirExist.No , MsgMgr.getMsg("030FlightLogDirExistsNo"));
                }

                return flightLogDirExistToolTips;
            }
        }
        /// <summary>
        /// Both entries hold real icons, so GetIcon never returns null for a mapped value.
        /// </summary>
        static private SortedList<FlightFlownBase.FlightLogDirExist, Icon> FlightLogDirExistIcons
        {
            get
            {
                if (flightLogDirExistIcons == null)
                {
                    flightLogDirExistIcons = new SortedList<FlightFlownBase.FlightLogDirExist, Icon>();

                    flightLogDirExistIcons.Add(FlightFlownBase.FlightLogDirExist.Yes, AppData.AppIcons.IconFlightLogExistsYes);
                    flightLogDirExistIcons.Add(FlightFlownBase.FlightLogDirExist.No, AppData.AppIcons.IconFlightLogExistsNo);
                }

                return flightLogDirExistIcons;
            }
        }
        #endregion FlightLog directory exists ?
        //======================================================================================
        #region Flown   Competition or Training

        private static SortedList<FlightFlownByMe.CompetitionOrTraining, String> competitionOrTrainingToolTips;
        /// <summary>
        /// Competition and Training are the only keys in both lists.
        /// </summary>
        private static SortedList<FlightFlownByMe.CompetitionOrTraining, Icon> competitionOrTrainingIcons;

        /// <summary>
        /// Lookup only; a CompetitionOrTraining value not listed below throws.
        /// </summary>
        public static String GetToolTip(FlightFlownByMe.CompetitionOrTraining pCompetitionOrTraining) { return CompetitionOrTrainingToolTips[pCompetitionOrTraining]; }
        public static Icon GetIcon(this FlightFlownByMe.CompetitionOrTraining pCompetitionOrTraining) { return CompetitionOrTrainingIcons[pCompetitionOrTraining]; }


        /// <summary>
        /// Built on first use; the texts are not re-read afterwards.
        /// </summary>
        static private SortedList<FlightFlownByMe.CompetitionOrTraining, String> CompetitionOrTrainingToolTips
        {
            get
            {
                if (competitionOrTrainingToolTips == null)
                {
                    competitionOrTrainingToolTips = new SortedList<FlightFlownByMe.CompetitionOrTraining, string>();

                    competitionOrTrainingToolTips.Add(FlightFlownByMe.CompetitionOrTraining.Competition, MsgMgr.getMsg("030FlightCompetition"));
                    competitionOrTrainingToolTips.Add(FlightFlownByMe.CompetitionOrTraining.Training   , MsgMgr.getMsg("030FlightTraining"));
                }

                return competitionOrTrainingToolTips;
            }
        }
        /// <summary>
        /// Icon list keyed the same as CompetitionOrTrainingToolTips.
        /// </summary>
        static private SortedList<FlightFlownByMe.CompetitionOrTraining, Icon> CompetitionOrTrainingIcons
        {
            get
            {
                if (competitionOrTrainingIcons == null)
                {
                    competitionOrTrainingIcons = new SortedList<FlightFlownByMe.CompetitionOrTraining, Icon>();

                    competitionOrTrainingIcons.Add(FlightFlownByMe.CompetitionOrTraining.Competition, AppData.AppIcons.IconCompetition);
                    competitionOrTrainingIcons.Add(FlightFlownByMe.CompetitionOrTraining.Training   , AppData.AppIcons.IconTraining);
                }

                return competitionOrTrainingIcons;
            }
        }
        #endregion competition or training 
        //======================================================================================
        #region Flight Uploaded

        private static SortedList<FlightFlownByMe.Uploaded, String> flightUploadedToolTips;
        /// <summary>
        /// Three-state mapping: No, InProgress and Yes each have their own text and icon.
        /// </summary>
        private static SortedList<FlightFlownByMe.Uploaded, Icon  > flightUploadedIcons;

        /// <summary>
        /// Throws for any Uploaded value outside the three mapped ones.
        /// </summary>
        public static String GetToolTip(FlightFlownByMe.Uploaded pUploaded) { return FlightUploadedToolTips[pUploaded]; }
        public static Icon   GetIcon   (this FlightFlownByMe.Uploaded pUploaded) { return FlightUploadedIcons[pUploaded]; }


        /// <summary>
        /// Texts resolved once from MsgMgr at first lookup.
        /// </summary>
        static private SortedList<FlightFlownByMe.Uploaded, String> FlightUploadedToolTips
        {
            get
            {
                if (flightUploadedToolTips == null)
                {
                    flightUploadedToolTips = new SortedList<FlightFlownByMe.Uploaded, string>();

                    flightUploadedToolTips.Add(FlightFlownByMe.Uploaded.No        , MsgMgr.getMsg("030FlightUploadedNo"));
                    // InProgress has its own entry, so a flight in the middle of an upload
                    // resolves without throwing.
                    flightUploadedToolTips.Add(FlightFlownByMe.Uploaded.InProgress, MsgMgr.getMsg("030FlightUploadedInProgress"));
                    flightUploadedToolTips.Add(FlightFlownByMe.Uploaded.Yes       , MsgMgr.getMsg("030FlightUploadedYes"));
                }

                return flightUploadedToolTips;
            }
        }
        /// <summary>
        /// Same three keys as FlightUploadedToolTips; all three map to non-null icons.
        /// </summary>
        static private SortedList<FlightFlownByMe.Uploaded, Icon> FlightUploadedIcons
        {
            get
            {
                if (flightUploadedIcons == null)
                {
                    flightUploadedIcons = new SortedList<FlightFlownByMe.Uploaded, Icon>();

                    flightUploadedIcons.Add(FlightFlownByMe.Uploaded.No        , AppData.AppIcons.IconFlightUploadedNo);
                    flightUploadedIcons.Add(FlightFlownByMe.Uploaded.InProgress, AppData.AppIcons.IconFlightUploadedInProgress);
                    flightUploadedIcons.Add(FlightFlownByMe.Uploaded.Yes       , AppData.AppIcons.IconFlightUploadedYes);
                }

                return flightUploadedIcons;
            }
        }
        #endregion Flight Uploaded

        //======================================================================================
        #region Flight valid or disqualified

        private static SortedList<FlightFlownByUser.FlightResultSummary, String> flightValidOrDisqualifiedToolTips;
        /// <summary>
        /// Both lists hold only Valid and Disqualified.
        /// </summary>
        private static SortedList<FlightFlownByUser.FlightResultSummary, Icon> flightValidOrDisqualifiedIcons;

        /// <summary>
        /// Only Valid and Disqualified are mapped. Any other FlightResultSummary value throws here.
        /// </summary>
        public static String GetToolTip(FlightFlownByUser.FlightResultSummary pValidOrDisqualified) { return FlightValidOrDisqualifiedToolTips[pValidOrDisqualified]; }
        /// <summary>
        /// Extension form of the lookup. It has the same two keys as the tooltip list, so it throws
        /// for the same values that the documented GetToolTip throws for.
        /// </summary>
        public static Icon GetIcon(this FlightFlownByUser.FlightResultSummary pValidOrDisqualified) { return FlightValidOrDisqualifiedIcons[pValidOrDisqualified]; }


        /// <summary>
        /// Built on the first FlightResultSummary tooltip request.
        /// </summary>
        static private SortedList<FlightFlownByUser.FlightResultSummary, String> FlightValidOrDisqualifiedToolTips
        {
            get
            {
                if (flightValidOrDisqualifiedToolTips == null)
                {
                    flightValidOrDisqualifiedToolTips = new SortedList<FlightFlownByUser.FlightResultSummary, string>();

                    flightValidOrDisqualifiedToolTips.Add(FlightFlownByUser.FlightResultSummary.Valid       , MsgMgr.getMsg("030FlightResultValid"));
                    flightValidOrDisqualifiedToolTips.Add(FlightFlownByUser.FlightResultSummary.Disqualified, MsgMgr.getMsg("030FlightResultDisqualified"));
                }

                return flightValidOrDisqualifiedToolTips;
            }
        }
        /// <summary>
        /// Icons read from AppData.AppIcons once and reused.
        /// </summary>
        static private SortedList<FlightFlownByUser.FlightResultSummary, Icon> FlightValidOrDisqualifiedIcons
        {
            get
            {
                if (flightValidOrDisqualifiedIcons == null)
                {
                    flightValidOrDisqualifiedIcons = new SortedList<FlightFlownByUser.FlightResultSummary, Icon>();

                    flightValidOrDisqualifiedIcons.Add(FlightFlownByUser.FlightResultSummary.Valid, AppData.AppIcons.IconFlightValid);
                    flightValidOrDisqualifiedIcons.Add(FlightFlownByUser.FlightResultSummary.Disqualified, AppData.AppIcons.IconFlightDisqualified);
                }

                return flightValidOrDisqualifiedIcons;
            }
        }
        #endregion Flight valid or disqualified
        //======================================================================================
        #region Award
        private static SortedList<FlightFlownByUser.Award, String> awardToolTips;
        /// <summary>
        /// Default icon set for awards, keyed One through Eight plus None.
        /// </summary>
        private static SortedList<FlightFlownByUser.Award, Icon  > awardIcons;
        /// <summary>
        /// A second icon set for awards, filled from the _L icons of AppData.AppIcons. It has the
        /// same nine keys as awardIcons.
        /// </summary>
        private static SortedList<FlightFlownByUser.Award, Icon  > awardIcons_L;

        /// <summary>
        /// Returns an empty string for None and MsgMgr text for One to Eight.
        /// </summary>
        public static String GetToolTip(FlightFlownByUser.Award pAward) { return AwardToolTips[pAward]; }
        /// <summary>
        /// Not an extension method, so award.GetIcon() does not compile; call it as
        /// EnumMapping.GetIcon(award). It returns null for None.
        /// </summary>
        public static Icon   GetIcon   (FlightFlownByUser.Award pAward) { return AwardIcons[pAward]; }
        /// <summary>
        /// Same lookup as GetIcon but reads from the _L set. For example, Award.Three returns
        /// AppIcons.IconAward3_L, and None returns null.
        /// </summary>
        public static Icon   GetIcon_L (FlightFlownByUser.Award pAward) { return AwardIcons_L[pAward]; }

        /// <summary>
        /// Nine entries: eight awards with MsgMgr text and None with an empty string.
        /// </summary>
        static private SortedList<FlightFlownByUser.Award, String> AwardToolTips
        {
            get
            {
                if (awardToolTips == null)
                {
                    awardToolTips = new SortedList<FlightFlownByUser.Award, string>();

                    // Awards One to Eight each map to the message key with the matching digit.
                    awardToolTips.Add(FlightFlownByUser.Award.One, MsgMgr.getMsg("030Award1"));
                    awardToolTips.Add(FlightFlownByUser.Award.Two, MsgMgr.getMsg("030Award2"));
                    awardToolTips.Add(FlightFlownByUser.Award.Three, MsgMgr.getMsg("030Award3"));
                    awardToolTips.Add(FlightFlownByUser.Award.Four, MsgMgr.getMsg("030Award4"));
                    awardToolTips.Add(FlightFlownByUser.Award.Five, MsgMgr.getMsg("030Award5"));
                    awardToolTips.Add(FlightFlownByUser.Award.Six, MsgMgr.getMsg("030Award6"));
                    awardToolTips.Add(FlightFlownByUser.Award.Seven, MsgMgr.getMsg("030Award7"));
                    awardToolTips.Add(FlightFlownByUser.Award.Eight, MsgMgr.getMsg("030Award8"));

                    // This Add goes through the property, not the field. That works because
                    // awardToolTips was assigned above: the nested getter sees a non-null field
                    // and returns the same list, so None ends up in the same list as the other
                    // eight entries.
                    AwardToolTips.Add(FlightFlownByUser.Award.None , "");
                }

                return awardToolTips;
            }
        }

        /// <summary>
        /// Built on first use with the same nine keys as AwardToolTips.
        /// </summary>
        static private SortedList<FlightFlownByUser.Award, Icon> AwardIcons
        {
            get
            {
                if (awardIcons == null)
                {
                    awardIcons = new SortedList<FlightFlownByUser.Award, Icon>();

                    awardIcons.Add(FlightFlownByUser.Award.One, AppData.AppIcons.IconAward1);
                    awardIcons.Add(FlightFlownByUser.Award.Two, AppData.AppIcons.IconAward2);
                    awardIcons.Add(FlightFlownByUser.Award.Three, AppData.AppIcons.IconAward3);
                    awardIcons.Add(FlightFlownByUser.Award.Four, AppData.AppIcons.IconAward4);
                    awardIcons.Add(FlightFlownByUser.Award.Five, AppData.AppIcons.IconAward5);
                    awardIcons.Add(FlightFlownByUser.Award.Six, AppData.AppIcons.IconAward6);
                    awardIcons.Add(FlightFlownByUser.Award.Seven, AppData.AppIcons.IconAward7);
                    awardIcons.Add(FlightFlownByUser.Award.Eight, AppData.AppIcons.IconAward8);

                    // None maps to null, so callers of GetIcon get no icon for a flight without an
                    // award instead of an exception.
                    awardIcons.Add(FlightFlownByUser.Award.None, null);
                }

                return awardIcons;
            }
        }

        /// <summary>
        /// Built independently of AwardIcons. A key added to one of the two icon lists but not the
        /// other makes only the other lookup throw.
        /// </summary>
        static private SortedList<FlightFlownByUser.Award, Icon> AwardIcons_L
        {
            get
            {
                if (awardIcons_L == null)
                {
                    awardIcons_L = new SortedList<FlightFlownByUser.Award, Icon>();

                    // One to Eight map to the _L icon of the same number.
                    awardIcons_L.Add(FlightFlownByUser.Award.One, AppData.AppIcons.IconAward1_L);
                    awardIcons_L.Add(FlightFlownByUser.Award.Two, AppData.AppIcons.IconAward2_L);
                    awardIcons_L.Add(FlightFlownByUser.Award.Three, AppData.AppIcons.IconAward3_L);
                    awardIcons_L.Add(FlightFlownByUser.Award.Four, AppData.AppIcons.IconAward4_L);
                    awardIcons_L.Add(FlightFlownByUser.Award.Five, AppData.AppIcons.IconAward5_L);
                    awardIcons_L.Add(FlightFlownByUser.Award.Six, AppData.AppIcons.IconAward6_L);
                    awardIcons_L.Add(FlightFlownByUser.Award.Seven, AppData.AppIcons.IconAward7_L);
                    awardIcons_L.Add(FlightFlownByUser.Award.Eight, AppData.AppIcons.IconAward8_L);

                    // As in AwardIcons, None gives a null icon rather than a missing key.
                    awardIcons_L.Add(FlightFlownByUser.Award.None, null);
                }

                return awardIcons_L;
            }
        }
        #endregion Award
        //======================================================================================
        #region SeasonRank

        private static SortedList<SeasonRank.Rank, String> seasonRankToolTips;
        /// <summary>
        /// Twenty-one keys in each list: ranks One to Twenty plus None.
        /// </summary>
        private static SortedList<SeasonRank.Rank, Icon  > seasonRankIcons;

        /// <summary>
        /// Not an extension method; call it as EnumMapping.GetToolTip(rank). It returns an empty
        /// string for None.
        /// </summary>
        public static String GetToolTip(SeasonRank.Rank pRank) { return SeasonRankToolTips[pRank]; }
        /// <summary>
        /// Also not an extension method. It returns the _M icon for ranks One to Twenty and null
        /// for None.
        /// </summary>
        public static Icon   GetIcon   (SeasonRank.Rank pRank) { return SeasonRankIcons[pRank]; }


        /// <summary>
        /// Holds twenty MsgMgr texts plus the empty None entry, all fetched on the first rank
        /// tooltip lookup.
        /// </summary>
        static private SortedList<SeasonRank.Rank, String> SeasonRankToolTips
        {
            get
            {
                if (seasonRankToolTips == null)
                {
                    seasonRankToolTips = new SortedList<SeasonRank.Rank, string>();

                    // The message keys use two-digit numbers (01 to 20) that follow the enum
                    // member names, so a new rank needs both a new enum member and an entry here.
                    seasonRankToolTips.Add(SeasonRank.Rank.One     , MsgMgr.getMsg("030SeasonRank01"));
                    seasonRankToolTips.Add(SeasonRank.Rank.Two     , MsgMgr.getMsg("030SeasonRank02"));
                    seasonRankToolTips.Add(SeasonRank.Rank.Three   , MsgMgr.getMsg("030SeasonRank03"));
                    seasonRankToolTips.Add(SeasonRank.Rank.Four    , MsgMgr.getMsg("030SeasonRank04"));
                    seasonRankToolTips.Add(SeasonRank.Rank.Five    , MsgMgr.getMsg("030SeasonRank05"));
                    seasonRankToolTips.Add(SeasonRank.Rank.Six     , MsgMgr.getMsg("030SeasonRank06"));
                    seasonRankToolTips.Add(SeasonRank.Rank.Seven   , MsgMgr.getMsg("030SeasonRank07"));
                    seasonRankToolTips.Add(SeasonRank.Rank.Eight   , MsgMgr.getMsg("030SeasonRank08"));
                    seasonRankToolTips.Add(SeasonRank.Rank.Nine    , MsgMgr.getMsg("030SeasonRank09"));
                    seasonRankToolTips.Add(SeasonRank.Rank.Ten     , MsgMgr.getMsg("030SeasonRank10"));
                    seasonRankToolTips.Add(SeasonRank.Rank.Eleven  , MsgMgr.getMsg("030SeasonRank11"));
                    seasonRankToolTips.Add(SeasonRank.Rank.Twelve  , MsgMgr.getMsg("030SeasonRank12"));
                    seasonRankToolTips.Add(SeasonRank.Rank.Thirteen, MsgMgr.getMsg("030SeasonRank13"));
                    seasonRankToolTips.Add(SeasonRank.Rank.Fourteen, MsgMgr.getMsg("030SeasonRank14"));
                    seasonRankToolTips.Add(SeasonRank.Rank.Fifteen , MsgMgr.getMsg("030SeasonRank15"));
                    seasonRankToolTips.Add(SeasonRank.Rank.Sixteen , MsgMgr.getMsg("030SeasonRank16"));
                    seasonRankToolTips.Add(SeasonRank.Rank.Seventeen, MsgMgr.getMsg("030SeasonRank17"));
                    seasonRankToolTips.Add(SeasonRank.Rank.Eighteen, MsgMgr.getMsg("030SeasonRank18"));
                    seasonRankToolTips.Add(SeasonRank.Rank.Nineteen, MsgMgr.getMsg("030SeasonRank19"));
                    seasonRankToolTips.Add(SeasonRank.Rank.Twenty  , MsgMgr.getMsg("030SeasonRank20"));

                    // None gets an empty string so the lookup succeeds for an unranked entry and
                    // shows no text.
                    seasonRankToolTips.Add(SeasonRank.Rank.None, "");
                }

                return seasonRankToolTips;
            }
        }

        /// <summary>
        /// Same twenty-one keys as SeasonRankToolTips; all rank icons use the _M set.
        /// </summary>
        static private SortedList<SeasonRank.Rank, Icon> SeasonRankIcons
        {
            get
            {
                if (seasonRankIcons == null)
                {
                    seasonRankIcons = new SortedList<SeasonRank.Rank, Icon>();

                    // Each rank maps to the _M icon with its own two-digit number, for example
                    // Twelve to IconSeasonRank12_M.
                    seasonRankIcons.Add(SeasonRank.Rank.One     , AppData.AppIcons.IconSeasonRank01_M);
                    seasonRankIcons.Add(SeasonRank.Rank.Two     , AppData.AppIcons.IconSeasonRank02_M);
                    seasonRankIcons.Add(SeasonRank.Rank.Three   , AppData.AppIcons.IconSeasonRank03_M);
                    seasonRankIcons.Add(SeasonRank.Rank.Four    , AppData.AppIcons.IconSeasonRank04_M);
                    seasonRankIcons.Add(SeasonRank.Rank.Five    , AppData.AppIcons.IconSeasonRank05_M);
                    seasonRankIcons.Add(SeasonRank.Rank.Six     , AppData.AppIcons.IconSeasonRank06_M);
                    seasonRankIcons.Add(SeasonRank.Rank.Seven   , AppData.AppIcons.IconSeasonRank07_M);
                    seasonRankIcons.Add(SeasonRank.Rank.Eight   , AppData.AppIcons.IconSeasonRank08_M);
                    seasonRankIcons.Add(SeasonRank.Rank.Nine    , AppData.AppIcons.IconSeasonRank09_M);
                    seasonRankIcons.Add(SeasonRank.Rank.Ten     , AppData.AppIcons.IconSeasonRank10_M);
                    seasonRankIcons.Add(SeasonRank.Rank.Eleven  , AppData.AppIcons.IconSeasonRank11_M);
                    seasonRankIcons.Add(SeasonRank.Rank.Twelve  , AppData.AppIcons.IconSeasonRank12_M);
                    seasonRankIcons.Add(SeasonRank.Rank.Thirteen, AppData.AppIcons.IconSeasonRank13_M);
                    seasonRankIcons.Add(SeasonRank.Rank.Fourteen, AppData.AppIcons.IconSeasonRank14_M);
                    seasonRankIcons.Add(SeasonRank.Rank.Fifteen , AppData.AppIcons.IconSeasonRank15_M);
                    seasonRankIcons.Add(SeasonRank.Rank.Sixteen , AppData.AppIcons.IconSeasonRank16_M);
                    seasonRankIcons.Add(SeasonRank.Rank.Seventeen, AppData.AppIcons.IconSeasonRank17_M);
                    seasonRankIcons.Add(SeasonRank.Rank.Eighteen, AppData.AppIcons.IconSeasonRank18_M);
                    seasonRankIcons.Add(SeasonRank.Rank.Nineteen, AppData.AppIcons.IconSeasonRank19_M);
                    seasonRankIcons.Add(SeasonRank.Rank.Twenty  , AppData.AppIcons.IconSeasonRank20_M);

                    // A null value keeps None a valid key, so GetIcon(Rank.None) returns null and
                    // does not throw.
                    seasonRankIcons.Add(SeasonRank.Rank.None, null);
                }

                return seasonRankIcons;
            }
        }
        #endregion SeasonRank
        //======================================================================================
        #region FlightFlownBest.IsMyFlight

        private static SortedList<FlightFlownBest.IsMyFlight, String> isMyFlightToolTips;
        /// <summary>
        /// Yes and No are both keys, and only Yes maps to anything visible.
        /// </summary>
        private static SortedList<FlightFlownBest.IsMyFlight, Icon> isMyFlightIcons;

        /// <summary>
        /// Returns MsgMgr text for Yes and an empty string for No.
        /// </summary>
        public static String GetToolTip(FlightFlownBest.IsMyFlight pIsMyFlight) { return IsMyFlightToolTips[pIsMyFlight]; }
        /// <summary>
        /// Not an extension method; it returns IconMyFlight for Yes and null for No.
        /// </summary>
        public static Icon GetIcon(FlightFlownBest.IsMyFlight pIsMyFlight) { return IsMyFlightIcons[pIsMyFlight]; }

        /// <summary>
        /// The No entry exists so that lookups for other users' flights succeed without showing
        /// text.
        /// </summary>
        static private SortedList<FlightFlownBest.IsMyFlight, String> IsMyFlightToolTips
        {
            get
            {
                if (isMyFlightToolTips == null)
                {
                    isMyFlightToolTips = new SortedList<FlightFlownBest.IsMyFlight, string>();

                    isMyFlightToolTips.Add(FlightFlownBest.IsMyFlight.Yes, MsgMgr.getMsg("030IsMyFlight"));
                    isMyFlightToolTips.Add(FlightFlownBest.IsMyFlight.No, "");
                }

                return isMyFlightToolTips;
            }
        }
        /// <summary>
        /// Built on first use; No is stored with a null icon.
        /// </summary>
        static private SortedList<FlightFlownBest.IsMyFlight, Icon> IsMyFlightIcons
        {
            get
            {
                if (isMyFlightIcons == null)
                {
                    isMyFlightIcons = new SortedList<FlightFlownBest.IsMyFlight, Icon>();

                    // IconMyFlight is the same icon used for SeasonRank.IsMyRank.Yes below.
                    isMyFlightIcons.Add(FlightFlownBest.IsMyFlight.Yes, AppData.AppIcons.IconMyFlight);
                    isMyFlightIcons.Add(FlightFlownBest.IsMyFlight.No, null);
                }

                return isMyFlightIcons;
            }
        }
        #endregion FlightFlownBest.IsMyFlight
        //======================================================================================
        #region SeasonRank.IsMyRank

        private static SortedList<SeasonRank.IsMyRank, String> isMyRankToolTips;
        /// <summary>
        /// Mirrors the IsMyFlight pair, keyed by SeasonRank.IsMyRank instead.
        /// </summary>
        private static SortedList<SeasonRank.IsMyRank, Icon> isMyRankIcons;

        /// <summary>
        /// Both lookups are plain static methods. The enum type alone separates these overloads
        /// from the IsMyFlight ones.
        /// </summary>
        public static String GetToolTip(SeasonRank.IsMyRank pIsMyRank) { return IsMyRankToolTips[pIsMyRank]; }
        public static Icon GetIcon(SeasonRank.IsMyRank pIsMyRank) { return IsMyRankIcons[pIsMyRank]; }

        /// <summary>
        /// MsgMgr text for Yes, empty string for No, both read once.
        /// </summary>
        static private SortedList<SeasonRank.IsMyRank, String> IsMyRankToolTips
        {
            get
            {
                if (isMyRankToolTips == null)
                {
                    isMyRankToolTips = new SortedList<SeasonRank.IsMyRank, string>();

                    isMyRankToolTips.Add(SeasonRank.IsMyRank.Yes, MsgMgr.getMsg("030IsMyRank"));
                    isMyRankToolTips.Add(SeasonRank.IsMyRank.No, "");
                }

                return isMyRankToolTips;
            }
        }
        /// <summary>
        /// Built once, on the first IsMyRank icon lookup.
        /// </summary>
        static private SortedList<SeasonRank.IsMyRank, Icon> IsMyRankIcons
        {
            get
            {
                if (isMyRankIcons == null)
                {
                    isMyRankIcons = new SortedList<SeasonRank.IsMyRank, Icon>();

                    // This reuses IconMyFlight, so a ranking row and a flight row that belong to
                    // the user show the same marker.
                    isMyRankIcons.Add(SeasonRank.IsMyRank.Yes, AppData.AppIcons.IconMyFlight);
                    isMyRankIcons.Add(SeasonRank.IsMyRank.No, null);
                }

                return isMyRankIcons;
            }
        }
        #endregion
        //======================================================================================
        #region ComboBoxFilterIcons

        private static SortedList<ComboBoxUtils.Filter, Icon> comboBoxFilterIcons;

        /// <summary>
        /// Extension method on ComboBoxUtils.Filter. Only None has an entry, so any other Filter
        /// value throws KeyNotFoundException.
        /// </summary>
        public static Icon GetIcon(this ComboBoxUtils.Filter pFilter) { return ComboBoxFilterIcons[pFilter];  }

        /// <summary>
        /// One-entry list, built on the first filter icon lookup.
        /// </summary>
        static private SortedList<ComboBoxUtils.Filter, Icon> ComboBoxFilterIcons
        {
            get
            {
                if (comboBoxFilterIcons == null)
                {
                    comboBoxFilterIcons = new SortedList<ComboBoxUtils.Filter, Icon>();

                    // Filter.None maps to IconNoFilter, a real icon rather than null.
                    comboBoxFilterIcons.Add(ComboBoxUtils.Filter.None, AppData.AppIcons.IconNoFilter);
                }

                return comboBoxFilterIcons;
            }
        }
        #endregion ComboBoxFilterIcons
    }
}
