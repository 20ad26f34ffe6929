using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using sz.UI;

namespace dorronor.AirshowPilot
{
	/// <summary>
	/// Data grid view for context menus
	/// </summary>
	[ToolboxBitmap (typeof (DataGridView))]
	class ApDataGridViewContext : ApDataGridViewBase
	{

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public ApDataGridViewContext ()
		{
			BackgroundColor = ColorMgr.getColor (ColorMgr.ColorType.TitleBackground);

			BorderStyle = BorderStyle.None;
			CellBorderStyle = DataGridViewCellBorderStyle.None;
			ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;

			DefaultCellStyle.BackColor = ColorMgr.getColor (ColorMgr.ColorType.TitleBackground);
			// This copies the fore colour as it is now; a later change to ForeColor will not
			// follow it.
			DefaultCellStyle.SelectionForeColor = DefaultCellStyle.ForeColor;

			// No scroll bars are shown, so SetHeight must grow the grid to fit every row,
			// otherwise rows below the bottom edge cannot be reached.
			ScrollBars = ScrollBars.None;
			TabStop = false;

			ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
			ColumnHeadersDefaultCellStyle.Padding = ApDefaultPaddingHeaderContext;
			ColumnHeadersDefaultCellStyle.Font = FontMgr.getFont (FontMgr.FontType.Header);
		}

		/// <summary>
		/// Header padding is the base default plus 4 pixels top and bottom, so a default padding of
		/// 2 gives 6 above and below.
		/// </summary>
		static Padding ApDefaultPaddingHeaderContext = new Padding (
			ApDataGridViewBase.ApDefaultPadding.Left, ApDataGridViewBase.ApDefaultPadding.Top + 4,
			ApDataGridViewBase.ApDefaultPadding.Right, ApDataGridViewBase.ApDefaultPadding.Bottom + 4);

		#endregion

		#region Properties

		// Hiding these properties helps a bit but the designer still sees them

		/// <summary>
		/// Hides field from designer
		/// </summary>
		[Browsable (false), DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public new BorderStyle BorderStyle
		{
			get { return (base.BorderStyle); }
			set { base.BorderStyle = value; }
		}

		/// <summary>
		/// Hides field from designer
		/// </summary>
		[Browsable (false), DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public new DataGridViewCellBorderStyle CellBorderStyle
		{
			get { return (base.CellBorderStyle); }
			set { base.CellBorderStyle = value; }
		}

		/// <summary>
		/// Hides field from designer
		/// </summary>
		[Browsable (false), DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public new DataGridViewHeaderBorderStyle ColumnHeadersBorderStyle
		{
			get { return (base.ColumnHeadersBorderStyle); }
			set { base.ColumnHeadersBorderStyle = value; }
		}

		/// <summary>
		/// Hides field from designer
		/// </summary>
		[Browsable (false), DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden), AmbientValue ("")]
		public new DataGridViewCellStyle ColumnHeadersDefaultCellStyle
		{
			get { return (base.ColumnHeadersDefaultCellStyle); }
			set { base.ColumnHeadersDefaultCellStyle = value; }
		}

		/// <summary>
		/// Hides field from designer
		/// </summary>
		[Browsable (false), DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden), AmbientValue ("")]
		public new DataGridViewCellStyle DefaultCellStyle
		{
			get { return (base.DefaultCellStyle); }
			set { base.DefaultCellStyle = value; }
		}

		/// <summary>
		/// Hides field from designer
		/// </summary>
		[Browsable (false), DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public new ScrollBars ScrollBars
		{
			get { return (base.ScrollBars); }
			set { base.ScrollBars = value; }
		}

		/// <summary>
		/// Hides field from designer
		/// </summary>
		[Browsable (false), DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public new bool TabStop
		{
			get { return (base.TabStop); }
			set { base.TabStop = value; }
		}

		#endregion

		#region Events

		/// <summary>
		/// Called on row prePaint: clear selection background paint part
		/// </summary>
		protected override void OnRowPrePaint (DataGridViewRowPrePaintEventArgs e)
		{
			base.OnRowPrePaint (e);
			// Runs after the base call so that handlers of the base event cannot put the selection
			// background back. With SelectionForeColor also matching ForeColor, a selected row
			// looks like any other row.
			e.PaintParts &= ~DataGridViewPaintParts.SelectionBackground;
		}

		/// <summary>
		/// Resize height
		/// </summary>
		protected override void OnDataSourceChanged (EventArgs e)
		{
			base.OnDataSourceChanged (e);
			// New data changes the row count and therefore the height the grid needs.
			SetHeight ();
		}

		/// <summary>
		/// Called on visible changeds
		/// </summary>
		protected override void OnVisibleChanged (EventArgs e)
		{
			base.OnVisibleChanged (e);
			// Sizing is skipped while hidden, so it is redone once the grid becomes visible.
			SetHeight ();
		}

		#endregion

		#region Sizing

		/// <summary>
		/// Sets grid view height
		/// </summary>
		private void SetHeight ()
		{
			// Not applied if not visible yet
			if (!Visible)
				return;

			// Not applied if no data
			if (Columns.Count == 0 || Rows.Count == 0)
				return;

			// Get bottom of lowest cell
			int iHeight = GetCellDisplayRectangle (
				this.Columns.Count - 1, this.Rows.Count - 1, false).Bottom;
			// A zero bottom means the last cell is not displayed: the height is then the headers'
			// and all rows' height.
			if (iHeight == 0)
				iHeight = (ColumnHeadersVisible ? ColumnHeadersHeight : 0) + Rows.GetRowsHeight (DataGridViewElementStates.Visible);

			// Add border if any
			Size szBorder = Size.Empty;
			// Only the outer border adds height; with BorderStyle set to None in the constructor
			// this adds zero unless the property is changed later.
			switch (BorderStyle)
			{
				case BorderStyle.Fixed3D:
					szBorder = SystemInformation.Border3DSize;
					break;
				case BorderStyle.FixedSingle:
					szBorder = SystemInformation.BorderSize;
					break;
			}
			// Example: a last cell bottom of 120 with a FixedSingle border of height 1 gives 121.
			int iAdjusted = iHeight + szBorder.Height;

			// Set height if not same
			if (Height != iAdjusted)
				Height = iHeight + szBorder.Height;
		}

		#endregion

	}
}
