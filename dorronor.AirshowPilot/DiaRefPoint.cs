/*
 * A dialog built on SzDiaRefPoint that supplies its airport list and BGL cache folder from
 * application-wide sources and gives its airport and runway grids a shared look. The static
 * constructor sets the message prefixes of the base dialog and both selectors before any instance
 * exists. Each instance then runs the designer setup and copies style values from a template grid
 * onto the two selector grids. The selected runway is handed out wrapped together with the
 * selected airport name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using dorronor.BglAnalyser;
using sz.UI;
using sz.UIBgl;

namespace dorronor.AirshowPilot
{
	class DiaRefPoint: sz.UIBgl.SzDiaRefPoint
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DiaRefPoint
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new Size(755, 624);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DiaRefPoint";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "480HomeTitle";
			this.ResumeLayout(false);
		} 
		#endregion

		public DiaRefPoint() : base()
		{
			this.InitializeComponent();
			this.SetStyle();
		}
		
		/// <summary>
		/// The prefixes are static members of the base classes, so every later instance of those
		/// classes uses them, not only this dialog.
		/// </summary>
		static DiaRefPoint()
		{
			SzDiaRefPoint.MsgPrefix = "480";
			SzAirportSelector.MsgPrefix = "486";
			SzRunwaySelector.MsgPrefix = "487";
		}

		/// <summary>
		/// Styling is read once per instance, so a later change in ColorMgr does not reach grids
		/// that are already open.
		/// </summary>
		private void SetStyle()
		{
			// This grid is never shown; it only serves as a template whose colors follow from the
			// ApBaseColor set here.
			ApDataGridView refTable = new ApDataGridView();
			refTable.ApBaseColor = sz.UI.ColorMgr.getColor(sz.UI.ColorMgr.ColorType.ApGridView);
			// Headers and alternating rows get a tone lighter than the selection color, so
			// selected rows stay distinct from both.
			Color headerColor = ControlPaint.Light(refTable.DefaultCellStyle.SelectionBackColor, 1.2f);
			DataGridView[] styleObjects = new DataGridView[2];
			styleObjects[0] = this.AirportSelector.DataGridView1;
			styleObjects[1] = this.RunwaySelector.DataGridView1;
			foreach (DataGridView dgv in styleObjects)
			{
				dgv.BackgroundColor = refTable.BackgroundColor;
				dgv.GridColor = refTable.GridColor;
				dgv.DefaultCellStyle.BackColor = refTable.DefaultCellStyle.BackColor;
				dgv.DefaultCellStyle.SelectionBackColor = refTable.DefaultCellStyle.SelectionBackColor;
				dgv.DefaultCellStyle.SelectionForeColor = refTable.DefaultCellStyle.SelectionForeColor;
				dgv.CellBorderStyle = refTable.CellBorderStyle;
				dgv.ColumnHeadersBorderStyle = refTable.ColumnHeadersBorderStyle;
				dgv.ColumnHeadersDefaultCellStyle.WrapMode = refTable.ColumnHeadersDefaultCellStyle.WrapMode;
				dgv.ColumnHeadersDefaultCellStyle.Padding = refTable.ColumnHeadersDefaultCellStyle.Padding;
				dgv.ColumnHeadersDefaultCellStyle.Font = refTable.ColumnHeadersDefaultCellStyle.Font;
				// With header visual styles on, WinForms ignores the header BackColor, so this
				// must be off for the next line to take effect.
				dgv.EnableHeadersVisualStyles = false;
				dgv.ColumnHeadersDefaultCellStyle.BackColor = headerColor;
				dgv.AlternatingRowsDefaultCellStyle.BackColor = headerColor;
				dgv.BorderStyle = BorderStyle.Fixed3D;
			}
		}

		/// <summary>
		/// The base dialog reads its airports from this list rather than loading them itself.
		/// </summary>
		protected override IList<SzAirportData> AllAirportsList
		{
			get { return AppData.AllAirports; }
		}

		protected override string BglCacheDir
		{
			get { return FileMgr.BglCacheDirectory; }
		}

		public SzRefPointExt SelectedRefPointExt
		{
			get
			{
				// Stays null when no runway is selected; otherwise each read builds a new wrapper,
				// so two reads never return the same object.
				SzRefPointExt selectedRefPoint = null;
				sz.UI.SzRefPointRunway refPointRunway = this.SelectedRefPoint;
				if (refPointRunway != null)
				{
					selectedRefPoint = new SzRefPointExt(refPointRunway, this.SelectedAirportName);
				}
				return selectedRefPoint;
			}
		}
	}

}
