/*
 * Shows the season ranking that matches the selected category and season, taken from the rankings
 * already held in AppData.SeasonRankings. CurrRanking runs each stored ranking through the two
 * filter checks and returns the first match. ApplyFilter then binds that ranking's user ranks to
 * the grid and fills the header and status labels. PrepareData must run before use: it fills and
 * resets the filters, then hooks up the change handlers that re-apply the filter. The download
 * button fetches a fresh ranking for the current pair and replaces the stored match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using sz.Utils;
using sz.UI;
using dorronor.AirshowPilotDataLib;
using static dorronor.Aerobatics.AeroFigures;

namespace dorronor.AirshowPilot
{
    internal partial class CntlAwardsSeasonRanking : CntlBase
    {
        #region Construction
        public CntlAwardsSeasonRanking()
        {
            InitializeComponent();
            if (DesignMode) return;
            // The combos are hosted in a ToolStrip, so they are given this control's
            // BindingContext; their DataSource binding then works like that of an ordinary
            // parented ComboBox.
            comboBoxFilterCategory.ComboBox.BindingContext = BindingContext;
            comboBoxFilterSeason.ComboBox.BindingContext = BindingContext;
            // Season items expose Text and Value. With ValueMember set to Value, SelectedValue is
            // the int season id that ApplyFilterSeason and the download handler test for.
            this.comboBoxFilterSeason.ComboBox.DisplayMember = "Text";
            this.comboBoxFilterSeason.ComboBox.ValueMember = "Value";
        }
        #endregion

        #region public
        public void PrepareData()
        {
            FillFilter();
            ResetFilter();
            ApplyFilter();

            // These handlers are attached only after FillFilter and ResetFilter. Until then,
            // selection changes made while filling the season combo do not run the handler.
            this.comboBoxFilterCategory.SelectedIndexChanged += new EventHandler(filterComboBox_SelectedIndexChanged);
            this.comboBoxFilterSeason.SelectedIndexChanged += new EventHandler(filterComboBox_SelectedIndexChanged);
            SetButtonsEnabled();
        }

        protected override void OnBaseColorChanged(EventArgs e)
        {
            base.OnBaseColorChanged(e);
            // Passes the base color on to the grid so that it follows the control's color.
            dataGridView.ApBaseColor = this.ApBaseColor;
        }


        private void FillFilter()
        {
            this.comboBoxFilterCategory.ComboBox.DataSource = ComboBoxUtils.GetFilter<Category>(false);
            this.comboBoxFilterSeason.ComboBox.DataSource = ComboBoxUtils.GetAllEventSeasonsOnline(AppData.EventList, true);
        }

        private void filterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ApplyFilter();
            SetButtonsEnabled();
        }
        #endregion

        #region protected
        protected override ApToolStripComboBox[] FilterCombos
        {
            // Lists the two filter combos for the base class, category first.
            get { return new ApToolStripComboBox[] { comboBoxFilterCategory, comboBoxFilterSeason }; }
        }

        protected void ApplyFilter()
        {
            // The ranking is read once and used for both the grid and the labels, so the two
            // cannot disagree.
            SeasonRanking rnk = CurrRanking;
            // When nothing matches, an empty array clears the rows of the previous selection
            // instead of leaving them shown.
            dataGridView.DataSource = rnk == null ? new SeasonRank[] { } : rnk.UserRanks;
            SzValueDescr<int> season = this.comboBoxFilterSeason.ComboBox.SelectedItem as SzValueDescr<int>;
            // The header needs both a concrete category and a selected season item; otherwise both
            // labels are blanked.
            if (!comboBoxFilterCategory.IsFilter<Category>() || season == null)
            {
                labelRankingHeader.Text = String.Empty;
                labelRankingStatus.Text = String.Empty;
            }
            else
            {
                labelRankingHeader.Text = MsgMgr.getMsg("520RankingHeader",
                    EnumMapping.GetToolTip(comboBoxFilterCategory.GetFilterValue<Category>()), season.Text);
                if (rnk == null)
                {
                    labelRankingStatus.Text = "520RankingStatusUnknown";
                }
                else if (rnk.IsFinal)
                {
                    labelRankingStatus.Text = "520RankingStatusFinal";
                }
                else
                {
                    // A ranking that is not final shows its cut-off date when it has one. Without
                    // a date, its status is unknown, the same as having no ranking at all.
                    if (rnk.CutOffDateTime.HasValue)
                    {
                        labelRankingStatus.Text = MsgMgr.getMsg("520RankingStatusCutOffDate", rnk.CutOffDateTime);
                    }
                    else
                    {
                        labelRankingStatus.Text = "520RankingStatusUnknown";
                    }
                }
            }
        }

        private bool ApplyFilterCategory(SeasonRanking pRnk)
        {
            ApToolStripComboBoxForIcons comboBox = comboBoxFilterCategory;
            bool ok = true;
            // When the category combo holds no concrete category, every ranking passes this check.
            if (comboBox.IsFilter<Category>())
            {
                ok = pRnk.FigureCategory == comboBox.GetFilterValue<Category>();
            }
            return ok;
        }

        private bool ApplyFilterSeason(SeasonRanking pRnk)
        {
            ApToolStripComboBox comboBox = comboBoxFilterSeason;
            bool ok = true;
            // When no int season id is selected, every ranking passes this check.
            if (comboBox.ComboBox.SelectedValue is int)
            {
                ok = pRnk.SeasonId == (int)comboBox.ComboBox.SelectedValue;
            }
            return ok;
        }

        protected virtual void SetButtonsEnabled()
        {
            // Enabled only when the current ranking contains the user's own entry, which is the
            // row that buttonGoToMyRank_Click selects.
            this.buttonGoToMyRank.Enabled = MyRankFiltered != null;
            this.buttonDownloadSeasonRanking.Enabled = true;
        }
        #endregion

        #region Events
        private void buttonDownloadSeasonRanking_Click(object sender, EventArgs e)
        {
            Cursor SaveCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // A download needs a concrete category and season. Returning here still restores
                // the cursor in the finally block.
                if (!comboBoxFilterCategory.IsFilter<Category>() || !(comboBoxFilterSeason.ComboBox.SelectedValue is int)) return;
                Category cat = comboBoxFilterCategory.GetFilterValue<Category>();
                int seasonId = (int)comboBoxFilterSeason.ComboBox.SelectedValue;
                // A null result leaves the stored rankings and the display unchanged.
                SeasonRanking newRnk = AppData.WebDbAccess.DownloadSeasonRanking(cat, seasonId, AppData.AppOptions.UserId);
                if (newRnk == null) return;
                SeasonRanking oldRnk = this.CurrRanking;
                if (oldRnk != null)
                {
                    // Removing the old match first keeps a single stored ranking for this category
                    // and season, and CurrRanking then returns the new one.
                    AppData.SeasonRankings.Remove(oldRnk);
                }
                AppData.SeasonRankings.Add(newRnk);
                ApplyFilter();
                SetButtonsEnabled();
            }
            catch (Exception ex)
            {
                // Any failure in the download or the list update is reported with the exception's
                // message instead of being thrown on.
                ShowMessage(MsgMgr.getMsg("520DownloadRankingError",
                    ex.Message), MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on success, on an early return and after a handled exception.
                Cursor.Current = SaveCursor;
            }
        }

        private void buttonGoToMyRank_Click(object sender, EventArgs e)
        {
            dataGridView.SelectObject(MyRankFiltered);
        }


        private void textBoxGoToUserRank_TextChanged(object sender, EventArgs e)
        {
            string searchText = this.textBoxGoToUserRank.Text.Trim();
            // Typing only spaces leaves the current selection alone.
            if (String.IsNullOrEmpty(searchText)) return;
            this.dataGridView.SelectByStartString(this.dataGridView.Columns["UserName"], searchText);
        }

        private void textBoxGoToUserRank_Leave(object sender, EventArgs e)
        {
            // Clearing the box raises TextChanged with empty text, which returns early, so the
            // selected row stays where it was.
            this.textBoxGoToUserRank.Clear();
        }
        #endregion

        #region Private
        private SeasonRank MyRankFiltered
        {
            get
            {
                SeasonRanking rnk = CurrRanking;
                if (rnk == null) return null;
                // Returns null when there is no current ranking or when it has no entry flagged
                // ItsMe.
                return rnk.UserRanks.FirstOrDefault(r => r.ItsMe);
            }
        }

        private SeasonRanking CurrRanking
        {
            get
            {
                // With neither filter set, both checks pass, and this returns the first stored
                // ranking of any category and season.
                return AppData.SeasonRankings
                    .Where(rnk => ApplyFilterCategory(rnk))
                    .Where(rnk => ApplyFilterSeason(rnk))
                    .FirstOrDefault();
            }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
