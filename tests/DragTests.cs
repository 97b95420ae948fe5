/*
 * Drives drag-and-drop through Host.Drag and checks which cell contents move and which position
 * changes are reported.
 */
using System.Collections.Generic;
using System.Drawing;
using Xunit;

namespace Solvelio.Windows.Controls.Tests
{
    public class DragTests
    {
        [Fact]
        public void SwapsContentAndReportsPositions()
        {
            var host = new Host(15);
            host.Table.Rows[1]["Back"] = Color.Yellow.ToArgb();
            host.Table.Rows[1]["Type"] = "T2";
            var moves = new List<string>();
            host.View.PositionChangedEvent += (item, from, to) => moves.Add(item.Code + ":" + from + ">" + to);
            host.View.PageIndex = 1;

            // Moving C1 into staging cell 12 reports C1:1>0 and leaves grid cell 0 empty.
            host.Drag(0, 12);
            Assert.Equal("C1", host.View[12].Code);
            Assert.Equal("D1", host.View[12].Description);
            // Dropping C2 on C4's cell swaps them: C2 takes position 4 with its own back color and
            // type, and C4 takes position 2.
            host.Drag(1, 3);
            Assert.Equal("_,C4,C3,C2,C5,C6,C7,C8,C9,C10,C11,Next", host.Page());
            Assert.Equal(Color.Yellow.ToArgb(), host.View[3].BackColor.ToArgb());
            Assert.Equal("T2", host.View[3].TypeId);
            Assert.Equal(4, host.View[3].Position);
            Assert.Equal(new[] { "C1:1>0", "C2:2>4", "C4:4>2" }, moves);
        }

        [Fact]
        public void RefusesSameCellDisabledAndFunctionCells()
        {
            var host = new Host(10);
            host.View.Isvirtual = true;
            int moves = 0;
            host.View.PositionChangedEvent += (item, from, to) => moves++;
            host.View.PageIndex = 1;
            string page = host.Page();

            // With ten items and Isvirtual set, cell 8 is Next and cell 9 is a disabled
            // placeholder; these drags use the same cell, the disabled one, Next as source and
            // Next as target.
            host.Drag(1, 1);
            host.Drag(9, 0);
            host.Drag(8, 0);
            host.Drag(0, 8);
            // A refused drop ends the drag: a later press on an empty cell moves nothing.
            host.Drag(12, 13);
            // Every refused drop leaves the page unchanged and reports no move.
            Assert.Equal(page, host.Page());
            Assert.Equal(0, moves);
        }
    }
}
