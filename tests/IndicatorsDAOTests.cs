/*
 * Checks the indicator functions against small hand-worked series, and checks that windows running
 * off either end of a series give NaN or null.
 */
using System;
using Xunit;

namespace DAO.Tests
{
    public class IndicatorsDAOTests
    {
        private static readonly double[] Prices = { 10, 11, 10, 12, 15 };

        [Fact]
        public void IndicatorsMatchValuesWorkedByHand()
        {
            // SMA at index 4 over 3 days averages 10, 12 and 15; ROC from index 0 three ahead is
            // (12-10)/10*100 = 20, and from index 4 two back is (15-10)/10*100 = 50.
            Assert.Equal(37.0 / 3, IndicatorsDAO.CalculateSMA(Prices, 4, 3), 10);
            Assert.Equal(20, IndicatorsDAO.CalculateROC(Prices, 0, 3), 10);
            Assert.Equal(50, IndicatorsDAO.CalculateROC(Prices, 4, -2), 10);
            // RSI over indices 0 to 3 sees gains of 1 and 2 and a loss of 1, so 100 - 100/(1+3) =
            // 75.
            Assert.Equal(75, IndicatorsDAO.CalculateRSI(Prices, 3, 3), 10);
            Assert.Equal(10.25, IndicatorsDAO.CalculateEMA(Prices, 2, 3), 10);
            double[] bb = IndicatorsDAO.CalculateBB(Prices, 2, 2, 2);
            // Indices 1 and 2 average 10.5 with a population deviation of 0.5, so the bands are
            // 10.5 plus and minus 2 times 0.5.
            Assert.Equal(new[] { 10.5, 11.5, 9.5 }, bb);

            // a rise then a gap below the previous close: TR 1 + 3.5, +DM 1 + 0, -DM 0 + 3
            double[] high = { 10, 11, 10 }, low = { 9, 10, 7 }, close = { 10, 10.5, 8 };
            Assert.Equal(100 / 4.5, IndicatorsDAO.CalculateDIU(close, high, low, 2, 2), 10);
            Assert.Equal(300 / 4.5, IndicatorsDAO.CalculateDID(close, high, low, 2, 2), 10);
            // Typical prices rise from 29/3 to 10.5 and then fall to 25/3, so with unit volumes
            // MFI is 100 times 10.5 over (10.5 + 25/3).
            Assert.Equal(1050 / (10.5 + 25 / 3.0), IndicatorsDAO.CalculateMFI(close, high, low, new long[] { 1, 1, 1 }, 2, 2), 10);
        }

        [Fact]
        public void IndicatorsGiveNaNOrNullWhereTheWindowLeavesTheSeries()
        {
            Assert.True(double.IsNaN(IndicatorsDAO.CalculateSMA(Prices, 1, 3)));
            Assert.True(double.IsNaN(IndicatorsDAO.CalculateRSI(Prices, 2, 3)));
            Assert.True(double.IsNaN(IndicatorsDAO.CalculateROC(Prices, 3, 2)));
            Assert.True(double.IsNaN(IndicatorsDAO.CalculateROC(Prices, 1, -2)));
            Assert.True(double.IsNaN(IndicatorsDAO.CalculateROC(Prices, 1, 0)));
            Assert.True(double.IsNaN(IndicatorsDAO.CalculateEMA(Prices, 5, 3)));
            Assert.Null(IndicatorsDAO.CalculateBB(Prices, 0, 2, 2));
            Assert.Null(IndicatorsDAO.CalculateMACD(Prices, 5, 12, 26, 9));
        }
    }
}
