/*
 * A grid that takes its colours and header font from ColorMgr and FontMgr and resizes its height
 * to fit its rows whenever its data source or visibility changes. Its growth is capped at the area
 * a filled dock would give it. The shadowing properties hide the constructor's styling from the
 * designer, so the values set in code stay in force. Selected rows can be read back as their bound
 * objects.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;

using sz.Utils;
using sz.UI;

namespace dorronor.AirshowPilot
{
	internal class ApDataGridView : ApDataGridViewBase
	{
		/// <summary>
		/// Header cells get the shared padding plus 2 at top and bottom; a top of 3 becomes 5.
		/// </summary>
		private static Padding ApDefaultPaddingHeader = new Padding(
			ApDefaultPadding.Left,
			ApDefaultPadding.Top + 2,
			ApDefaultPadding.Right,
			ApDefaultPadding.Bottom + 2);

		public ApDataGridView()
		{
			BackgroundColor = ColorMgr.getColor(ColorMgr.ColorType.ListBoxBackground);
			BorderStyle = BorderStyle.None;
			CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
			ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
			DefaultCellStyle.BackColor = ColorMgr.getColor(ColorMgr.ColorType.ListBoxBackground);
			// Selected rows keep the text colour the default style has at this point.
			DefaultCellStyle.SelectionForeColor = DefaultCellStyle.ForeColor;
			ScrollBars = ScrollBars.Vertical;

			ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
			ColumnHeadersDefaultCellStyle.Padding = ApDefaultPaddingHeader;
			ColumnHeadersDefaultCellStyle.Font = FontMgr.getFont(FontMgr.FontType.ListBoxHeader);
		}


		/// <summary>
		/// Rebinding changes the row count, so the height is recomputed.
		/// </summary>
		protected override void OnDataSourceChanged(EventArgs e)
		{
			base.OnDataSourceChanged(e);

			SetHeight();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			SetHeight();
		}

		private void SetHeight()
		{
			if (DesignMode) {
				return;
			}
			// A hidden grid is not measured; OnVisibleChanged calls this again once it is shown.
			if (! Visible) {
				return;
			}

			// When no maximum is set, docking to Fill for a moment sizes the grid to its parent's
			// free area. That size is recorded as the cap and the original dock is restored. The
			// cap is computed once, because MaximumSize is then no longer empty.
			if (MaximumSize.IsEmpty) {
				DockStyle ds = Dock;
				Dock = DockStyle.Fill;
				MaximumSize = Size;
				Dock = ds;
			}

			// Height follows the preferred height, bounded by the cap above.
			if (Height != PreferredSize.Height) {
				Height = PreferredSize.Height;
			}
		}

		/// <summary>
		/// These shadowing properties are hidden from the Properties window and not serialized, so
		/// the designer cannot override the constructor's values.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Color BackgroundColor
		{
			get { return base.BackgroundColor; }
			set { base.BackgroundColor = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new BorderStyle BorderStyle
		{
			get { return base.BorderStyle; }
			set { base.BorderStyle = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new DataGridViewCellBorderStyle CellBorderStyle
		{
			get { return base.CellBorderStyle; }
			set { base.CellBorderStyle = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new DataGridViewHeaderBorderStyle ColumnHeadersBorderStyle
		{
			get { return base.ColumnHeadersBorderStyle; }
			set { base.ColumnHeadersBorderStyle = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), AmbientValue(""),]
		public new DataGridViewCellStyle ColumnHeadersDefaultCellStyle
		{
			get { return base.ColumnHeadersDefaultCellStyle; }
			set { base.ColumnHeadersDefaultCellStyle = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), AmbientValue("")]
		public new DataGridViewCellStyle DefaultCellStyle
		{
			get { return base.DefaultCellStyle; }
			set { base.DefaultCellStyle = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ScrollBars ScrollBars
		{
			get { return base.ScrollBars; }
			set { base.ScrollBars = value; }
		}

		/// <summary>
		/// Gives the bound item of the first selected row whose item is a T, or default(T) if there
		/// is none.
		/// </summary>
		public T GetSelectedObject<T>()
		{
			var boundItems = from DataGridViewRow row in base.SelectedRows
				   select row.DataBoundItem;
			return boundItems.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Gives every selected bound item of type T, or an empty array.
		/// </summary>
		public T[] GetSelectedObjects<T>()
		{
			var boundItems = from DataGridViewRow row in base.SelectedRows
				   select row.DataBoundItem;
			return boundItems.OfType<T>().ToArray();
		}
	}
}
