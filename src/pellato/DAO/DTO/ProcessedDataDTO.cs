/*
 * Holds one ID plus parallel per-sample arrays: dates, current and actual closes, target outputs
 * and input vectors.
 */
using System;

namespace DTO
{
	public class ProcessedDataDTO
	{
		public string ID { get; set; }
		public DateTime[] Dates { get; set; }
		public double[] CurClosePrices { get; set; }
		public double[] ActualClosePrices { get; set; }
		public double[] ActualOutputs { get; set; }
		public double[][] Inputs { get; set; }
	}
}
