/*
 * Uses xUnit to check that sellelor.Rand gives fixed results at 100 and -1, and that PercentOf
 * computes a percentage.
 */
using SelleLor;
using Xunit;

public class SelleLorTests
{
    [Fact]
    public void RandComparesARollOf0To99WithThePercent()
    {
        // Repeated 200 times so that any result varying between calls would surface.
        for (int i = 0; i < 200; i++)
        {
            Assert.Equal(1, sellelor.Rand(100));
            Assert.Equal(0, sellelor.Rand(-1));
        }
        // 25 out of 200 is 12.5 percent.
        Assert.Equal(12.5f, sellelor.PercentOf(25, 200));
    }
}
