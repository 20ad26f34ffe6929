 /*
  * Stores the user's training flights, flight events, season rankings and options as one object
  * graph that is saved and loaded whole with BinaryFormatter. The plain List fields are what gets
  * serialized, while the BindingList wrappers over them are marked non-serialized and built lazily
  * by the properties, so after loading they are rebuilt around the loaded lists. Season rankings
  * and options are also created on first access, so a file that stored them as null still yields
  * usable objects.
  */
 #region Includes
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
//
using dorronor.AirshowPilotDataLib;
using dorronor.Aerobatics;
using dorronor.FDRLibFP;
 #endregion

namespace dorronor.AirshowPilot
{
  //---------------------------------------------------------------------------
  /// <summary>
  /// Holds recorded flights of the user.
  /// </summary>
  [Serializable()]
  class UserData
  {
    #region Fields ---------------------------------------------------
    /// <summary>
    /// Wraps trainingListInner rather than copying it, so adding or removing through the binding
    /// list changes the list that gets serialized.
    /// </summary>
    [NonSerialized()]
    private BindingList<FlightEventTraining> trainingListBind = null;
    [NonSerialized()]
    private BindingList<FlightEventOnOffline> eventListBind = null;
    //
    private List<FlightEventTraining> trainingListInner = new List<FlightEventTraining>();
    private List<FlightEventOnOffline> eventListInner = new List<FlightEventOnOffline>();
    /// <summary>
    /// Starts as null and is saved as null unless SeasonRankings was read before saving.
    /// </summary>
    private List<SeasonRanking> seasonRankings = null;
    //
    private AppOptions appOptions = null;
    #endregion Fields

    #region Public Methods ---------------------------------------------------
    //------------------------------------------------------------------------
    /// <summary>
    /// Read from disk. 
    /// Throws a <c> SerializationException </c> when the file is of a version that is incompatible with the present implementation. 
    /// </summary>
    /// <param name="pFileName"> path and/or file to read from its source </param>
    /// <returns>object of class <c>UserData</c></returns>
    public static UserData LoadUserData(string pFileName)
    {
      FileStream loadStream = null;
      UserData userData = null;
      //
      try
      {
        // A missing file is not an error: the method then returns null, as it also does when the
        // stored object is not a UserData, so callers must handle a null result.
        if (File.Exists(pFileName))
        {
          loadStream = new FileStream(pFileName, FileMode.Open, FileAccess.Read);
          BinaryFormatter b = new BinaryFormatter();
          userData = b.Deserialize(loadStream) as UserData;
        }
      }
      catch (Exception e)
      {
        throw e;
      }
      finally
      {
        if (loadStream != null)
          loadStream.Close();
      }
      // --
      return userData;
    }
    //------------------------------------------------------------------------
    /// <summary> Write to disk. </summary>
    /// <param name="pFileName"> path and/or file to write to </param>
    public static void SaveUserData(string pFileName, UserData pUserData)
    {
      // With a null object nothing is written and any existing file is left as it was.
      if (pUserData == null)
        return;
      // --
      FileStream saveStream = null;
      try
      {
        // FileMode.Create replaces any existing file, and FileShare.None keeps other handles from
        // opening it while it is written.
        saveStream = new FileStream(pFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
        BinaryFormatter b = new BinaryFormatter();
        b.Serialize(saveStream, pUserData);
      }
      catch (Exception e)
      {
        throw e;
      }
      finally
      {
        if (saveStream != null)
        {
          saveStream.Close();
          saveStream.Dispose();
        }
      }
    }
    #endregion Public Methods

    #region Properties ---------------------------------------------------
    //------------------------------------------------------------------------
    public BindingList<FlightEventTraining> TrainingList
    {
      get
      {
        // This null check is needed after loading, because BinaryFormatter restores non-serialized
        // fields as null and runs neither constructors nor field initializers.
        if (trainingListBind == null)
          trainingListBind = new BindingList<FlightEventTraining>(trainingListInner);
        // --
        return trainingListBind;
      }
    }
    //------------------------------------------------------------------------
    public BindingList<FlightEventOnOffline> EventList
    {
      get
      {
        if (eventListBind == null)
          eventListBind = new BindingList<FlightEventOnOffline>(eventListInner);
        // --
        return eventListBind;
      }
    }
    //------------------------------------------------------------------------
    public List<SeasonRanking> SeasonRankings
    {
      get
      {
        if (seasonRankings == null)
          seasonRankings = new List<SeasonRanking>();
        // --
        return seasonRankings;
      }
    }
    //------------------------------------------------------------------------
    public AppOptions AppOptions
    {
      get
      {
        // Creates default options when none were stored, so this property never returns null.
        if (appOptions == null)
          appOptions = new AppOptions();
        // --
        return appOptions;
      }
    }
    #endregion Properties
  }
}
