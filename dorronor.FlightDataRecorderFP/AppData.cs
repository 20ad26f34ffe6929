using System.Windows.Forms;

using sz.UI;
using sz.FSSimObjects;
using sz.Utils;
using sz.SimConnectUtils;
using static dorronor.FDRLibFP.Startup;

namespace dorronor.FlightDataRecorderFP
{    
	//static class with application informations
	static class AppData
	{
        #region local vars
        //references
        private static AppMsgMgr _appMsgMgr;
        private static AppFontMgr _appFontMgr;
        private static AppColorMgr _appColorMgr;   
        private static AppOptions _appOptions;

        //simulator
        private static FSSimObjList _FSSimObjList;
        private static SimConnectHandler _simConnectHandler;

        //flight data
        private static FlightDataRecorderFP _flightDataRecorder;
        private static FlightDataPlayerFP _fligtDataPlayer;

        private static string[] _programArgs;
        private static FDRStartMode _startMode;

        #endregion

        #region properties
        
    
        /// <summary>
        /// The manager properties have setters and are filled elsewhere; Options, the handler, the
        /// recorder and the player are set only by Initialize.
        /// </summary>
        internal static AppMsgMgr AppMsgMgr
        {
            get { return _appMsgMgr; }
            set { _appMsgMgr = value; }
        }
        internal static AppFontMgr AppFontMgr
        {
            get { return _appFontMgr; }
            set { _appFontMgr = value; }
        }
        internal static AppColorMgr AppColorMgr
        {
            get { return _appColorMgr; }
            set { _appColorMgr = value; }
        }
        internal static AppOptions Options
        {
            get { return _appOptions; }
        }
        internal static FSSimObjList FSSimObjList
        {
            get { return _FSSimObjList; }
            set { _FSSimObjList = value; }
        }
        
        internal static SimConnectHandler simConnectHandler
        {
            get { return _simConnectHandler; }
        }

        internal static FlightDataRecorderFP Recorder
        {
            get { return _flightDataRecorder; }
        }

        internal static FlightDataPlayerFP Player
        {
            get { return _fligtDataPlayer; }
        }

        internal static string[] ProgramArgs
        {
            get { return _programArgs; }
            set { _programArgs = value; }
        }

        internal static FDRStartMode ProgStartMode
        {
            get { return _startMode; }
            set { _startMode = value; }
        }
        #endregion   

        /// <summary>
        /// Until this runs, Options, simConnectHandler, Recorder and Player return null, and
        /// FormMainFPBase skips its event wiring when the handler is null.
        /// </summary>
        public static void Initialize()
        {
            //get Options
            _appOptions = new AppOptions();

            //Create Handler
            _simConnectHandler = new SimConnectHandler();

            //create Recorder
            _flightDataRecorder = new FlightDataRecorderFP();
            _fligtDataPlayer = new FlightDataPlayerFP();
        }        
    }   
}
