using System.Linq;
using EditorDotNet.BottomPanel;
using EditorDotNet.BottomPanel.Footer;
using Xunit;

namespace Snagit.Tests
{
    /// <summary>The footer's multi-page popup, the host's bottom panel controller faked.</summary>
    public class EditorFooterTests
    {
        [Fact]
        public void ThePageBoxGoesToTheTypedPageAndIgnoresOtherText()
        {
            var footer = new FooterViewModel(HostFake.Of<IBottomPanelController>(out var controller), null, null, null, null, null, null, null, null);

            footer.GoToPageCommand.Execute("3");
            footer.GoToPageCommand.Execute("three");

            Assert.Equal(new object[] { 3 }, controller.Calls.Where(c => c.Method == "GoToPage").Select(c => c.Args[0]));
        }
    }
}
