using System.Windows.Forms;
using Xunit;

namespace FluidTools.Tests.Dlg004
{
    // The closable tabs of the library window and the object browser (FluidTools.TabControlX).
    public class ClosableTabTests
    {
        private class Tabs : TabControlX
        {
            public bool CanClose(TabPage page) { return OnTabCanClose(page); }
            public void Click(int index) { OnTabCloseClicked(index); }
        }

        [Fact]
        public void OnlyPagesTitledAsClosableCanBeClosedAndTheClickNamesThePage()
        {
            using (var tabs = new Tabs())
            {
                var fixedPage = new TabPage();
                var openPage = new TabPage();
                tabs.TabPages.Add(fixedPage);
                tabs.TabPages.Add(openPage);
                tabs.SetTabTitle(fixedPage, "Standard", false);
                tabs.SetTabTitle(openPage, "Mine");

                Assert.False(tabs.CanClose(fixedPage));
                Assert.True(tabs.CanClose(openPage));

                int closed = -1;
                tabs.TabCloseClicked += (s, e) => closed = e.Index;
                tabs.Click(1);
                Assert.Equal(1, closed);
            }
        }
    }
}
