using Xunit;

namespace QuickApps.Tests
{
    public class TopTests
    {
        [Fact]
        public void FirstRunShowsPopupAfterToken()
        {
            using var h = new Harness();
            string screen = h.Show();
            Assert.DoesNotContain("LoadText", screen);
            Assert.Contains("PopUpText", screen);
            Assert.Contains("OnClickNotLogin [button]", screen);
        }
    }
}
