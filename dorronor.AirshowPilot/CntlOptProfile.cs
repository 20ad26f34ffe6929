/*
 * A Windows Forms options page that edits the shared AppData.AppOptions through data bindings, in
 * three sections: profile (user name, home base airport, program mode), offline event settings and
 * online settings. The constructor fills the combo box sources first, then adds the bindings, then
 * sets the register button state. It subscribes to option changes so the button and an info
 * message follow the options. Registering sends the bound user name to the web database access and
 * stores the returned id in the options. Choosing a home base goes through a dialog created on
 * first use, whose selection is written back to the options.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using sz.Utils;
using sz.UI;

namespace dorronor.AirshowPilot {
    // =======================================================
    // CntlOptionsProfile
    // =======================================================
    internal partial class CntlOptProfile : CntlBase {

        public CntlOptProfile() {
            InitializeComponent();

            // Caps typed input at 30 characters; IsRegisterUserAllowed needs more than 3 after
            // trimming, so registration is possible for names of 4 to 30 characters.
            textBoxUserName.MaxLength = 30;

            tableProfile.BackColor = ColorMgr.getColor(ColorMgr.ColorType.Options);
            tableOffline.BackColor = ColorMgr.getColor(ColorMgr.ColorType.Options);
            tableOnline.BackColor = ColorMgr.getColor(ColorMgr.ColorType.Options);

            // Order matters: the SelectedValue bindings need DataSource and ValueMember in place
            // to map option values to items, and the button state reads options that must already
            // be bound.
            SetupDataSources();
            SetDataBindings();
            SetButtonsEnabled();

            // This handler is added to the shared AppOptions and is never removed, so the options
            // keep a reference to this control.
            AppData.AppOptions.PropertyChanged += new PropertyChangedEventHandler(AppOptions_PropertyChanged);
        }

        /// <summary>
        /// Each panel has Padding 1 around a table colored as Options, so this base color shows as
        /// a one-pixel frame around each section.
        /// </summary>
        protected override void OnBaseColorChanged(EventArgs e) {
            base.OnBaseColorChanged(e);
            panelProfile.BackColor = ApBaseColor;
            panelOffline.BackColor = ApBaseColor;
            panelOnline.BackColor = ApBaseColor;
        }

        // -------------------------------------------------------
        private void SetupDataSources() {
            // Each entry pairs an enum value with localized text; the combo shows Text and the
            // binding writes Value into ModeOnOffline.
            SzValueDescr<AppOptions.ProgModeOnOffline>[] progModeArr = {
                new SzValueDescr<AppOptions.ProgModeOnOffline>(AppOptions.ProgModeOnOffline.Offline, MsgMgr.getMsg("420ProgramModeOffline")),
                new SzValueDescr<AppOptions.ProgModeOnOffline>(AppOptions.ProgModeOnOffline.Online, MsgMgr.getMsg("420ProgramModeOnline")),
                new SzValueDescr<AppOptions.ProgModeOnOffline>(AppOptions.ProgModeOnOffline.OnOffline, MsgMgr.getMsg("420ProgramModeOnOffline")),
            };
            comboBoxProgMode.DataSource = progModeArr;
            comboBoxProgMode.DisplayMember = "Text";
            comboBoxProgMode.ValueMember = "Value";

            // comboBoxOfflineDayOfWeek
            SzValueDescr<DayOfWeek>[] dowArr = SzValueDescr<DayOfWeek>.GetAllEnumDescr();
            // Names each weekday by scanning forward from today until a date falls on that weekday
            // and formatting it with "dddd"; e.g. if today is Wednesday, Monday is found at idx 5.
            foreach ( SzValueDescr<DayOfWeek> vd in dowArr ) {
                for ( int idx = 0; idx < dowArr.Length; idx++ ) {
                    DateTime dt = DateTime.Today.AddDays(idx);
                    if ( dt.DayOfWeek == vd.Value ) {
                        vd.Text = dt.ToString("dddd");
                        break;
                    }
                }
            }
            comboBoxOfflineDayOfWeek.DataSource = dowArr;
            comboBoxOfflineDayOfWeek.DisplayMember = "Text";
            comboBoxOfflineDayOfWeek.ValueMember = "Value";
        }

        // -------------------------------------------------------
        void AppOptions_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Runs on every option change so the button always reflects the current name and
            // registration state.
            SetButtonsEnabled();

            // The info is shown only when IsModeOnlineSet is the property that changed and is now
            // true; any other change hides whatever message is visible.
            if ( e.PropertyName == "IsModeOnlineSet" && AppData.AppOptions.IsModeOnlineSet ) {
                ShowMessage(MsgMgr.getMsg("420InfoOnlineModeSet"), MessageBoxIcon.Asterisk);
            } else {
                HideMessage();
            }
        }

        // -------------------------------------------------------
        private void SetButtonsEnabled() {
            buttonRegisterUser.Enabled = IsRegisterUserAllowed;
        }

        // -------------------------------------------------------
        private void SetDataBindings() {
            // Home base airport
            Binding b = new Binding("Text", AppData.AppOptions, "HomeRefPoint", true, DataSourceUpdateMode.Never);
            // Display only: Never writes back, and formatting is enabled so bindRefPoint_Format
            // turns the ref point into readable text.
            b.Format += new ConvertEventHandler(bindRefPoint_Format);
            textBoxHomeBase.DataBindings.Add(b);

            // Mode
            comboBoxProgMode.DataBindings.Add("SelectedValue", AppData.AppOptions, "ModeOnOffline", false, DataSourceUpdateMode.OnPropertyChanged);

            // One-way Enabled bindings grey out the offline or online section when the chosen mode
            // excludes it.
            tableOffline.DataBindings.Add("Enabled", AppData.AppOptions, "IsModeOfflineSet", false, DataSourceUpdateMode.Never);
            numNrWeeks.DataBindings.Add("Value", AppData.AppOptions, "NrFutureWeeksOfflineEvents", false, DataSourceUpdateMode.OnPropertyChanged);
            comboBoxOfflineDayOfWeek.DataBindings.Add("SelectedValue", AppData.AppOptions, "DayOfWeekForOfflineEvents", false, DataSourceUpdateMode.OnPropertyChanged);
            timeOfDayPicker.DataBindings.Add("Value", AppData.AppOptions, "TimeOfDayForOfflineEvents", false, DataSourceUpdateMode.OnPropertyChanged);

            tableOnline.DataBindings.Add("Enabled", AppData.AppOptions, "IsModeOnlineSet", false, DataSourceUpdateMode.Never);
            // OnValidation writes UserName only when the box validates, which is why the register
            // click forces a write.
            textBoxUserName.DataBindings.Add("Text", AppData.AppOptions, "UserName", false, DataSourceUpdateMode.OnValidation);
            // Once a user id is registered, the name becomes read only and the check box shows the
            // registered state.
            textBoxUserName.DataBindings.Add("ReadOnly", AppData.AppOptions, "IsUserIdRegistered", false, DataSourceUpdateMode.Never);
            checkBoxUserRegistered.DataBindings.Add("Checked", AppData.AppOptions, "IsUserIdRegistered", false, DataSourceUpdateMode.Never);
            checkBoxAskBeforeUsingInternet.DataBindings.Add("Checked", AppData.AppOptions, "AskBeforeUsingInternet", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        // -------------------------------------------------------
        private void bindRefPoint_Format(object sender, ConvertEventArgs e) {
            // Only conversions to string are handled; other target types, a null value or a value
            // that is not an SzRefPointExt pass through unchanged.
            if ( e.DesiredType != typeof(string) ) {
                return;
            }
            SzRefPointExt rp = e.Value as SzRefPointExt;
            if ( rp == null ) {
                return;
            }
            e.Value = MsgMgr.getMsg("420HomeBaseAirportDisplay", rp.AirportName, rp.Icao, rp.RunwayId);
        }
        
        // -------------------------------------------------------
        private void buttonRegisterUser_Click(object sender, EventArgs e) {
            // DataBindings[0] is the Text binding because it is added first in SetDataBindings;
            // changing that order breaks this write.
            if ( textBoxUserName.Focused ) {    // make sure, userName is set for DataBindings
                textBoxUserName.DataBindings[0].WriteValue();
            }
            // Rechecked after the write, since the typed name may be too short or already
            // registered; the button is then refreshed.
            if ( !IsRegisterUserAllowed ) {
                SetButtonsEnabled();
                return;
            }
            int userId;
            // The cursor is restored after the try/catch, so it comes back both on success and on
            // a caught exception.
            Cursor currCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try {
                WebDbAccess.RegisterUserRc rc = AppData.WebDbAccess.RegisterUser(AppData.AppOptions.UserName, out userId);
                switch ( rc ) {
                    case WebDbAccess.RegisterUserRc.UserNameRegistered:
                        AppData.AppOptions.UserId = userId;
                        ShowMessage(MsgMgr.getMsg("420SuccessRegisterUser", AppData.AppOptions.UserName, AppData.AppOptions.UserId), MessageBoxIcon.Asterisk);
                        break;
                    case WebDbAccess.RegisterUserRc.UserNameAlreadyExists:
                        ShowMessage(MsgMgr.getMsg("420ErrorRegisterUserDuplicate", AppData.AppOptions.UserName), MessageBoxIcon.Error);
                        break;
                    // No message here; no id is stored and the user may try again.
                    case WebDbAccess.RegisterUserRc.InternetUsageDenied:
                        // AppData becomes aware of user prompt, no need for a message here
                        break;
                }
            } catch ( Exception ex ) {
                ShowMessage(MsgMgr.getMsg("420ErrorRegisterUser", ex.Message), MessageBoxIcon.Error);
            }
            Cursor.Current = currCursor;
        }

        private void buttonGoToHomeBase_Click(object sender, EventArgs e) {
            // The same dialog instance is reused; the current home base is set as its start value
            // each time, and only OK writes the selection back.
            DialogHomeBase.InitialRefPoint = AppData.AppOptions.HomeRefPoint;
            DialogResult rc = DialogHomeBase.ShowDialog();
            if ( rc == DialogResult.OK ) {
                AppData.AppOptions.HomeRefPoint = DialogHomeBase.SelectedRefPointExt;
            }
        }

        // -------------------------------------------------------
        private bool IsRegisterUserAllowed {
            get {
                // E.g. "  abc " trims to 3 characters and is refused, while "abcd" is allowed.
                return !AppData.AppOptions.IsUserIdRegistered && !string.IsNullOrEmpty(AppData.AppOptions.UserName) && AppData.AppOptions.UserName.Trim().Length > 3;
            }
        }

        // -------------------------------------------------------
        /// <summary>
        /// Dialog to select home base airport
        /// </summary>
        private DiaRefPoint DialogHomeBase {
            get {
                // Created on first access and kept in dialogHomeBase for later openings.
                if ( dialogHomeBase == null ) {
                    dialogHomeBase = new DiaRefPoint();
                }
                return dialogHomeBase;
            }
        }
        private DiaRefPoint dialogHomeBase;
    }

}
