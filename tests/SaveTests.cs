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
            Storage.JailAddTime = 3;
            GameManager.Instance.Save();
            Thread.Sleep(3000);

            Start();

            Assert.Equal(4, Storage.Level);
            Assert.Contains("Tool-Axes", Storage.OpenedTools);
            // Three seconds closed at one sinner each three: one more in the jail, paying its coins.
            Assert.Equal(2, Storage.JailSinners.Count);
            Assert.Equal(1234 + 2, Storage.Coins);
        }
    }
}
