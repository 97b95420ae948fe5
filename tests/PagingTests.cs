/*
 * Checks paging through the function cells: Next moves on and wraps, Prior and PREV take cells
 * from the data area, and Isvirtual fills the last cells with disabled placeholders.
 */
using System.Drawing;
using Solvelio.Windows.Controls.ItemView;
using Xunit;

namespace Solvelio.Windows.Controls.Tests
{
    public class PagingTests
    {
        [Fact]
        public void NextPagesOnAndWrapsWithTranslatedLabels()
        {
            var host = new Host(15);
            ItemContainerView.TranslateHandler = text => "T:" + text;
            try
            {
                host.View.PageIndex = 1;
                // Fifteen items do not fit, so the last cell becomes Next and page 1 holds eleven
                // items.
                Assert.Equal("C1,C2,C3,C4,C5,C6,C7,C8,C9,C10,C11,Next", host.Page());
                // The Next label passes through TranslateHandler.
                Assert.Equal("T:Next", host.View[11].Description);
                host.Click("Next");
                Assert.Equal("C12,C13,C14,C15,_,_,_,_,_,_,_,Next", host.Page());
                Assert.Equal(12, host.View[0].Position);
                host.Click("Next");
                // Next on the last page wraps back to page 1.
                Assert.Equal(1, host.View.PageIndex);
            }
            finally
            {
                ItemContainerView.TranslateHandler = null;
            }
        }

        [Fact]
        public void PriorShowsTheFirstItemOfPageTwo()
        {
            var host = new Host(15);
            host.View.IsNeedShowPrior = true;
            host.View.PageIndex = 1;
            Assert.Equal("C1,C2,C3,C4,C5,C6,C7,C8,C9,C10,C11,Next", host.Page());
            host.Click("Next");
            // On page 2 the Prior cell takes cell 10, beside Next; page 1 shows no Prior.
            Assert.Equal("C12,C13,C14,C15,_,_,_,_,_,_,Prior,Next", host.Page());
            Assert.Equal(12, host.View[0].Position);
            host.Click("Prior");
            Assert.Equal("C1,C2,C3,C4,C5,C6,C7,C8,C9,C10,C11,Next", host.Page());
        }

        [Fact]
        public void ParentCodeShowsPrevAfterTheDataCells()
        {
            var host = new Host(15);
            host.View.ParentItemCode = "P";
            host.View.ParentItemForeColor = Color.White;
            host.View.PageIndex = 1;
            // The parent code puts PREV in cell 10, so each page holds ten items and page 2 starts
            // at C11.
            Assert.Equal("C1,C2,C3,C4,C5,C6,C7,C8,C9,C10,PREV,Next", host.Page());
            Assert.Equal(Color.Black, host.View[0].BackColor);
            Assert.Equal(Color.White, host.View[0].ForeColor);
            host.Click("Next");
            Assert.Equal("C11,C12,C13,C14,C15,_,_,_,_,_,PREV,Next", host.Page());
        }

        [Fact]
        public void VirtualPlaceholdersAreNeverFilled()
        {
            var host = new Host(10);
            host.View.Isvirtual = true;
            host.View.PageIndex = 1;
            // With Isvirtual set, Next moves to cell 8 and cells 9 to 11 become disabled
            // placeholders, leaving eight data cells per page.
            Assert.Equal("C1,C2,C3,C4,C5,C6,C7,C8,Next,No9,No10,No11", host.Page());
            Assert.False(host.View[9].Enabled);
            host.Click("Next");
            Assert.Equal("C9,C10,_,_,_,_,_,_,Next,No9,No10,No11", host.Page());
        }
    }
}
