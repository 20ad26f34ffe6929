using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dorronor.UISim;
using sz.FSSimObjects;
using Xunit;

namespace Tests
{
    /// <summary>Part 008: the simulator-object selector on a form.</summary>
    public class UISimTests
    {
        /// <summary>
        /// Resolves three directory levels above the test binaries to reach the stub simulator
        /// content folder.
        /// </summary>
        private static readonly string ContentDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
            "..", "..", "..", "stubs", "FlightSimulator", "Content"));

        [Fact]
        public void SelectorListsFiltersByCreatorAndReportsSelection()
        {
            FSSimObjList installed = new FSSimObjList(ContentDir);
            using (Form form = new Form())
            {
                SzFSSimObjSelector selector = new SzFSSimObjSelector { Dock = DockStyle.Fill };
                form.Controls.Add(selector);
                // Showing the form creates control handles before the list is assigned; a
                // DataGridView does not generate bound rows without them, so the row count check
                // would fail.
                form.Show();
                selector.listToSelectFrom = installed;
                int selections = 0;
                selector.SelectionChanged += (s, e) => selections++;

                Assert.Equal(installed.Count, selector.DataGridView1.Rows.Count);

                selector.ComboBoxCreatedBy.SelectedItem = "Stand-in";
                Assert.Equal(new[] { "Extra 300 (stand-in)", "Piper Cub (stand-in)" },
                    selector.DataGridView1.Rows.Cast<DataGridViewRow>().Select(r => ((FSSimObj)r.DataBoundItem).DisplayName));

                FSSimObj cub = installed["Stand-in Piper Cub"];
                selector.InitialFSSimObj = cub;
                // Checks reference identity, so the selector must hand back the same instance.
                Assert.Same(cub, selector.selectedFSSimObj);
                Assert.True(selections > 0);
            }
        }
    }
}
