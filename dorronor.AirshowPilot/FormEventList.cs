/*
 * Shows the flight events from AppData.EventList in a grid, narrowed by two filter combo boxes and
 * sorted newest first, and opens the selected event in the main form's event subform. On load the
 * combos are filled and reset, and the grid is filtered once. Only then are the change handlers
 * attached, so each later selection change rebuilds the grid. A button click and a double-click on
 * a row take the same path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using dorronor.AirshowPilotDataLib;
using sz.UI;
using sz.Utils;

namespace dorronor.AirshowPilot
{
    internal partial class FormEventList : ApSubFormBase
    {
        public FormEventList () : 
                base()
        {
            this.InitializeComponent();

            this.AddFunctionalItems(this.toolStripMyFunction);
            this.AddFilterItems(this.toolStripMyFilter);

            // The ToolStrip combo boxes host a ComboBox, which is given the form's binding context
            // here so that the DataSource assignments in FillFilter can bind.
            this.comboBoxFilterOnOffline.ComboBox.BindingContext = this.BindingContext;
            this.comboBoxFilterEventState.ComboBox.BindingContext = this.BindingContext;
        }

        protected override void OnBaseColorChanged (EventArgs e)
        {
            base.OnBaseColorChanged(e);

            this.dataGridView.ApBaseColor = this.ApBaseColor;
        }

        private void FormEventList_Load (object sender, EventArgs e)
        {
            this.FillFilter();

            this.ResetFilter();
            this.ApplyFilter();

            this.comboBoxFilterOnOffline.SelectedIndexChanged += this.filterComboBox_SelectedIndexChanged;
            this.comboBoxFilterEventState.SelectedIndexChanged += this.filterComboBox_SelectedIndexChanged;
        }

        private void FillFilter ()
        {
            this.comboBoxFilterOnOffline.ComboBox.DataSource = ComboBoxUtils.GetFilter<FlightEventOnOffline.OnOffline>(true);
            // The state filter also gets a FlightEventBase.OpenOrClosed entry, so this combo can
            // yield values of two enum types.
            this.comboBoxFilterEventState.ComboBox.DataSource = ComboBoxUtils.GetFilter<FlightEventOnOffline.EventStatus>(true, FlightEventBase.OpenOrClosed.Open);
        }

        private void filterComboBox_SelectedIndexChanged (object sender, EventArgs e)
        {
            this.ApplyFilter();
        }

        private void ApplyFilter ()
        {
            // An event is kept only if it passes both filters; a combo with no filter value set
            // lets every event through.
            List<FlightEventOnOffline>  eventsFiltered
                = AppData.EventList
                    .Where(evnt => this.ApplyFilterOnOffline(evnt))
                    .Where(evnt => this.ApplyFilterEventState(evnt))
                    .OrderByDescending(evnt => evnt.DateTimeLocal)
                    .ToList();

            // Each change replaces the grid's data source with a new list rather than editing the
            // old one.
            this.dataGridView.DataSource = new SzBindingList<FlightEventOnOffline>(eventsFiltered);
        }
     
        private bool ApplyFilterOnOffline (FlightEventOnOffline pEvnt)
        {
            ApToolStripComboBoxForIcons c = this.comboBoxFilterOnOffline;
            bool ok = true;

            if (c.IsFilter<FlightEventOnOffline.OnOffline>())
            {
                ok = pEvnt.OnOfflineFlag == c.GetFilterValue<FlightEventOnOffline.OnOffline>();
            }

            return ok;
        }

        private bool ApplyFilterEventState (FlightEventOnOffline pEvnt)
        {
            ApToolStripComboBoxForIcons c = this.comboBoxFilterEventState;
            bool ok = true;

            // EventStatus is tested first, then OpenOrClosed; for example, choosing
            // OpenOrClosed.Open keeps each event whose IsOpenOrClosed is Open, whatever its exact
            // Status.
            if (c.IsFilter<FlightEventOnOffline.EventStatus>())
            {
                ok = pEvnt.Status == c.GetFilterValue<FlightEventOnOffline.EventStatus>();
            }
            else if (c.IsFilter<FlightEventBase.OpenOrClosed>())
            {
                ok = pEvnt.IsOpenOrClosed == c.GetFilterValue<FlightEventBase.OpenOrClosed>();
            }

            return ok;
        }

        /// <summary>
        /// The subform is added to the main form, given its header and the selected event, and then
        /// shown.
        /// </summary>
        private void buttonGoToEvent_Click (object sender, EventArgs e)
        {
            this.FormMain.AddForm(this.FormEvent);
            this.FormEvent.ApHeaderText = "200EventTitle";
            this.FormEvent.CurrEvent = this.dataGridView.GetSelectedObject<FlightEventOnOffline>();
            this.FormMain.ShowLatestForm();
        }

        private void dataGridView_MouseDoubleClick (object sender, MouseEventArgs e)
        {
            // Routing the double-click through the button keeps a single code path for opening an
            // event.
            this.buttonGoToEvent.PerformClick();
        }

        private FormEvent FormEvent
        {
            get { return this.FormMain.SubformEvent; }
        }

        protected override ApToolStripComboBoxForIcons[] FilterCombos
        {
            get
            {
                // Gives the base class both filter combos, state combo first.
                return new []
                {
                    this.comboBoxFilterEventState, 
                    this.comboBoxFilterOnOffline,
                };
            }
        }
    }
}
