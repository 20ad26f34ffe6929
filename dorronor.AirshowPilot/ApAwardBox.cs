/*
 * Shows one flight event with the award the user got for it: date, description, airport and ICAO
 * code as text, plus icons for the award, the figure category and the on/offline flag. The static
 * constructor builds three image lists once, keyed by enum names, and shares them among all
 * instances. Assigning EventAndFlight calls DisplayValues, which selects each icon by setting
 * ImageKey to the matching enum's ToString. A click on the award button is passed on as the
 * control's own Click.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using sz.UI;
using dorronor.AirshowPilotDataLib;
using dorronor.Aerobatics;

namespace dorronor.AirshowPilot {
    /// <summary>
    /// Display an Aerobatic FlightEvent with the pilot's award that he got for this 
    /// event towards his Airshow Pilot
    /// </summary>
    internal partial class ApAwardBox : UserControl {

        public ApAwardBox() {
            InitializeComponent();
            // The designer images are cleared, so nothing shows until DisplayValues sets an
            // ImageKey into the lists attached below.
            labelOnOffline.Image = null;	// will be filled with Schedule or TimeTrial
            labelCategory.Image = null;
            buttonAward.Image = null;	// filled by DisplayValues

            // The hover and pressed color is the frame's sky blue, lightened by a factor of 1.35.
            Color hoverColor = ControlPaint.Light(ColorMgr.getColor(ColorMgr.ColorType.SkyBlueBright), 1.35f);
            // for some reason colors are fixed blue in designer, so I change them here
            buttonAward.FlatAppearance.MouseDownBackColor = hoverColor;
            buttonAward.FlatAppearance.MouseOverBackColor = hoverColor;

            // frame around the award button
            panelBorder.BackColor = ColorMgr.getColor(ColorMgr.ColorType.SkyBlueBright);
            // The border panel has a padding of 1, so the white table sits inside a one-pixel
            // frame in the border color.
            tableLayoutPanel.BackColor = ColorMgr.getColor(ColorMgr.ColorType.White);

            // These lists are static and shared, so they are not added to components and are not
            // disposed with this control.
            buttonAward.ImageList = _imageListAward;
            labelCategory.ImageList = _imageListCategory;
            labelOnOffline.ImageList = _imageListOnOffline;

            buttonAward.Click += new EventHandler(buttonAward_Click);
        }


        static ApAwardBox() {
            _imageListAward = new ImageList();
            _imageListAward.ImageSize = new Size(AppIcons.SizeOfIconsLarge, AppIcons.SizeOfIconsLarge);
            _imageListAward.ColorDepth = ColorDepth.Depth32Bit;
            foreach (FlightFlownByUser.Award award in Enum.GetValues(typeof(FlightFlownByUser.Award))) {
                // Award.None gets no image, so a "None" ImageKey finds no entry in the list.
                if (award != FlightFlownByUser.Award.None) {
                    _imageListAward.Images.Add(award.ToString(), EnumMapping.GetIcon_L(award));
                }
            }
            _imageListCategory = new ImageList();
            _imageListCategory.ImageSize = new Size(AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
            _imageListCategory.ColorDepth = ColorDepth.Depth32Bit;
            // Every category is added, so any FigureCategory value has a key in the list.
            foreach (AeroFigures.Category cat in Enum.GetValues(typeof(AeroFigures.Category))) {
                _imageListCategory.Images.Add(cat.ToString(), EnumMapping.GetIcon(cat));
            }
            _imageListOnOffline = new ImageList();
            _imageListOnOffline.ImageSize = new Size(AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
            _imageListOnOffline.ColorDepth = ColorDepth.Depth32Bit;
            foreach (FlightEventOnOffline.OnOffline onOffline in Enum.GetValues(typeof(FlightEventOnOffline.OnOffline))) {
                _imageListOnOffline.Images.Add(onOffline.ToString(), EnumMapping.GetIcon(onOffline));
            }
        }

        void DisplayValues() {
            // A null value hides the box rather than clearing its labels.
            if (EventAndFlight == null) {
                Visible = false;
                return;
            }
            Visible = true;

            labelDate.Text = EventAndFlight.FlightEvent.DateTimeLocal.ToShortDateString();
            labelEventDescr.Text = EventAndFlight.FlightEvent.Description;
            labelAirport.Text = EventAndFlight.FlightEvent.LocAirport;
            labelIcao.Text = EventAndFlight.FlightEvent.LocICAO;

            // These keys must match the enum names used as keys when the static lists were filled.
            buttonAward.ImageKey = EventAndFlight.MyFlight.AwardGot.ToString();
            labelOnOffline.ImageKey = EventAndFlight.FlightEvent.OnOfflineFlag.ToString();
            labelCategory.ImageKey = EventAndFlight.MyFlight.FigureCategory.ToString();

            toolTip.SetToolTip(labelCategory, EnumMapping.GetToolTip(EventAndFlight.MyFlight.FigureCategory));
            toolTip.SetToolTip(buttonAward, EnumMapping.GetToolTip(EventAndFlight.MyFlight.AwardGot));
            toolTip.SetToolTip(labelOnOffline, EnumMapping.GetToolTip(EventAndFlight.FlightEvent.OnOfflineFlag));
        }

        void buttonAward_Click(object sender, EventArgs e) {
            // The click is raised as the control's own Click, so a parent subscribes to the box
            // instead of the inner button.
            OnClick(e);
        }


        #region properties

        /// <summary>
        /// This UserControl showa 1 one award box, from this EventAndFlight object
        /// </summary>
        public EventAndFlight EventAndFlight {
            get { return eventAndFlight; }
            set {
                // Assigning the same value again skips the refresh.
                if (eventAndFlight == value) return;
                eventAndFlight = value;
                DisplayValues();
            }
        }

        #endregion // properties





        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        EventAndFlight eventAndFlight;
        static ImageList _imageListAward;
        static ImageList _imageListCategory;
        static ImageList _imageListOnOffline;

    }
}
