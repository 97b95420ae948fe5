/*
 * Checks the grid geometry: cells are laid out row by row at a 2-pixel spacing, with a staging
 * column on the right in design mode, plus sizing from an item size and the painted border and
 * separator.
 */
using System;
using System.Drawing;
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
            // Twelve grid cells plus one staging cell per row.
            Assert.Equal(12 + 3, view.Controls.Count);
            // Cell (1, 2): border 2 + padding 2 + 2 * 92 across, 4 + 57 down.
            Assert.Equal(new Rectangle(188, 61, 90, 55), view[6].Bounds);
            // Staging column: 4 + 92 * 4 + 2 + 2.
            Assert.Equal(376, view[12].Left);
            // At the default item size the panel needs 470 x 177.
            Assert.Equal(new Size(470, 177), view.ComputerSize(view.ItemSize));
            // Valid indexes run from 0 to 14, so 15 and -1 throw.
            Assert.Throws<IndexOutOfRangeException>(() => view[15]);
            Assert.Throws<IndexOutOfRangeException>(() => view[-1]);

            // Without design mode there is no staging column, only the twelve grid cells.
            Assert.Equal(12, new ItemContainerView { IsDesignMode = false, RowCount = 3, ColumnCount = 4 }.Controls.Count);
        }

        [Fact]
        public void ResizeItemsRefitsCellsToThePanel()
        {
            var view = new ItemContainerView { RowCount = 3, ColumnCount = 4 };
            // ComputerSize followed by ResizeItems recovers the 100 x 60 item size.
            view.Size = view.ComputerSize(new Size(100, 60));
            view.ResizeItems();
            Assert.Equal(new Size(100, 60), view.ItemSize);
            // Cell 5 is at row 1, column 1, with a pitch of 102 by 62 from the 4-pixel offset: 4 +
            // 102 = 106 and 4 + 62 = 66.
            Assert.Equal(new Rectangle(106, 66, 100, 60), view[5].Bounds);
            Assert.Equal(4 + 102 * 4 + 4, view[12].Left);
        }

        [Fact]
        public void PaintsBorderAndStagingLine()
        {
            var view = new ItemContainerView { RowCount = 3, ColumnCount = 4 };
            view.Size = view.ComputerSize(view.ItemSize);
            using (var bitmap = new Bitmap(view.Width, view.Height))
            {
                view.DrawToBitmap(bitmap, new Rectangle(Point.Empty, view.Size));
                // Pixel column 1 lies in the border; column 373 is the separator between the grid
                // end at 372 and the staging column at 376.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(1, 90).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(373, 90).ToArgb());
            }
        }
    }
}
