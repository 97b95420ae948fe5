/*
 * Checks what a page load copies from each row into its cell, such as back and text colors, font
 * and type, and that the first load selects cell 0. It also checks that a load with no rows, or
 * with a field name missing, leaves the data cells empty.
 */
using System.Drawing;
using Xunit;

namespace Solvelio.Windows.Controls.Tests
{
    public class LoadTests
    {
        [Fact]
        public void FirstLoadFillsCellsAndSelectsTheFirst()
        {
            var host = new Host(5);
            string mono = FontFamily.GenericMonospace.Name;
            // The values follow Host's column order: position, code, description, back, fore,
            // type, font name, size, then bold, italic, underline and strikeout.
            host.Table.Rows[0].ItemArray = new object[] { 1, "C1", "D1", Color.Yellow.ToArgb(), Color.Blue.ToArgb(), "T1", mono, 14f, true, true, false, false };
            object sender = null;
            host.View.ItemClickEvent += (s, e) => sender = s;
            host.View.PageIndex = 1;

            var first = host.View[0];
            // All five items fit, so no Next cell appears and the remaining cells stay empty.
            Assert.Equal("C1,C2,C3,C4,C5,_,_,_,_,_,_,_", host.Page());
            Assert.Equal("D1", first.Description);
            Assert.Equal(Color.Yellow.ToArgb(), first.BackColor.ToArgb());
            // The row's back color is also kept as the cell's data color, while its empty color
            // comes from the view.
            Assert.Equal(Color.Yellow.ToArgb(), first.ItemHasDataBackColor.ToArgb());
            Assert.Equal(host.View.ItemEmptyBackColor, first.ItemEmptyBackColor);
            Assert.Equal(Color.Blue.ToArgb(), first.ForeColor.ToArgb());
            Assert.Equal(mono, first.Font.Name);
            Assert.Equal(14f, first.Font.Size);
            // Bold and italic are true and underline and strikeout false, which gives this style.
            Assert.Equal(FontStyle.Bold | FontStyle.Italic, first.Font.Style);
            Assert.Equal("T1", first.TypeId);

            var plain = host.View[1];
            // A row with null colors and font gets white, black and the view's own ItemFont
            // instance.
            Assert.Equal(Color.White, plain.BackColor);
            Assert.Equal(Color.Black, plain.ForeColor);
            Assert.Same(host.View.ItemFont, plain.Font);
            Assert.Equal(2, plain.Position);

            // The first load raises ItemClickEvent for cell 0 as if it had been clicked.
            Assert.Same(first, sender);
            Assert.Equal("C1", host.View.SelectedItem.Code);
        }

        [Fact]
        public void NoRowsClearsTheDataCells()
        {
            var host = new Host(15);
            host.View.PageIndex = 1;
            host.Table.Clear();
            // Setting the same page index again still reloads, and the empty result clears every
            // data cell.
            host.View.PageIndex = 1;
            Assert.Equal("_,_,_,_,_,_,_,_,_,_,_,_", host.Page());
        }

        [Fact]
        public void MissingFieldNameLoadsNothing()
        {
            var host = new Host(5);
            // A single null field name is enough to load nothing.
            host.View.ItemFontStrikeoutFieldName = null;
            host.View.PageIndex = 1;
            Assert.Equal("_,_,_,_,_,_,_,_,_,_,_,_", host.Page());
        }
    }
}
