/*
 * Lets the user pick one FSSimObj from a list shown in a single-column grid, narrowed by two
 * drop-down criteria. Setting listToSelectFrom copies the input, sorts it by display name, binds a
 * second copy to the grid and builds an SzDataSelector over that copy and the two string lists
 * feeding the combo boxes. A combo change calls the selector's filterList, and the selector's
 * SelectionChanged refreshes the combo texts and the count label. Selecting a grid row stores that
 * object and raises this control's SelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using sz.FSSimObjects;
using sz.UI;
using sz.Utils;

namespace dorronor.UISim {
	public partial class SzFSSimObjSelector : UserControl {
		private IList<FSSimObj> _listToSelectFrom;
		private SzBindingList<FSSimObj> _listSel;
		private SzDataSelector<FSSimObj> _dataSelector;
		private FSSimObj _selectedFSSimObj;

		private BindingList<string> _listSelCrit1 = new BindingList<string>();
		private BindingList<string> _listSelCrit2 = new BindingList<string>();

		public SzFSSimObjSelector() {
			InitializeComponent();
			// Must follow InitializeComponent, because it configures the grid and combo boxes
			// created there.
			InitializeComponent2();
        }

		#region protperties

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public IList<FSSimObj> listToSelectFrom {
			get { return _listToSelectFrom; }
			set {
				if( value == null ) throw new ArgumentNullException( "listToSelectFrom" );

				//copy list because we will sort it, which I do not want to have effect on caller
				List<FSSimObj> tmpListToSelectFrom = new List<FSSimObj>( value );
				tmpListToSelectFrom.Sort( CompareByDisplayName );
				_listToSelectFrom = tmpListToSelectFrom;

				// The grid is bound to a list built from its own copy, so whatever happens to the
				// bound list leaves the sorted master list as it was.
				_listSel = new SzBindingList<FSSimObj>( new List<FSSimObj>( _listToSelectFrom ) );
				dataGridView1.DataSource = _listSel;

				_dataSelector = new SzDataSelector<FSSimObj>( _listSel, _listSelCrit1, _listSelCrit2 );
				// Called directly once so the combo texts and count label reflect the new,
				// unfiltered list before any filter event arrives.
				_dataSelector_SelectionChanged( null, null );

				_dataSelector.SelectionChanged += _dataSelector_SelectionChanged;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public FSSimObj selectedFSSimObj {
			get { return _selectedFSSimObj; }
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override Font Font {
			get { return base.Font; }
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public FSSimObj InitialFSSimObj {
			set {
				dataGridView1.SelectObject( value );
			}
		}

		/// <summary>
		/// Static and shared by every instance; the grid header and the two "All" strings are read
		/// with it at construction, so set it before creating the control.
		/// </summary>
		private static string _msgPrefix = "950";
		public static String MsgPrefix {
			get { return _msgPrefix; }
			set { _msgPrefix = value; }
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public SzDataGridView DataGridView1 {
			get { return dataGridView1; }
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public SzComboBox ComboBoxCreatedBy {
			get { return comboBoxSelCrit1; }
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public SzComboBox ComboBoxCategory {
			get { return comboBoxSelCrit2; }
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public SzLabel LabelNrElements {
			get { return labelNrElements; }
		}
		
		#endregion //properties
		private void InitializeComponent2() {
			setupGrid();

            //translation for AllCreators and AllCategories can thus be different from the selectors
			FSSimObj.strAllUICreators = MsgMgr.getMsg( SzFSSimObjSelector._msgPrefix+"AllSelCrit1" );
			FSSimObj.strAllCategories = MsgMgr.getMsg(SzFSSimObjSelector._msgPrefix + "AllSelCrit2");

			//set dataSource for combo boxes created by and category
			comboBoxSelCrit1.DataSource = _listSelCrit1;
			comboBoxSelCrit2.DataSource = _listSelCrit2;

		}

		protected virtual void setupGrid() {
            dataGridView1.AutoGenerateColumns = false;
            dataGridView1.Columns.Clear();

			DataGridViewTextBoxColumn nameColumn = new DataGridViewTextBoxColumn();
			nameColumn.DataPropertyName = "DisplayName";
			nameColumn.Name = nameColumn.DataPropertyName;
			nameColumn.HeaderText = MsgMgr.getMsg(_msgPrefix+ "SimObjTitle");
			nameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill ;
			dataGridView1.Columns.Add(nameColumn);
		}

		private void _dataSelector_SelectionChanged(object sender, EventArgs e) {
			//update combo box and label
			comboBoxSelCrit1.Text = _dataSelector.curFilteredCrit1;
			comboBoxSelCrit2.Text = _dataSelector.curFilteredCrit2;

			// Example: 12 of 40 objects shown picks the "Filtered" key; 40 of 40 picks
			// "Unfiltered". Both counts are formatted with N0, so 1234 becomes "1,234" under an
			// English culture.
			String msgKey = (_dataSelector.CountCurrentList < _dataSelector.CountOriginalList) ? _msgPrefix + "Filtered" : _msgPrefix + "Unfiltered";
            
			labelNrElements.Text = MsgMgr.getMsg(msgKey, _dataSelector.CountCurrentList.ToString("N0"), _dataSelector.CountOriginalList.ToString( "N0" ) );
		}

		private void comboBoxCreatedBy_SelectedIndexChanged(object sender, EventArgs e) {
			// The null check skips events raised before listToSelectFrom has built the selector,
			// such as those from binding the combo boxes. Only the first criterion is passed here,
			// while the second combo passes both.
			_dataSelector?.filterList(comboBoxSelCrit1.Text);
		}

		private void comboBoxCategory_SelectedIndexChanged(object sender, EventArgs e) {
			_dataSelector?.filterList(comboBoxSelCrit1.Text, comboBoxSelCrit2.Text);
		}

		private void dataGridView1_SelectionChanged(object sender, EventArgs e) {
			// Full-row, single selection means at most one row; if none is selected, the previous
			// object stays stored and no event is raised.
			foreach( DataGridViewRow row in dataGridView1.SelectedRows ) {
				if( row.DataBoundItem is FSSimObj ) {
					_selectedFSSimObj = (FSSimObj)row.DataBoundItem;
					OnSelectionChanged( new EventArgs() );
					break;
				}
			}
		}

		/// <summary>
		/// Sorting can move the chosen row, so it is selected again by object.
		/// </summary>
		private void dataGridView1_Sorted(object sender, EventArgs e) {
			if( selectedFSSimObj != null ) {
				dataGridView1.SelectObject( selectedFSSimObj );
			}
		}

		/// <summary>
		/// Null entries sort after all others: comparing null with any object returns 1. Other
		/// pairs use string CompareTo on DisplayName.
		/// </summary>
		private static int CompareByDisplayName(FSSimObj x, FSSimObj y) {
			if( (x == null) && (y == null) ) {
				return 0;
			} else {
				if( x == null ) return 1;
				if( y == null ) return -1;
				return x.DisplayName.CompareTo( y.DisplayName );
			}
		}

		//event handler
		public event EventHandler SelectionChanged;
		protected virtual void OnSelectionChanged(EventArgs e) {
			if (SelectionChanged!=null) this.SelectionChanged(this,e);
		}
	}
}
