using FishGame.Utils;
using Xunit;

namespace FishGame.Tests
{
    /// <summary>
    /// The number rules the screens show money with: coin amounts with a unit (main page, fish store, rewards),
    /// diamonds as yuan (wallet, withdraw, user center) and yesterday's earnings (bonus fish page).
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Coins: no unit below 1000 (trailing zeros dropped), else two decimals of the largest unit reached,
        /// the unit taken at its exact power of ten.
        /// </summary>
        [Theory]
        [InlineData(12.5, "12.5")]
        [InlineData(1000, "1.00K")]
        [InlineData(1234567, "1.23M")]
        [InlineData(2.5e12, "2.50t")]
        [InlineData(1e21, "1.00s")]
        [InlineData(3.3e45, "3.30Qt")]
        public void CoinsShowWithTheirUnit(double coins, string shown)
        {
            Assert.Equal(shown, CoinsConvertUtils.TransUnit(coins));
        }

        /// <summary>
        /// Diamonds are worth 1 yuan a 10000, cut (never rounded) to the fen above 100 diamonds and to a tenth
        /// of a fen up to 100.
        /// </summary>
        [Theory]
        [InlineData(7000, "0.7")]
        [InlineData(55, "0.005")]
        public void DiamondsShowAsYuanCutToTheFen(int diamonds, string yuan)
        {
            Assert.Equal(yuan, DiamondsConvertUtils.ToRMB(diamonds));
        }

        /// <summary>Yesterday's earnings (yuan) are cut, not rounded, to two decimals; an amount of two decimals
        /// stays as it is.</summary>
        [Theory]
        [InlineData(1.239, 1.23)]
        [InlineData(0.29, 0.29)]
        public void EarningsAreCutToTwoDecimals(double earnings, double shown)
        {
            Assert.Equal(shown, CarGame.Utils.StringUtils.FormatDouble2(earnings));
        }
    }
}
