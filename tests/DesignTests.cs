/*
 * Covers the staging column used in design mode: DataCheck fails while it holds an item and
 * reports through the static handlers, and ResetDesignItems empties it by type or entirely.
 */
using Solvelio.Windows.Controls.ItemView;
using Xunit;

namespace Solvelio.Windows.Controls.Tests
{
    public class DesignTests
    {
        [Fact]
        public void DataCheckRefusesWhileStagingHoldsAnItem()
        {
            var host = new Host(5);
            host.View.PageIndex = 1;
            Assert.True(host.View.DataCheck());

            string message = null;
            // These handlers are static and shared by every view, so the finally block restores
            // them to null.
            ItemContainerView.ShowMessageHandler = text => message = text;
            ItemContainerView.TranslateHandler = text => "T:" + text;
            try
            {
                // Cell 13 is the second staging cell; the staging indexes come after the twelve
                // grid cells.
                host.Drag(0, 13);
                Assert.False(host.View.DataCheck());
                Assert.Equal("T:Temp button must be arranged", message);
                // With design mode off the staged item is no longer checked, so the same state
                // passes.
                host.View.IsDesignMode = false;
                Assert.True(host.View.DataCheck());
            }
            finally
            {
                ItemContainerView.ShowMessageHandler = null;
                ItemContainerView.TranslateHandler = null;
            }
        }

        [Fact]
        public void ResetDesignItemsClearsByTypeOrAll()
        {
            var host = new Host(5);
            host.Table.Rows[0]["Type"] = "A";
            host.Table.Rows[1]["Type"] = "B";
            host.View.PageIndex = 1;
            host.Drag(0, 12);
            host.Drag(1, 13);

            host.View.ResetDesignItems("A");
            // Only C1 is of type "A", so C2 stays in cell 13 until the call with null clears it.
            Assert.Equal("", host.View[12].Code);
            Assert.Equal("C2", host.View[13].Code);
            host.View.ResetDesignItems(null);
            Assert.Equal("", host.View[13].Code);
        }
    }
}
