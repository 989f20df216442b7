/*
 * Checks the number types behind cash, gear score and prices: arithmetic with doubles, floats and
 * other instances, comparisons, and the short suffixed text.
 */
using Xunit;

// All cash, gear score and prices are BigNumber or UnitAmount: their arithmetic and display.
public class BigNumberTests
{
    [Fact]
    public void ArithmeticAndComparisonKeepTheValue()
    {
        BigNumber cash = new BigNumber(1500);
        cash = cash + 500;
        cash = cash - new BigNumber(250);
        Assert.Equal(1750d, cash.GetValue());
        Assert.True(cash > new BigNumber(1000));
        Assert.Equal(7.5d, (new BigNumber(3) * 2.5f).GetValue());
    }

    /// <summary>
    /// The cases expect three significant digits, cut rather than rounded: 7.256 gives 7.25, 45.67
    /// gives 45.6 and 45600 gives 45.6K.
    /// </summary>
    [Theory]
    [InlineData(7.256, "7.25")]
    [InlineData(45.67, "45.6")]
    [InlineData(45600, "45.6K")]
    [InlineData(1234567, "1.23M")]
    public void AmountIsShownWithItsSuffix(double value, string shown)
    {
        Assert.Equal(shown, new BigNumber(value).GetAmount());
    }

    [Fact]
    public void UnitAmountAddsAcrossExponents()
    {
        // 1500 plus 250 is 1750, compared to one decimal place.
        UnitAmount a = new UnitAmount("1.5E+003", UnitType.Soft);
        UnitAmount b = new UnitAmount("2.5E+002", UnitType.Soft);
        UnitAmount sum = a + b;
        Assert.Equal(1750f, sum.GetAmountFloat(), 1);
        Assert.True(sum > a);
    }
}
