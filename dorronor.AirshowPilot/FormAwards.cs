/*
 * Sets up the awards form with two page buttons, each tied to a panel that holds an awards
 * control, and clicks the personal awards button when the form is created.
 */
using System;
using System.Windows.Forms;

using sz.UI;

namespace dorronor.AirshowPilot
{
    internal partial class FormAwards : ApSubFormBase
    {
        public FormAwards()
        {
            InitializeComponent();

            AddSelectiveItems(toolStripMySelection);

            buttonSelectMyAwards.AddFilterItems(cntlMyAwards.toolStripMyFilter);
            buttonSelectSeasonRanking.AddFilterItems(cntlSeasonRanking.toolStripFilter);
            buttonSelectSeasonRanking.AddFunctionalItems(cntlSeasonRanking.toolStripFunction);

            // Both panels fill the form and start hidden. The click below checks the My Awards
            // button and unchecks the other buttons on its strip.
            panelMyAwards.Dock = DockStyle.Fill;
            panelSeasonRanking.Dock = DockStyle.Fill;
            panelMyAwards.Visible = false;
            panelSeasonRanking.Visible = false;

            buttonSelectMyAwards.PerformClick();
        }

        public void PrepareShow()
        {
            // The season ranking button is shown only in online mode.
            buttonSelectSeasonRanking.Visible = AppData.AppOptions.IsModeOnlineSet;

            cntlMyAwards.PrepareData();
            cntlSeasonRanking.PrepareData();

        } // PrepareShow()

        protected override void OnBaseColorChanged(EventArgs e)
        {
            base.OnBaseColorChanged(e);

            this.cntlSeasonRanking.ApBaseColor = this.ApBaseColor;
        }

    }
}
