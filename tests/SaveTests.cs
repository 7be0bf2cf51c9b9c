using System.Threading;
using Xunit;

namespace Tests
{
    public class SaveTests : GameTest
    {
        [Fact]
        public void ProgressIsSavedAndLoadedWithTheSinnersThatArrivedWhileClosed()
        {
            Start();
            Storage.Coins = 1234;
            Storage.Level = 4;
            Storage.OpenedTools.Add("Tool-Axes");
            Storage.JailSinners.Add("Sinner-Banker");
            Storage.JailAddTime = 1;
            GameManager.Instance.Save();
            Thread.Sleep(2100);

            Start();

            Assert.Equal(4, Storage.Level);
            Assert.Contains("Tool-Axes", Storage.OpenedTools);
            // Two seconds closed at one sinner a second: two more in the jail, each paying coins.
            Assert.Equal(3, Storage.JailSinners.Count);
            Assert.Equal(1234 + 2 * 2, Storage.Coins);
        }
    }
}
