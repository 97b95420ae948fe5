/*
 * Checks that clicking a loaded cell by its code raises ItemClickEvent with that cell as sender
 * and makes it SelectedItem, carrying the code, description and position of its row.
 */
using Xunit;

namespace Solvelio.Windows.Controls.Tests
{
    public class ClickTests
    {
        [Fact]
        public void ClickSelectsTheItemAndRaisesItemClick()
        {
            var host = new Host(5);
            object sender = null;
            host.View.ItemClickEvent += (s, e) => sender = s;
            host.View.PageIndex = 1;
            host.Click("C3");
            Assert.Same(host.View[2], sender);
            Assert.Equal("C3", host.View.SelectedItem.Code);
            Assert.Equal("D3", host.View.SelectedItem.Description);
            Assert.Equal(3, host.View.SelectedItem.Position);
        }
    }
}
