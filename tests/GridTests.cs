using System;
using Solvelio.Windows.Controls.ItemView;
using Xunit;

namespace Solvelio.Windows.Controls.Tests
{
    public class GridTests
    {
        [Fact]
        public void BuildsRowMajorCellsAndStagingColumn()
        {
            var view = new ItemContainerView { RowCount = 3, ColumnCount = 4 };
            Assert.Equal(12 + 3, view.Controls.Count);
            // Cell (1, 2): border 2 + padding 2 + 2 * 92 across, 4 + 57 down.
            Assert.Equal(new System.Drawing.Rectangle(188, 61, 90, 55), view[6].Bounds);
            // Staging column: 4 + 92 * 4 + 2 + 2.
            Assert.Equal(376, view[12].Left);
            Assert.Equal(new System.Drawing.Size(470, 177), view.ComputerSize(view.ItemSize));
            Assert.Throws<IndexOutOfRangeException>(() => view[15]);
        }
    }
}
