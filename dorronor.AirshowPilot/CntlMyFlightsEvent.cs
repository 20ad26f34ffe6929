/*
 * Extends the shared my-flights list control with three event filters (upload state, figure
 * category, competition or training) and an upload action for online events. FillFilter loads the
 * filter choices, FilteredFlights chains the three Apply predicates after the base filtering, and
 * FilterCombos adds these combos to the base set. SetButtonsEnabled derives visibility and enabled
 * state from the current event and the grid selection, and runs again when a flight's UploadFlag
 * changes. The upload click checks the user, then UploadFlightCore asks the server whether the
 * event is still open before starting the upload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using dorronor.AirshowPilotDataLib;
using sz.UI;

namespace dorronor.AirshowPilot
{
   partial class CntlMyFlightsEvent : CntlMyFlightsBase
   {
      public CntlMyFlightsEvent( )
      {
         InitializeComponent();

         // Selects the grid's column layout for this control's flight list.
         dataGridView.ApColumnSequence = ApDataGridViewBase.ColumnSequenceType.MyFlightEvent;

         // The hosted ComboBox of each tool-strip item gets this control's BindingContext, which
         // the DataSource lists assigned in FillFilter bind through.
         comboBoxFilterUpload.ComboBox.BindingContext = BindingContext;
         comboBoxFilterCategory.ComboBox.BindingContext = BindingContext;
         comboBoxFilterCompetition.ComboBox.BindingContext = BindingContext;
      }

      protected override void FillFilter( )
      {
         base.FillFilter();

         // The base fills its own filters first; each combo here gets a choice list built from its
         // enum type.
         comboBoxFilterUpload.ComboBox.DataSource = ComboBoxUtils.GetFilter<FlightFlownByMe.Uploaded>( true );
         comboBoxFilterCategory.ComboBox.DataSource = ComboBoxUtils.GetFilter<dorronor.Aerobatics.AeroFigures.Category>( true );
         comboBoxFilterCompetition.ComboBox.DataSource = ComboBoxUtils.GetFilter<FlightFlownByMe.CompetitionOrTraining>( true );
      }

      private bool ApplyFilterCategory( FlightFlownByMe pFlight )
      {
         ApToolStripComboBoxForIcons lComboBox = comboBoxFilterCategory;
         bool lResult = true;

         // With no filter chosen every flight passes; otherwise only flights whose FigureCategory
         // equals the chosen value pass.
         if ( lComboBox.IsFilter<dorronor.Aerobatics.AeroFigures.Category>() )
         {
            lResult = pFlight.FigureCategory == lComboBox.GetFilterValue<dorronor.Aerobatics.AeroFigures.Category>();
         }
         return lResult;
      }

      private bool ApplyFilterCompetition( FlightFlownByMe pFlight )
      {
         ApToolStripComboBoxForIcons lComboBox = comboBoxFilterCompetition;
         bool lResult = true;

         // Same rule as the category filter, compared against CompetitionFlag.
         if ( lComboBox.IsFilter<dorronor.AirshowPilotDataLib.FlightFlownByMe.CompetitionOrTraining>() )
         {
            lResult = pFlight.CompetitionFlag == lComboBox.GetFilterValue<dorronor.AirshowPilotDataLib.FlightFlownByMe.CompetitionOrTraining>();
         }
         return lResult;
      }

      private bool ApplyFilterUpload( FlightFlownByMe pFlight )
      {
         ApToolStripComboBoxForIcons lComboBox = comboBoxFilterUpload;
         bool lResult = true;

         // Same rule again, compared against UploadFlag.
         if ( lComboBox.IsFilter<dorronor.AirshowPilotDataLib.FlightFlownByMe.Uploaded>() )
         {
            lResult = pFlight.UploadFlag == lComboBox.GetFilterValue<dorronor.AirshowPilotDataLib.FlightFlownByMe.Uploaded>();
         }
         return lResult;
      }

      protected override void MyFlights_ListChanged( object sender, ListChangedEventArgs e )
      {
         base.MyFlights_ListChanged( sender, e );

         // Handles only changes from the current event's list. A whole-item change (null
         // descriptor) or a change to UploadFlag refreshes the buttons, because upload eligibility
         // depends on UploadFlag.
         if ( sender == CurrEventBase.MyFlights )
         {
            switch ( e.ListChangedType )
            {
               case ListChangedType.ItemChanged:
                  if ( e.PropertyDescriptor == null || e.PropertyDescriptor.Name == "UploadFlag" )
                  {
                     SetButtonsEnabled();
                  }
                  break;
            }
         }
      }

      protected override void SetButtonsEnabled( )
      {
         base.SetButtonsEnabled();

         FlightFlownByMe[] lFlights = dataGridView.GetSelectedObjects<FlightFlownByMe>();

         comboBoxFilterCategory.Enabled = CurrEventBase.MyFlights.Count > 0;
         comboBoxFilterCompetition.Enabled = CurrEventBase.MyFlights.Count > 0;

         // In an open online event, delete-log stays enabled only if the base enabled it and no
         // selected flight is a competition flight.
         if ( CurrEvent.IsOnline && CurrEvent.IsOpen)
         {
            buttonDeleteLog.Enabled = buttonDeleteLog.Enabled && (lFlights.Any( ( flt ) => flt.IsCompetition ) == false);
         }

         // A null or offline event hides both the upload button and the upload filter, and their
         // enabled state is left unchanged.
         bool lUploadVisible = CurrEvent != null && CurrEvent.IsOnline;
         buttonUploadFlight.Visible = lUploadVisible;
         comboBoxFilterUpload.Visible = lUploadVisible;
         if ( lUploadVisible )
         {
            buttonUploadFlight.Enabled = IsUploadFlightAllowed;
            comboBoxFilterUpload.Enabled = (CurrEventBase.MyFlights.Count > 0) && CurrEvent.IsOnline;
         }

      }

      private void buttonUploadFlight_Click( object sender, EventArgs e )
      {
         // Checked again at click time, since the selection or event state may have changed after
         // the button was enabled.
         if ( !IsUploadFlightAllowed )
         {
            return;
         }

         // A missing user name or an unregistered id disables the button and reports an error
         // before any internet usage group is opened.
         if ( string.IsNullOrEmpty( AppData.AppOptions.UserName ) || !AppData.AppOptions.IsUserIdRegistered )
         {
            buttonUploadFlight.Enabled = false;
            ShowMessage( sz.UI.MsgMgr.getMsg( "221UploadNoUser" ), MessageBoxIcon.Error );
            return;
         }
         // Exceptions from UploadFlightCore become an error message, so FinishInternetUsageGroup
         // runs after both success and a caught failure.
         AppData.WebDbAccess.BeginInternetUsageGroup();
         try
         {
            UploadFlightCore();
         }
         catch ( Exception ex )
         {
            ShowMessage( sz.UI.MsgMgr.getMsg( "221UploadFlightError", ex.Message ), MessageBoxIcon.Error );
         }
         AppData.WebDbAccess.FinishInternetUsageGroup();
      }

      private void UploadFlightCore( )
      {
         FlightEventOnline lEvent = CurrEventBase as FlightEventOnline;
         // A null answer ends the upload silently; false marks the event closed and refreshes the
         // buttons, which turns the upload off.
         bool? lIsOpen = AppData.WebDbAccess.CheckEventOpen( lEvent );
         if ( !lIsOpen.HasValue )
         {
            return;
         }
         if ( lIsOpen.Value == false )
         {
            ShowMessage( sz.UI.MsgMgr.getMsg( "221UploadEventClosed" ), MessageBoxIcon.Error );
            lEvent.IsClosedSet = true;
            SetButtonsEnabled();
            return;
         }

         // Reached only when IsUploadFlightAllowed holds, so exactly one flight is selected.
         FlightFlownByMe lFlight = dataGridView.GetSelectedObject<FlightFlownByMe>();
         AppData.WebDbAccess.UploadFlightAsync( lEvent, lFlight, AppData.AppOptions.UserName, AppData.AppOptions.UserId );
      }

      #region Props

      [Browsable( false )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
      public FlightEventOnOffline CurrEvent
      {
         // The as-cast yields null when the base event is of another type.
         get { return CurrEventBase as FlightEventOnOffline; }
         set { CurrEventBase = value; }
      }

      protected override IEnumerable<FlightFlownByMe> FilteredFlights
      {
         get
         {
            // A flight must pass the base filter and then all three predicates, which are
            // evaluated lazily while the result is enumerated.
            return base.FilteredFlights
                       .Where( ( flt ) => ApplyFilterCategory( flt ) )
                       .Where( ( flt ) => ApplyFilterCompetition( flt ) )
                       .Where( ( flt ) => ApplyFilterUpload( flt ) );
         }
      }

      protected override ApToolStripComboBox[] FilterCombos
      {
         get
         {
            ApToolStripComboBox[] lCombos = new ApToolStripComboBox[] { comboBoxFilterUpload, comboBoxFilterCategory, comboBoxFilterCompetition };
            // These combos are appended after the base class's combos.
            return base.FilterCombos.Concat( lCombos ).ToArray();
         }
      }

      private bool IsUploadFlightAllowed
      {
         get
         {
            FlightFlownByMe[] lFlights = dataGridView.GetSelectedObjects<FlightFlownByMe>();

            // Every condition must hold: with two flights selected, or one whose UploadFlag is not
            // No, the result is false.
            return (CurrEvent != null)
                   && CurrEvent.IsOnline
                   && (CurrEvent.IsOpen)
                   && (lFlights.Length == 1)
                   && lFlights[0].FlightLogDirExists
                   && lFlights[0].FlightResult != null
                   && lFlights[0].FlightSummary == FlightFlownByUser.FlightResultSummary.Valid
                   && lFlights[0].IsCompetition
                   && lFlights[0].UploadFlag == FlightFlownByMe.Uploaded.No;
         }
      }

      #endregion


   }
}
