/*
 * Computes technical indicators for one bar of a price series. Each public method takes parallel
 * arrays indexed by bar, a current index and a look-back period, and returns one value, or a small
 * array, for that index. Most methods first check that the window ending at curIndex fits in the
 * array, and return NaN, or null for array results, when it does not. Windows that compare each
 * bar with the one before it must start at index 1 or later. Bollinger Bands build on the SMA and
 * a private standard deviation, and MACD builds on repeated EMA calls. The class holds no state,
 * so calls can come in any order.
 */
using System;

namespace DAO
{
	public static class IndicatorsDAO
	{
		public static double CalculateRSI(double[] closePrices, int curIndex, int period)
		{
			// The window covers bars curIndex-period+1 through curIndex, and each step also reads
			// bar i-1, so the first bar of the window must be at least 1. For example, curIndex 14
			// with period 14 starts at bar 1 and reads back to bar 0.
			if(curIndex - period + 1 < 1 || curIndex > closePrices.Length - 1)
				return double.NaN;

			// conmpute relative strength
			double avgGain = 0, avgLoss = 0;
			for(int i = curIndex - period + 1; i <= curIndex; i++)
			{
				double change = closePrices[i] - closePrices[i - 1];
				// Gains and losses are plain sums over the window, not smoothed averages, and an
				// unchanged close adds to neither. The ratio gain*100/(gain+loss) keeps the result
				// in 0..100; for example, gains of 6 and losses of 2 give 75.
				if(change > 0)
					avgGain += change;
				else if(change < 0)
					avgLoss += Math.Abs(change);
			}

			// compute rsi
			double rsi = avgGain * 100 / (avgGain + avgLoss);
			return rsi;
		}
		//========================================================
		public static double CalculatePSY(double[] closePrices, int curIndex, int period)
		{
			if(curIndex - period + 1 < 1 || curIndex > closePrices.Length - 1)
				return double.NaN;

			// count rising days
			int countUp = 0;
			for(int i = curIndex - period + 1; i <= curIndex; i++)
			{
				// Only a close strictly above the previous close counts as up. Dividing by period
				// turns the count into a percentage; for example, 9 up bars out of 12 give 75.
				if(closePrices[i] > closePrices[i - 1])
					countUp ++;
			}

			// compute PSY
			double PSY = (double)countUp / period * 100;
			return PSY;
		}
		//========================================================
		private static double FindMax(double a, double b, double c)
		{
			// Returns the largest of three values. The directional indicators use it for the true
			// range of a single bar.
			double max = a;
			if (b > max)
				max = b;
			if (c > max)
				max = c;
			return max;
		}
		//========================================================
		public static double CalculateDIU(double[] closePrices, double[] highPrices, double[] lowPrices, int curIndex, int period)
		{
			if(curIndex - period + 1 < 1 || curIndex > closePrices.Length - 1)
				return double.NaN;
			// conmpute 
			double PLUS_DM = 0, TR = 0;
			for(int i = curIndex - period + 1; i <= curIndex; i++)
			{
				// Only a rise of the high over the previous high adds to the directional movement;
				// a lower high adds 0.
				PLUS_DM += Math.Max(0, highPrices[i] - highPrices[i - 1]);
				// The true range of bar i is the largest of high minus low, high minus previous
				// close, and previous close minus low. For example, high 12, low 10 and previous
				// close 8 give max(2, 4, -2) = 4.
				double TRI = FindMax(highPrices[i] - lowPrices[i], highPrices[i] - closePrices[i - 1], closePrices[i - 1] - lowPrices[i]);
				TR += TRI; 
			}

			// compute DIU
			double DIU = PLUS_DM / TR * 100;
			return DIU;
		}
		//========================================================
		public static double CalculateDID(double[] closePrices, double[] highPrices, double[] lowPrices, int curIndex, int period)
		{
			if(curIndex - period + 1 < 1 || curIndex > closePrices.Length - 1)
				return double.NaN;
			// conmpute 
			double MINUS_DM = 0, TR = 0;
			for(int i = curIndex - period + 1; i <= curIndex; i++)
			{
				// This mirrors the up case: only a drop of the low below the previous low counts,
				// and the same summed true range is the divisor.
				MINUS_DM += Math.Max(0, lowPrices[i - 1] - lowPrices[i]);
				double TRI = FindMax(highPrices[i] - lowPrices[i], highPrices[i] - closePrices[i - 1], closePrices[i - 1] - lowPrices[i]);
				TR += TRI; 
			}

			// compute DID
			double DID = MINUS_DM / TR * 100;
			return DID;
		}
		//========================================================
		public static double CalculateVR(double[] closePrices, long[] volumes, int curIndex, int period)
		{
			if(curIndex - period + 1 < 1 || curIndex > closePrices.Length - 1)
				return double.NaN;
			// conmpute 
			long upVolume = 0, downVolume = 0;
			// khoi lang tong
			long totalVolume = 0;
			for(int i = curIndex - period + 1; i <= curIndex; i++)
			{
				totalVolume += volumes[i];
				// Each bar's volume goes to the up sum or the down sum according to its close
				// against the previous close; an unchanged close adds to neither. The result is a
				// plain ratio, not a percentage; for example, 3000 up and 1500 down give 2.
				if(closePrices[i] > closePrices[i - 1])
				{
					upVolume += volumes[i];
				}
				else if(closePrices[i] < closePrices[i - 1])
				{
					downVolume += volumes[i];
				}
			}

			totalVolume /= 2; // khoi luong bien dong trung binh
			
			// compute volume ratio
			double VR = (double)upVolume / downVolume;
			return VR;
		}
		//======================================================
		public static double CalculateMFI(double[] closePrices, double[] highPrices, double[] lowPrices,long[] volumes, int curIndex, int period)
		{
			if(curIndex - period + 1 < 1 || curIndex > closePrices.Length - 1)
				return double.NaN;
			// conmpute typicalPrice 
			double positiveMoneyFlow = 0, negativeMoneyFlow = 0;
			for(int i = curIndex - period + 1; i <= curIndex; i++)
			{
				// Typical price is the mean of close, high and low. A bar's flow is its typical
				// price times its volume.
				double typicalPrice = (closePrices[i] + highPrices[i] + lowPrices[i]) / 3;
				double prevTypicalPrice = (closePrices[i-1] + highPrices[i-1] + lowPrices[i-1]) / 3;
				// The bar's typical price is compared with the previous bar's to choose the side,
				// and equal values add to neither. The result is positive flow as a percentage of
				// all flow; for example, 300 positive and 100 negative give 75.
				if(typicalPrice > prevTypicalPrice)
				{
					positiveMoneyFlow += (typicalPrice * volumes[i]);
				}
				else if(typicalPrice < prevTypicalPrice)
				{
					negativeMoneyFlow += (typicalPrice * volumes[i]);
				}
				
			}

			// compute MFI
			double MFI = positiveMoneyFlow * 100 / (positiveMoneyFlow + negativeMoneyFlow);
			return MFI;
		}
		//=======================================================
		public static double CalculateSMA(double[] closePrices, int curIndex, int period)
		{
			// Here the window may start at bar 0, because no previous bar is read. For example,
			// curIndex 4 with period 5 covers bars 0..4.
			if(curIndex - period + 1 < 0 || curIndex > closePrices.Length - 1)
				return double.NaN;
			// computer
			double sma = 0;
			for(int i = curIndex - period + 1; i <= curIndex; i++)
			{
				sma += closePrices[i];
			}
			sma /= period;
			return sma;
		}
		//=========================================================
		private static double CalculateSD(double[] closePrices,int curIndex, int period)
		{
			// This reuses the SMA range check: a NaN mean means the window does not fit, and the
			// NaN is passed straight back.
			double sma = IndicatorsDAO.CalculateSMA(closePrices, curIndex, period);
			if(double.IsNaN(sma))
				return sma;
			double sd = 0;
			for(int i = curIndex - period + 1; i <= curIndex; i++)
			{
				sd += (closePrices[i] - sma)*(closePrices[i] - sma);
			}
			// This is the population standard deviation, since the squared deviations are divided
			// by period and not by period-1.
			sd = Math.Sqrt(sd / period);
			return sd;
		}
		//=======================================================
		public static double[] CalculateBB(double[] closePrices,int curIndex, int period,double multiplier)
		{
			if(curIndex - period + 1 < 0 || curIndex > closePrices.Length - 1)
				return null;

			// Index 0 holds the middle band (the SMA), index 1 the upper band and index 2 the
			// lower band, each offset by multiplier times the standard deviation. For example,
			// mean 20, sd 2 and multiplier 2 give 20, 24 and 16.
			double[] BB = new double[3];

			//sma
			BB[0] = IndicatorsDAO.CalculateSMA(closePrices, curIndex, period);

			// sd
			double sd = IndicatorsDAO.CalculateSD(closePrices, curIndex, period);
			BB[1] = BB[0] + multiplier * sd;
			BB[2] = BB[0] - multiplier * sd;
			
			return BB;
		}
		//==================================================================
		public static double CalculateEMA(double[] closePrices, int curIndex, int period)
		{
			if(curIndex < 0 || curIndex > closePrices.Length - 1)
				return double.NaN;
			// computer
			double EMAi = closePrices[0];
			double EMAiMinus1= EMAi;
			// The smoothing factor is k = 2/(period+1). For example, period 9 gives 0.2, so each
			// step moves the average a fifth of the way toward the new close.
			double k = 2.0 / (period + 1);
			for(int i = 1; i <= curIndex; i++)
			{
				EMAi = (closePrices[i] - EMAiMinus1) * k  + EMAiMinus1;
				EMAiMinus1 = EMAi;
			}
			return EMAi;
		}
		//=======================================================
		public static double[] CalculateMACD(double[] closePrices, int curIndex, int period1,int period2,int period3)
		{
			if(curIndex < 0 || curIndex > closePrices.Length - 1)
				return null;
			double[] MACD = new double[2];

			// The short-minus-long EMA line is built for every bar from 0 to curIndex so that its
			// own EMA can be taken. Because CalculateEMA restarts from bar 0 on each call, this
			// loop grows with the square of curIndex.
			double[] macdLine = new double[curIndex + 1];
			// tinh emaShort - emaLong
			for(int i = 0; i < macdLine.Length; i++)
			{
				double emaShort = CalculateEMA(closePrices, i, period1);
				double emaLong = CalculateEMA(closePrices, i, period2);
				macdLine[i] = emaShort - emaLong;
			}
			// Index 0 of the result is the MACD value at curIndex. Index 1 is the signal line,
			// which is the period3 EMA of the MACD line.
			MACD[0] = macdLine[curIndex] ; // emaShort - emaLong
			MACD[1] = CalculateEMA(macdLine, curIndex, period3); // tinh ema cua (emaShort - emaLong)
			return MACD;
		}
		//====================================================================
		public static double CalculateROC(double[] closePrices,int curIndex, int period)
		{
			// period may be negative or positive but not zero, and the bar it points to,
			// curIndex+period, must lie inside the array.
			if(curIndex < 0 || curIndex > closePrices.Length - 1 || (period < 0 && curIndex + period < 0) ||
				(period > 0 && curIndex + period > closePrices.Length - 1) || period == 0)
				return double.NaN;
			double ROC;
			// A positive period measures change from the current bar to a later bar; a negative
			// one measures change from an earlier bar to the current bar. Both are percentages of
			// the earlier close; for example, closes of 50 then 55 give 10.
			if(period > 0)
			{
				ROC = (closePrices[curIndex + period] - closePrices[curIndex]) * 100 / closePrices[curIndex];
			}
			else
			{
				ROC = (closePrices[curIndex] - closePrices[curIndex + period]) * 100 / closePrices[curIndex + period];
			}
			return ROC;
		}
		//====================================================================================
		public static double CalculateROCofEMA(double[] closePrices, int curIndex, int ROCPeriod, int EMAPeriod)
		{
			if(curIndex < 0 || curIndex > closePrices.Length - 1 || (ROCPeriod < 0 && curIndex + ROCPeriod < 0) ||
				(ROCPeriod > 0 && curIndex + ROCPeriod > closePrices.Length - 1) || ROCPeriod == 0)
				return double.NaN;
			// The same direction rules as CalculateROC apply here, to the EMA at curIndex and the
			// EMA at curIndex+ROCPeriod, each computed from bar 0.
			double EMA1 = CalculateEMA(closePrices, curIndex, EMAPeriod);
			double EMA2 = CalculateEMA(closePrices, curIndex + ROCPeriod, EMAPeriod);
			double ROC;

			if(ROCPeriod > 0)
			{
				ROC = (EMA2 - EMA1) * 100 / EMA1;
			}
			else
			{
				ROC = (EMA1 - EMA2) * 100 / EMA2;
			}

			return ROC;
		}
		//=====================================================================================
		public static double CalculateAroonUp(double[] closePrices, int curIndex, int period)
		{
			// Scans the period bars ending at curIndex for the highest close. On ties the later
			// bar is kept, because only a strictly higher close replaces it. No range check is
			// made, so curIndex must be at least period-1.
			int highestIndex = curIndex;
			for(int i = 1; i < period; i++)
			{
				if(closePrices[curIndex - i] > closePrices[highestIndex])
				{
					highestIndex = curIndex - i;
				}
			}
			// The score falls with the age of the high. For example, period 25 with the high 5
			// bars back gives 100*(25-5)/25 = 80, and a high at curIndex gives 100.
			return 100.0 * (period - (curIndex - highestIndex)) / period;
		}
		//=======================================================================================
		public static double CalculateAroonDown(double[] closePrices, int curIndex, int period)
		{
			// This works like the up case but tracks the lowest close. Ties keep the later bar,
			// and there is no range check.
			int lowestIndex = curIndex;
			for(int i = 1; i < period; i++)
			{
				if(closePrices[curIndex - i] < closePrices[lowestIndex])
				{
					lowestIndex = curIndex - i;
				}
			}
			return 100.0 * (period - (curIndex - lowestIndex ))/ period;
		}
		//======================================================================================
		public static double CalculateWilliam(double[] closePrices, double[] highPrices, double[] lowPrices,
			int curIndex, int period)
		{
			// Tracks the highest high and the lowest low over the period bars ending at curIndex,
			// with no range check.
			double MAX = highPrices[curIndex];
			double MIN = lowPrices[curIndex];

			for(int i = 1; i < period; i++)
			{
				if(highPrices[curIndex - i] > MAX)
				{
					MAX = highPrices[curIndex - i];
				}
				if(lowPrices[curIndex - i] < MIN)
				{
					MIN = lowPrices[curIndex - i];
				}
			}
			// The result runs from -100 at the low to 0 at the high. For example, high 20, low 10
			// and close 15 give -50.
			return -100*(MAX - closePrices[curIndex])/(MAX - MIN);
		}
	}
}
