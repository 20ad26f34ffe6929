/*
 * Defines an owner-drawn icon combo box, a tool strip renderer that paints gradient button
 * backgrounds, and an event form. The form switches among four docked panels: fly, my flights,
 * offline ranking and online ranking. Selector buttons on a bottom tool strip choose the panel.
 * Setting CurrEvent pushes the event into every child control, sets which selector buttons are
 * visible and enabled, and clicks one of them to pick the opening panel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using dorronor.Aerobatics;
using dorronor.AirshowPilotDataLib;
using sz.UI;
using static dorronor.Aerobatics.AeroFigures;
using sz.Utils;
using sz.SimConnectUtils;
using dorronor.AirshowPilotEvalLib;

namespace dorronor.AirshowPilot
{
	[ToolboxBitmap(typeof(ComboBox))]
	class ApComboBoxForIcons : ApComboBox
	{
		public ApComboBoxForIcons()
		{
			Initialize();
		}

		/// <summary>
		/// AutoSize is turned off before the client width is set. The width comes from
		/// ComboBoxUtils and the current client height is kept. OwnerDrawFixed makes the control
		/// raise OnDrawItem for every item.
		/// </summary>
		private void Initialize()
		{
			base.AutoSize = false;
			this.Font = ComboBoxUtils.FontForSize;
			base.ClientSize = new Size(ComboBoxUtils.ClientSize_Width, base.ClientSize.Height);

			this.DrawMode = DrawMode.OwnerDrawFixed;
		}

		/// <summary>
		/// These re-declared properties only pass through to the base. The attributes hide them
		/// from the property grid and designer serialization, so the values fixed in Initialize are
		/// not written back by the designer.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new Size Size
		{
			get
			{
				return base.Size;
			}
			set
			{
				base.Size = value;
			}
		}


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new bool AutoSize
		{
			get
			{
				return base.AutoSize;
			}
			set
			{
				base.AutoSize = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override sz.UI.FontMgr.FontType FontType
		{
			get
			{
				return base.FontType;
			}
			set
			{
				base.FontType = value;
			}
		}



		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new DrawMode DrawMode
		{
			get
			{
				return base.DrawMode;
			}
			set
			{
				base.DrawMode = value;
			}
		}


		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem(e);
			// The index is negative when there is no item to draw, so only the base drawing runs.
			if (e.Index < 0)
				return;

			ComboBoxUtils.DrawIconItem(Items[e.Index], e);
		}




		/// <summary>
		/// Both helpers hand the current SelectedItem to ComboBoxUtils; it can be null when nothing
		/// is selected.
		/// </summary>
		public bool IsFilter<T>()
		{
			return ComboBoxUtils.IsFilter<T>(SelectedItem);
		}

		public T GetFilterValue<T>()
		{
			return ComboBoxUtils.GetFilterValue<T>(SelectedItem);
		}
	}


	class ApToolStripRenderer : ToolStripProfessionalRenderer
	{
		protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
		{
			ToolStripButton button = e.Item as ToolStripButton;
			ApToolStrip strip = e.ToolStrip as ApToolStrip;

			// Only ToolStripButtons on an ApToolStrip get a custom background; all other items are
			// left unpainted here.
			if (button == null || strip == null)
				return;

			if (!button.Selected && !button.Checked && !button.Pressed)
				return;

			// A transparent button colour falls back to the strip's ApButtonBaseColor, so the
			// gradient always has a visible base.
			Color baseColor = button.BackColor;
			if (baseColor == Color.Transparent)
				baseColor = strip.ApButtonBaseColor;

			Color mixedColor = ControlPaint.Light(baseColor, 1.8f);
			Border3DStyle style;
			Color colorStart, colorEnd;

			// Checked or pressed buttons run light-to-base from top to bottom with a sunken
			// border. Hovered buttons run base-to-light with a raised border, so the reversed
			// gradient marks the pushed state.
			if (button.Checked || button.Pressed)
			{
				style = Border3DStyle.SunkenInner;
				colorStart = mixedColor;
				colorEnd = baseColor;
			}
			else
			{
				style = Border3DStyle.RaisedOuter;
				colorStart = baseColor;
				colorEnd = mixedColor;
			}

			// The rectangle starts at the origin and has the item's size, so it covers the whole
			// button on its drawing surface.
			Rectangle rect = new Rectangle(Point.Empty, e.Item.Size);
			using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, colorStart, colorEnd, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
			{
				e.Graphics.FillRectangle(brush, rect);
			}
			ControlPaint.DrawBorder3D(e.Graphics, rect, style);
		}



		protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
		{
			ControlPaint.DrawBorder3D(e.Graphics, e.AffectedBounds, Border3DStyle.RaisedOuter);
		}
	}


	class ApToolStripRendererMain : ApToolStripRenderer
	{
		/// <summary>
		/// The main-strip variant draws no strip border at all but keeps the inherited button
		/// painting.
		/// </summary>
		protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
		{
			return;
		}
	}

	class FormEvent : ApSubFormBase
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}

		#region VS generierter Code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEvent));
			this.panelFly = new System.Windows.Forms.Panel();
			this.cntlFly = new dorronor.AirshowPilot.CntlFlyEvent();
			this.toolStripMySelection = new dorronor.AirshowPilot.ApToolStrip();
			this.buttonSelectFly = new dorronor.AirshowPilot.ApToolStripButtonSelect();
			this.buttonSelectMyFlights = new dorronor.AirshowPilot.ApToolStripButtonSelect();
			this.panelMyFlights = new System.Windows.Forms.Panel();
			this.cntlMyFlights = new dorronor.AirshowPilot.CntlMyFlightsEvent();
			this.buttonSelectRankingOffline = new dorronor.AirshowPilot.ApToolStripButtonSelect();
			this.panelRankingOffline = new System.Windows.Forms.Panel();
			this.cntlRankingEventOffline = new dorronor.AirshowPilot.CntlRankingEventOffline();
			this.buttonSelectRankingOnline = new dorronor.AirshowPilot.ApToolStripButtonSelect();
			this.panelRankingOnline = new System.Windows.Forms.Panel();
			this.cntlRankingEventOnline = new dorronor.AirshowPilot.CntlRankingEventOnline();
			this.panelFly.SuspendLayout();
			this.toolStripMySelection.SuspendLayout();
			this.panelMyFlights.SuspendLayout();
			this.panelRankingOffline.SuspendLayout();
			this.panelRankingOnline.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelFly
			// 
			this.panelFly.Controls.Add(this.cntlFly);
			this.panelFly.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelFly.Location = new System.Drawing.Point(0, 178);
			this.panelFly.Name = "panelFly";
			this.panelFly.Size = new System.Drawing.Size(780, 94);
			this.panelFly.TabIndex = 4;
			// 
			// cntlFly
			// 
			this.cntlFly.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cntlFly.Location = new System.Drawing.Point(0, 0);
			this.cntlFly.Name = "cntlFly";
			this.cntlFly.Size = new System.Drawing.Size(780, 94);
			this.cntlFly.TabIndex = 0;
			// 
			// toolStripMySelection
			// 
			this.toolStripMySelection.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolStripMySelection.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonSelectFly,
            this.buttonSelectMyFlights,
            this.buttonSelectRankingOffline,
            this.buttonSelectRankingOnline});
			this.toolStripMySelection.Location = new System.Drawing.Point(0, 527);
			this.toolStripMySelection.Name = "toolStripMySelection";
			this.toolStripMySelection.Size = new System.Drawing.Size(780, 39);
			this.toolStripMySelection.TabIndex = 7;
			// 
			// buttonSelectFly
			// 
			this.buttonSelectFly.ApFunctionalControl = this.panelFly;
			this.buttonSelectFly.Image = ((System.Drawing.Image)(resources.GetObject("buttonSelectFly.Image")));
			this.buttonSelectFly.Name = "buttonSelectFly";
			this.buttonSelectFly.Size = new System.Drawing.Size(46, 36);
			this.buttonSelectFly.ToolTipText = "200ButtonNewFlight";
			// 
			// buttonSelectMyFlights
			// 
			this.buttonSelectMyFlights.ApFunctionalControl = this.panelMyFlights;
			this.buttonSelectMyFlights.Image = ((System.Drawing.Image)(resources.GetObject("buttonSelectMyFlights.Image")));
			this.buttonSelectMyFlights.Name = "buttonSelectMyFlights";
			this.buttonSelectMyFlights.Size = new System.Drawing.Size(46, 36);
			this.buttonSelectMyFlights.ToolTipText = "200ButtonMyFlights";
			// 
			// panelMyFlights
			// 
			this.panelMyFlights.Controls.Add(this.cntlMyFlights);
			this.panelMyFlights.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelMyFlights.Location = new System.Drawing.Point(0, 272);
			this.panelMyFlights.Name = "panelMyFlights";
			this.panelMyFlights.Size = new System.Drawing.Size(780, 100);
			this.panelMyFlights.TabIndex = 6;
			// 
			// cntlMyFlights
			// 
			this.cntlMyFlights.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cntlMyFlights.Location = new System.Drawing.Point(0, 0);
			this.cntlMyFlights.Name = "cntlMyFlights";
			this.cntlMyFlights.Size = new System.Drawing.Size(780, 100);
			this.cntlMyFlights.TabIndex = 0;
			// 
			// buttonSelectRankingOffline
			// 
			this.buttonSelectRankingOffline.ApFunctionalControl = this.panelRankingOffline;
			this.buttonSelectRankingOffline.Image = ((System.Drawing.Image)(resources.GetObject("buttonSelectRankingOffline.Image")));
			this.buttonSelectRankingOffline.Name = "buttonSelectRankingOffline";
			this.buttonSelectRankingOffline.Size = new System.Drawing.Size(46, 36);
			this.buttonSelectRankingOffline.ToolTipText = "200ButtonRanking";
			// 
			// panelRankingOffline
			// 
			this.panelRankingOffline.Controls.Add(this.cntlRankingEventOffline);
			this.panelRankingOffline.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelRankingOffline.Location = new System.Drawing.Point(0, 372);
			this.panelRankingOffline.Name = "panelRankingOffline";
			this.panelRankingOffline.Size = new System.Drawing.Size(780, 100);
			this.panelRankingOffline.TabIndex = 7;
			// 
			// cntlRankingEventOffline
			// 
			this.cntlRankingEventOffline.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cntlRankingEventOffline.Location = new System.Drawing.Point(0, 0);
			this.cntlRankingEventOffline.Name = "cntlRankingEventOffline";
			this.cntlRankingEventOffline.Size = new System.Drawing.Size(780, 100);
			this.cntlRankingEventOffline.TabIndex = 0;
			// 
			// buttonSelectRankingOnline
			// 
			this.buttonSelectRankingOnline.ApFunctionalControl = this.panelRankingOnline;
			this.buttonSelectRankingOnline.Image = ((System.Drawing.Image)(resources.GetObject("buttonSelectRankingOnline.Image")));
			this.buttonSelectRankingOnline.Name = "buttonSelectRankingOnline";
			this.buttonSelectRankingOnline.Size = new System.Drawing.Size(46, 36);
			this.buttonSelectRankingOnline.ToolTipText = "200ButtonRanking";
			// 
			// panelRankingOnline
			// 
			this.panelRankingOnline.Controls.Add(this.cntlRankingEventOnline);
			this.panelRankingOnline.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelRankingOnline.Location = new System.Drawing.Point(0, 472);
			this.panelRankingOnline.Name = "panelRankingOnline";
			this.panelRankingOnline.Size = new System.Drawing.Size(780, 100);
			this.panelRankingOnline.TabIndex = 8;
			// 
			// cntlRankingEventOnline
			// 
			this.cntlRankingEventOnline.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cntlRankingEventOnline.Location = new System.Drawing.Point(0, 0);
			this.cntlRankingEventOnline.Name = "cntlRankingEventOnline";
			this.cntlRankingEventOnline.Size = new System.Drawing.Size(780, 100);
			this.cntlRankingEventOnline.TabIndex = 0;
			// 
			// FormEvent
			// 
			this.ApColumnSequence = ApDataGridViewBase.ColumnSequenceType.Event;
			this.ApHeaderText = "200EventTitle";
			this.ApShowContext = true;
			this.Controls.Add(this.toolStripMySelection);
			this.Controls.Add(this.panelRankingOnline);
			this.Controls.Add(this.panelRankingOffline);
			this.Controls.Add(this.panelMyFlights);
			this.Controls.Add(this.panelFly);
			this.Name = "FormEvent";
			this.Controls.SetChildIndex(this.panelFly, 0);
			this.Controls.SetChildIndex(this.panelMyFlights, 0);
			this.Controls.SetChildIndex(this.panelRankingOffline, 0);
			this.Controls.SetChildIndex(this.panelRankingOnline, 0);
			this.Controls.SetChildIndex(this.toolStripMySelection, 0);
			this.panelFly.ResumeLayout(false);
			this.toolStripMySelection.ResumeLayout(false);
			this.toolStripMySelection.PerformLayout();
			this.panelMyFlights.ResumeLayout(false);
			this.panelRankingOffline.ResumeLayout(false);
			this.panelRankingOnline.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.Windows.Forms.Panel panelFly;
		private dorronor.AirshowPilot.CntlFlyEvent cntlFly;
		private dorronor.AirshowPilot.ApToolStrip toolStripMySelection;
		private dorronor.AirshowPilot.ApToolStripButtonSelect buttonSelectFly;
		private dorronor.AirshowPilot.ApToolStripButtonSelect buttonSelectMyFlights;
		private System.Windows.Forms.Panel panelMyFlights;
		private dorronor.AirshowPilot.CntlMyFlightsEvent cntlMyFlights;
		private System.Windows.Forms.Panel panelRankingOffline;
		private dorronor.AirshowPilot.CntlRankingEventOffline cntlRankingEventOffline;
		private dorronor.AirshowPilot.ApToolStripButtonSelect buttonSelectRankingOffline;
		private dorronor.AirshowPilot.ApToolStripButtonSelect buttonSelectRankingOnline;
		private System.Windows.Forms.Panel panelRankingOnline;
		private dorronor.AirshowPilot.CntlRankingEventOnline cntlRankingEventOnline;
		#endregion

		/// <summary>
		/// Each child control's function and filter tool strips are attached to the selector button
		/// that shows it. The my-flights button gets two of each, and the offline ranking button
		/// gets only filters. The designer docks the panels to the top; here they are all re-docked
		/// to Fill and hidden. The CurrEvent setter then clicks one selector button.
		/// </summary>
		public FormEvent()
		{
			InitializeComponent();

			AddSelectiveItems(toolStripMySelection);

			buttonSelectFly.AddFunctionalItems(cntlFly.toolStripFunctionBase);
			buttonSelectMyFlights.AddFunctionalItems(cntlMyFlights.toolStripFunctionBase);
			buttonSelectMyFlights.AddFunctionalItems(cntlMyFlights.toolStripFunctionEvent);
			buttonSelectMyFlights.AddFilterItems(cntlMyFlights.toolStripFilterEvent);
			buttonSelectMyFlights.AddFilterItems(cntlMyFlights.toolStripFilterBase);
			buttonSelectRankingOffline.AddFilterItems(cntlRankingEventOffline.toolStripFilterBase);
			buttonSelectRankingOnline.AddFunctionalItems(cntlRankingEventOnline.toolStripFunctionOnline);
			buttonSelectRankingOnline.AddFilterItems(cntlRankingEventOnline.toolStripFilterBase);

			panelFly.Dock = DockStyle.Fill;
			panelMyFlights.Dock = DockStyle.Fill;
			panelRankingOffline.Dock = DockStyle.Fill;
			panelRankingOnline.Dock = DockStyle.Fill;

			panelFly.Visible = false;
			panelMyFlights.Visible = false;
			panelRankingOffline.Visible = false;
			panelRankingOnline.Visible = false;
		}




		/// <summary>
		/// The context grid shows the current event as a one-row BindingList, or gets no data
		/// source when there is no event.
		/// </summary>
		private void SetContext()
		{
			if (CurrEvent == null)
			{
				DataGridViewContext.DataSource = null;
				return;
			}
			BindingList<FlightEventOnOffline> blist = new BindingList<FlightEventOnOffline>();
			blist.Add(CurrEvent);
			DataGridViewContext.DataSource = blist;
		}

		/// <summary>
		/// The form's base colour is copied to all four child controls so they match.
		/// </summary>
		protected override void OnBaseColorChanged(EventArgs e)
		{
			base.OnBaseColorChanged(e);
			cntlFly.ApBaseColor = ApBaseColor;
			cntlMyFlights.ApBaseColor = ApBaseColor;
			cntlRankingEventOffline.ApBaseColor = ApBaseColor;
			cntlRankingEventOnline.ApBaseColor = ApBaseColor;
		}

		public void ShowRankingForCategory(Category pCategory)
		{
			if (CurrEvent == null)
				return;

			// The ranking button is chosen by IsOffline. The offline one is enabled only for a
			// closed event, so a click on a disabled button is skipped. The click comes first to
			// switch panels, then the filter is set on the matching control. For example, an
			// online event uses buttonSelectRankingOnline and cntlRankingEventOnline.
			ApToolStripButtonSelect buttonRanking = (CurrEvent.IsOffline) ? buttonSelectRankingOffline : buttonSelectRankingOnline;

			if (!buttonRanking.Enabled)
				return;

			buttonRanking.PerformClick();

			CntlRankingEventBase cntl = (!CurrEvent.IsOffline)
				? (CntlRankingEventBase)cntlRankingEventOnline
				: (CntlRankingEventBase)cntlRankingEventOffline;
			cntl.FilterCategory = pCategory;
		}


		#region Eigenschaften
		private FlightEventOnOffline currEvent;
		public FlightEventOnOffline CurrEvent
		{
			get
			{
				return currEvent;
			}
			// SetContext tests for null, but the later steps read members of the event, so a value
			// is expected here.
			set
			{
				currEvent = value;
				SetContext();
				cntlFly.CurrEvent = currEvent;
				cntlMyFlights.CurrEvent = currEvent;

				// The cast follows IsOffline, so each ranking control only receives its own event
				// subtype.
				if(currEvent.IsOffline)
					cntlRankingEventOffline.CurrEventOffline = (FlightEventOffline)currEvent;
				else
					cntlRankingEventOnline.CurrEventOnline = (FlightEventOnline)currEvent;

				// Fly is enabled only for an open event. Offline ranking is shown for offline
				// events and enabled once closed. Online ranking is shown and enabled for online
				// events.
				buttonSelectFly.Enabled = currEvent.IsOpen;
				buttonSelectRankingOffline.Visible = CurrEvent.IsOffline;
				buttonSelectRankingOffline.Enabled = currEvent.IsClosed;
				buttonSelectRankingOnline.Visible = CurrEvent.IsOnline;
				buttonSelectRankingOnline.Enabled = CurrEvent.IsOnline;

				// Picks the opening panel. An open event with no NrMyFlights value opens the fly
				// panel; otherwise, such as a closed event or one with flights, the my-flights
				// panel opens.
				if (!CurrEvent.NrMyFlights.HasValue && currEvent.IsOpen)
					buttonSelectFly.PerformClick();
				else
					buttonSelectMyFlights.PerformClick();
			}
		}

		#endregion



	}
}
