using System;
using System.Linq;
using System.Windows.Forms;

namespace sz.UI
{
    /// <summary>Data grid in the Grid font that selects rows by their bound object or by the start of a cell text.</summary>
    public class SzDataGridView : DataGridView
    {
        public SzDataGridView()
        {
            Font = FontMgr.getFont(FontMgr.FontType.Grid);
        }

        /// <summary>Selects the row bound to the object and scrolls it into view; nothing happens if no row holds it.</summary>
        public void SelectObject(object pObject)
        {
            if (pObject == null)
            {
                return;
            }
            foreach (DataGridViewRow row in Rows)
            {
                if (pObject.Equals(row.DataBoundItem))
                {
                    SelectRow(row.Index, -1);
                    return;
                }
            }
        }

        /// <summary>Selects the first row whose cell in the column starts with the text (case ignored).</summary>
        public void SelectByStartString(DataGridViewColumn pColumn, string pStart)
        {
            if (pColumn == null)
            {
                return;
            }
            foreach (DataGridViewRow row in Rows)
            {
                object value = row.Cells[pColumn.Index].FormattedValue;
                if (value != null && value.ToString().StartsWith(pStart, StringComparison.CurrentCultureIgnoreCase))
                {
                    SelectRow(row.Index, pColumn.Index);
                    return;
                }
            }
        }

        /// <summary>Makes the cell the current one, which selects it (its row in full-row mode).</summary>
        public void SelectCell(int pRow, int pCol)
        {
            if (pRow >= 0 && pRow < Rows.Count && pCol >= 0 && pCol < Columns.Count)
            {
                SelectRow(pRow, pCol);
            }
        }

        private void SelectRow(int pRow, int pCol)
        {
            DataGridViewRow row = Rows[pRow];
            DataGridViewColumn column = pCol >= 0 && Columns[pCol].Visible
                ? Columns[pCol] : Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).FirstOrDefault();
            if (column == null || !row.Visible)
            {
                return;
            }
            ClearSelection();
            CurrentCell = row.Cells[column.Index];
            if (SelectionMode == DataGridViewSelectionMode.FullRowSelect || SelectionMode == DataGridViewSelectionMode.RowHeaderSelect)
            {
                row.Selected = true;
            }
            else
            {
                row.Cells[column.Index].Selected = true;
            }
            if (!row.Displayed)
            {
                FirstDisplayedScrollingRowIndex = pRow;
            }
        }
    }
}
