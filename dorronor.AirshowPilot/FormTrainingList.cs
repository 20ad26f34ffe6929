/*
 * Lists training exercises in a grid that can be filtered by figure category, and opens the
 * selected exercise for training. On load it fills the category combo box, resets it and applies
 * the filter, and only then hooks the combo's selection change so each later choice reruns the
 * filter. Filtering rebuilds the grid's data source from AppData.TrainingList. The button and a
 * grid double-click both hand the selected exercise to the main form's training subform and show
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using dorronor.Aerobatics;
using sz.UI;
using sz.Utils;
using dorronor.AirshowPilotDataLib;
using Category = dorronor.Aerobatics.AeroFigures.Category;

namespace dorronor.AirshowPilot {
	internal  class FormTrainingList : ApSubFormBase {

		System.ComponentModel.IContainer components;
		private ApDataGridView dataGridView;
		private ApToolStrip toolStripMyFilter;
		private ApToolStrip toolStripMyFunction;
		private ApToolStripComboBoxForIcons comboBoxFilterCategory;
		private ApToolStripButton buttonGoToTraining;

		protected override void Dispose(bool disposing) {
			if (disposing && (null != components)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTrainingList));
			this.dataGridView = new dorronor.AirshowPilot.ApDataGridView();
			this.toolStripMyFilter = new dorronor.AirshowPilot.ApToolStrip();
			this.comboBoxFilterCategory = new dorronor.AirshowPilot.ApToolStripComboBoxForIcons();
			this.toolStripMyFunction = new dorronor.AirshowPilot.ApToolStrip();
			this.buttonGoToTraining = new dorronor.AirshowPilot.ApToolStripButton();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
			this.toolStripMyFilter.SuspendLayout();
			this.toolStripMyFunction.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripTop
			// 
			this.ApHeaderText = "130TrainingListTitle";			
			// 
			// dataGridView
			// 
			this.dataGridView.ApColumnSequence = dorronor.AirshowPilot.ApDataGridViewBase.ColumnSequenceType.Training;
			this.dataGridView.Dock = System.Windows.Forms.DockStyle.Top;
			this.dataGridView.Location = new System.Drawing.Point(0, 178);
			this.dataGridView.MultiSelect = false;
			this.dataGridView.Name = "dataGridView";
			this.dataGridView.Size = new System.Drawing.Size(780, 150);
			this.dataGridView.TabIndex = 4;
			this.dataGridView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseDoubleClick);
			// 
			// toolStripMyFilter
			// 
			this.toolStripMyFilter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolStripMyFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.comboBoxFilterCategory});
			this.toolStripMyFilter.Location = new System.Drawing.Point(0, 535);
			this.toolStripMyFilter.Name = "toolStripMyFilter";
			this.toolStripMyFilter.Size = new System.Drawing.Size(780, 31);
			this.toolStripMyFilter.TabIndex = 5;
			// 
			// comboBoxFilterCategory
			// 
			this.comboBoxFilterCategory.Name = "comboBoxFilterCategory";
			this.comboBoxFilterCategory.ToolTipText = "130FilterCategory";
			// 
			// toolStripMyFunction
			// 
			this.toolStripMyFunction.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolStripMyFunction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonGoToTraining});
			this.toolStripMyFunction.Location = new System.Drawing.Point(0, 496);
			this.toolStripMyFunction.Name = "toolStripMyFunction";
			this.toolStripMyFunction.Size = new System.Drawing.Size(780, 39);
			this.toolStripMyFunction.TabIndex = 6;
			// 
			// buttonGoToTraining
			// 
			this.buttonGoToTraining.Image = ((System.Drawing.Image)(resources.GetObject("buttonGoToTraining.Image")));
			this.buttonGoToTraining.Name = "buttonGoToTraining";
			this.buttonGoToTraining.Size = new System.Drawing.Size(46, 36);
			this.buttonGoToTraining.ToolTipText = "130GoToTraining";
			this.buttonGoToTraining.Click += new System.EventHandler(this.buttonGoToTraining_Click);
			// 
			// FormTrainingList
			// 
			this.Controls.Add(this.toolStripMyFunction);
			this.Controls.Add(this.toolStripMyFilter);
			this.Controls.Add(this.dataGridView);
			this.Name = "FormTrainingList";
			this.Load += new System.EventHandler(this.FormTrainingList_Load);
			this.Controls.SetChildIndex(this.dataGridView, 0);
			this.Controls.SetChildIndex(this.toolStripMyFilter, 0);
			this.Controls.SetChildIndex(this.toolStripMyFunction, 0);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
			this.toolStripMyFilter.ResumeLayout(false);
			this.toolStripMyFilter.PerformLayout();
			this.toolStripMyFunction.ResumeLayout(false);
			this.toolStripMyFunction.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public FormTrainingList() {
			InitializeComponent();

			// Base-class items are added only after InitializeComponent has created both tool
			// strips.
			AddFunctionalItems(toolStripMyFunction);

			AddFilterItems(toolStripMyFilter);
			// The combo box gets the form's binding context so its data source binds like the
			// other controls on the form.
			comboBoxFilterCategory.ComboBox.BindingContext = BindingContext;
		}

		protected override void OnBaseColorChanged(EventArgs pE) {
			base.OnBaseColorChanged(pE);
			// Keeps the grid's colour in step with the form whenever the form's base colour
			// changes.
			dataGridView.ApBaseColor = ApBaseColor;
		}

		#region Filter handling 

		private void FormTrainingList_Load(object pSender, EventArgs pE) {
			FillFilter();
			ResetFilter();
			ApplyFilter();

			// The handler is attached only after the first fill, reset and apply, so setting the
			// data source and the reset selection does not trigger extra filtering before the list
			// is ready.
			comboBoxFilterCategory.SelectedIndexChanged += filterComboBox_SelectedIndexChanged;
        }

		/// <summary>
		/// Hands the filter combo boxes to the base class; a new one-element array is built on each
		/// read.
		/// </summary>
		protected override ApToolStripComboBoxForIcons[] FilterCombos => new[] {
			comboBoxFilterCategory,
		};

		private void FillFilter() {
			comboBoxFilterCategory.ComboBox.DataSource = ComboBoxUtils.GetFilter<Category>(true);

		}

		private void filterComboBox_SelectedIndexChanged(object pSender, EventArgs pE) {
			ApplyFilter();
		}

		private void ApplyFilter() {
			// Only the category filter is applied; the result is sorted by name and rebuilt from
			// AppData.TrainingList on every change.
			List<FlightEventTraining> eventsFiltered = 
				(from evnt in AppData.TrainingList
				 where ApplyFilterCategory(evnt)
				 orderby evnt.Name
				 select evnt
				).ToList();

			// The grid gets a new list on every filter change rather than one updated in place.
			dataGridView.DataSource = new SzBindingList<FlightEventTraining>(eventsFiltered);
		}

		private bool ApplyFilterCategory(FlightEventTraining pEvnt) {
			ApToolStripComboBoxForIcons filter = comboBoxFilterCategory;
			bool apply = true;

			// When the combo box holds no category filter, every exercise passes.
			if (filter.IsFilter<Category>()) {
				// Only exercises whose figure category equals the chosen category are kept.
				apply = pEvnt.FigureCategory == filter.GetFilterValue<Category>();
			}
			return apply;
		}

		#endregion Filter handling 


		private void buttonGoToTraining_Click(object pSender, EventArgs pE) {
			// The form is added before CurrEvent is set and shown last, so the training screen
			// gets the selected exercise before it appears.
			FormMain.AddForm(FormTraining);
			FormTraining.CurrEvent = dataGridView.GetSelectedObject<FlightEventTraining>();
            FormMain.ShowLatestForm();
		}

		private void dataGridView_MouseDoubleClick(object pSender, MouseEventArgs pE) {
			// Double-click reuses the button's click path, so both open the exercise the same way.
			buttonGoToTraining.PerformClick();
		}

		/// <summary>
		/// Reads the shared training subform from FormMain on each access, so adding, setting
		/// CurrEvent and showing all act on the same instance.
		/// </summary>
		private FormTraining FormTraining {
			get {
				return FormMain.SubformTraining;
			}
		}

		
    }
}
