 #region Includes
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
//
using dorronor.Aerobatics;
using dorronor.AirshowPilotDataLib;
using sz.UI;
using sz.Utils;
 #endregion

namespace dorronor.AirshowPilot
{
  //---------------------------------------------------------------------------
  /// <summary>Util class to add item to combo boxes and draw the combo box items.</summary>
  internal static class ComboBoxUtils
  {
    #region Fields ---------------------------------------------------
    /// <summary>Font for drawing of combo box items</summary>
    public static Font FontForSize = new Font("Microsoft Sans Serif", 12.0f);
    /// <summary>Min size to draw combo box item</summary>
    public static int ClientSize_Width = 22 + SystemInformation.VerticalScrollBarWidth;
    #endregion Fields

    #region Nested Types ---------------------------------------------------
    /// <summary>
    /// Option for Workbench.comboBoxEventSeasonFilter and Workbench.comboBoxFlightSeasonFilter.
    /// Cannot have the style SzUtils.SzValueDescr<int> because SzValueDescr<T>::Equals(object)
    /// is not implemented. Thus ComboBox::items.Contains(SzValueDescr<int>.Zero) returns true
    /// even when ComboBox::items does not contain SzValueDescr<int>.Zero
    /// </summary>
    public enum Filter { None };
    #endregion

    #region Public Methods ---------------------------------------------------
    //------------------------------------------------------------------------
    /// <summary>
    /// Create array of T and System.Enum.
    /// Purpose: for combo box items that consist of both an enum T and a filter enum Filter.
    /// </summary>
    /// <typeparam name="T">enum of type T</typeparam>
    /// <param name="pAddNoFilter">true = add <c> enum Filter </c> </param>
    /// <param name="pAdditionalValues"></param>
    /// <returns></returns>
    public static Enum[] GetFilter<T>(bool pAddNoFilter, params Enum[] pAdditionalValues)
    {
      // T has no enum constraint, so this is checked at runtime before any list is built.
      if (!typeof(T).IsEnum)
        throw new InvalidCastException(typeof(T).Name + " is not an enum type");
      // --
      List<Enum> allEnums = new List<Enum>();
      //
      if (pAddNoFilter)
        allEnums.Add(Filter.None);
      //
      foreach (T enumValue in Enum.GetValues(typeof(T)))
        allEnums.Add(enumValue as Enum);
      //
      foreach (Enum value in pAdditionalValues)
        allEnums.Add(value);
      //
      return allEnums.ToArray();
    }
    //------------------------------------------------------------------------
    /// <summary>Compares input parameter pSelectedItem with Enum.GetValues(typeof(T))</summary>
    public static bool IsFilter<T>(object pSelectedItem)
    {
      // Only the exact type matches, so a null item, Filter.None or an enum of another type gives
      // false.
      return (pSelectedItem != null && pSelectedItem.GetType() == typeof(T));
    }
    //------------------------------------------------------------------------
    /// <summary>Returns input parameter pSelectedItem interpreted as type T</summary>
    public static T GetFilterValue<T>(object pSelectedItem)
    {
      // This is an unboxing cast, so it throws when the item is not a T. Check with IsFilter<T>
      // first.
      return (T)pSelectedItem;
    }
    //------------------------------------------------------------------------
    /// <summary>Distinct sorted list of all FlightEventOnOffline.DateTimeOrig.Year</summary>
    public static SzValueDescr<int>[] GetAllEventSeasons(IEnumerable<FlightEventOnOffline> pAllEvents, bool pAddNoFilter)
    {
      // 0 is the "all seasons" entry; no event year is 0, so it never collides with a real season.
      // The years below are distinct and ascending: events in 2019, 2017 and 2019 give 2017, 2019.
      SzValueDescr<int>[] result = pAddNoFilter ? new[] { new SzValueDescr<int>(0, MsgMgr.getMsg("090AllSeasons")) } : new SzValueDescr<int>[0];
      //
      int[] allEventYears = pAllEvents.Select((evnt) => { return evnt.DateTimeOrig.Year; }).Distinct().OrderBy((year) => { return year; }).ToArray();
      SzValueDescr<int>[] convertedYears = allEventYears.Select((year) => { return new SzValueDescr<int>(year); }).ToArray();
      //
      return result.Concat(convertedYears).ToArray();
    }
    //------------------------------------------------------------------------
    /// <summary>
    /// Sorted list of all years from the first season up to the current year.
    /// The first season is the earlier of the configured first season and the oldest FlightEventOnOffline.DateTimeOrig.Year.
    /// </summary>
    public static SzValueDescr<int>[] GetAllEventSeasonsOnline(IEnumerable<FlightEventOnOffline> pAllEvents, bool pAddNoFilter)
    {
      List<SzValueDescr<int>> result = new List<SzValueDescr<int>>();
      //
      if (pAddNoFilter)
        result.Add(new SzValueDescr<int>(0, MsgMgr.getMsg("090AllSeasons")));
      //
      FlightEventOnOffline[] evntArray = pAllEvents.OfType<FlightEventOnOffline>().ToArray();
      int firstSeasonYear = Properties.Settings.Default.FirstSeason;
      // With no events the range starts at the configured first season. Enumerable.Min would throw
      // on an empty sequence, hence the length check.
      if (evntArray.Length > 0)
      {
        int minYear = evntArray.Select((evnt) => { return evnt.DateTimeOrig.Year; }).Min();
        firstSeasonYear = Math.Min(firstSeasonYear, minYear);
      }
      // --
      int currentYear = Math.Max(firstSeasonYear, DateTime.Today.Year);
      // The upper bound is never below firstSeasonYear, so the list always holds at least one
      // year. This holds even when the configured first season lies in the future.
      for (int year = firstSeasonYear; year <= currentYear; year++)
        result.Add(new SzValueDescr<int>(year));
      // -- 
      return result.ToArray();
    }
    //------------------------------------------------------------------------
    /// <summary>Draw icons in combo boxes.</summary>
    public static void DrawIconItem(Object pObjectToDraw, DrawItemEventArgs e)
    {
      // The background is drawn before the null check, so an empty entry is still cleared and
      // highlighted.
      e.DrawBackground();
      if (pObjectToDraw == null)
        return;
      // --
      Icon icon = null;
      // Types are compared exactly and each check is independent. An item matching none of them
      // draws only the background, with no text.
      if (pObjectToDraw.GetType() == typeof(FlightEventBase.OpenOrClosed))
        icon = ((FlightEventBase.OpenOrClosed)pObjectToDraw).GetIcon();
      // --
      if (pObjectToDraw.GetType() == typeof(FlightEventOnOffline.EventStatus))
        icon = ((FlightEventOnOffline.EventStatus)pObjectToDraw).GetIcon();
      // --
      if (pObjectToDraw.GetType() == typeof(FlightEventBase.IsNewStatus))
        icon = ((FlightEventBase.IsNewStatus)pObjectToDraw).GetIcon();
      // --
      if (pObjectToDraw.GetType() == typeof(AeroFigures.Category))
        icon = ((AeroFigures.Category)pObjectToDraw).GetIcon();
      // --
      if (pObjectToDraw.GetType() == typeof(FlightEventOnOffline.OnOffline))
        icon = ((FlightEventOnOffline.OnOffline)pObjectToDraw).GetIcon();
      // --
      if (pObjectToDraw.GetType() == typeof(FlightFlownBase.FlightLogDirExist))
        icon = ((FlightFlownBase.FlightLogDirExist)pObjectToDraw).GetIcon();
      // --
      if (pObjectToDraw.GetType() == typeof(FlightFlownByMe.CompetitionOrTraining))
        icon = ((FlightFlownByMe.CompetitionOrTraining)pObjectToDraw).GetIcon();
      // --
      if (pObjectToDraw.GetType() == typeof(Filter))
        icon = ((Filter)pObjectToDraw).GetIcon();
      // --
      if (pObjectToDraw.GetType() == typeof(FlightFlownByUser.FlightResultSummary))
        icon = ((FlightFlownByUser.FlightResultSummary)pObjectToDraw).GetIcon();
      // --
      if (pObjectToDraw.GetType() == typeof(FlightFlownByMe.Uploaded))
        icon = ((FlightFlownByMe.Uploaded)pObjectToDraw).GetIcon();
      // --
      if (icon != null)
      {
        // The icon is inset 4 px and centred vertically; a row of height 20 with a 16 px icon
        // gives a Y offset of 2. The offset is clamped at 0, so an icon taller than the row starts
        // at the top.
        Rectangle rect = e.Bounds;
        rect.X += 4;
        rect.Y += Math.Max((e.Bounds.Height - icon.Height) / 2, 0);
        // --
        e.Graphics.DrawIconUnstretched(icon, rect);
      }
    }
    #endregion Public Methods
  }
}
