/*
 * Reads a CSV file of prepared samples into a ProcessedDataDTO that holds parallel arrays of
 * dates, current and actual close prices, input vectors and actual outputs. The file starts with
 * an ID line, a sample-count line and a header line, followed by one row per bar: date, current
 * close, actual close, the inputs, and the output last. One overload reads exactly the number of
 * rows given on the count line. The other ignores the count, keeps only rows dated from startDay
 * through endDay, and gathers them in lists before copying them into arrays. Exceptions are
 * rethrown to the caller.
 */
using System;
using System.IO;
using System.Collections.Generic;
using DTO;

namespace DAO
{
	public class ProcessedDataDAO
	{
		public  ProcessedDataDTO  LoadData(string fileName, DateTime startDay, DateTime endDay)
		{
			try
			{
				TimeSpan span = endDay.Subtract(startDay);
				// span.Days counts whole days, so an end day less than 24 hours after the start
				// day is also rejected.
				if (span.Days <= 0)
					throw new Exception("End day must > start day!");

				ProcessedDataDTO pdd = new ProcessedDataDTO();
				// load time from start day to end day
				List<DateTime> theDates = new List<DateTime>();
				List<double> theCurClosePrices = new List<double>();
				List<double> theClosePrices = new List<double>();
				List<double[]> theInputs = new List<double[]>();
				List<double> theOutputs = new List<double>();

				// doc file theo dang .csv
				StreamReader file = new StreamReader(fileName);
				// doc dong dau tien la id
				string oneLine = file.ReadLine();
				pdd.ID = oneLine;
				// skip the sample size and the names of inputs
				oneLine = file.ReadLine();
				oneLine = file.ReadLine();

				string[] items;
				DateTime theDate;
				double curClosePrice, closePrice, output;
				double[] inputs;

				// seek to the start day
				while (true)
				{
					oneLine = file.ReadLine();
					// EndOfStream is tested right after each read, so reaching the end of the file
					// while seeking, including on its last row, ends with the start-day error.
					if (file.EndOfStream)
						throw new Exception("Start day is invalid!");
					items = oneLine.Split(',');
					theDate = Convert.ToDateTime(items[0]);
					span = theDate.Subtract(startDay);
					// Rows dated before startDay are skipped. The first row on or after it is kept
					// and ends this loop.
					if (span.Days < 0)
						continue;

					curClosePrice = Convert.ToDouble(items[1]);
					closePrice = Convert.ToDouble(items[2]);
					output = Convert.ToDouble(items[items.Length - 1]);
					// Every field other than the date, the two prices and the final output is an
					// input; for example, a 10-field row yields 6 inputs.
					inputs = new double[items.Length - 4];
					for (int j = 0; j < inputs.Length; j++)
						inputs[j] = Convert.ToDouble(items[3 + j]);

					theDates.Add(theDate);
					theCurClosePrices.Add(curClosePrice);
					theClosePrices.Add(closePrice);
					theInputs.Add(inputs);
					theOutputs.Add(output);
					break;
				}

				// read until the end day
				while (true)
				{
					oneLine = file.ReadLine();
					items = oneLine.Split(',');
					theDate = Convert.ToDateTime(items[0]);
					span = theDate.Subtract(endDay);
					// The first row dated after endDay stops reading and is not kept. Otherwise
					// reading stops after the last row of the file.
					if (span.Days > 0)
						break;

					curClosePrice = Convert.ToDouble(items[1]);
					closePrice = Convert.ToDouble(items[2]);
					output = Convert.ToDouble(items[items.Length - 1]);
					inputs = new double[items.Length - 4];
					for (int j = 0; j < inputs.Length; j++)
						inputs[j] = Convert.ToDouble(items[3 + j]);

					theDates.Add(theDate);
					theCurClosePrices.Add(curClosePrice);
					theClosePrices.Add(closePrice);
					theInputs.Add(inputs);
					theOutputs.Add(output);

					if (file.EndOfStream)
						break;
				}
				file.Close();

				int theSize = theDates.Count;
				// The input count is taken from the first kept row, and each row's inputs are
				// copied into arrays of that length.
				int inputsNumber = theInputs[0].Length;
				pdd.Dates = new DateTime[theSize];
				pdd.CurClosePrices = new double[theSize];
				pdd.ActualClosePrices = new double[theSize];
				pdd.ActualOutputs = new double[theSize];
				pdd.Inputs = new double[theSize][];

				for (int i = 0; i < theSize; i++)
				{
					pdd.Dates[i] = theDates[i];
					pdd.CurClosePrices[i] = theCurClosePrices[i];
					pdd.ActualClosePrices[i] = theClosePrices[i];
					pdd.ActualOutputs[i] = theOutputs[i];
					pdd.Inputs[i] = new double[inputsNumber];
					for (int j = 0; j < inputsNumber; j++)
						pdd.Inputs[i][j] = theInputs[i][j];
				}

				return pdd;
			}
			catch(Exception exc)
			{
				throw exc;
			}
		}
		//==========================================================
		public ProcessedDataDTO LoadData(string fileName)
		{
			try
			{
				ProcessedDataDTO p = new ProcessedDataDTO();

				StreamReader file = new StreamReader(fileName);
				// doc file theo dang csv, dong dau tien ghi id
				string oneLine = file.ReadLine();
				p.ID = oneLine;

				// second line is the sample size
				oneLine = file.ReadLine();
				// The count on the second line decides how many rows are read, so the file must
				// have at least that many rows after the header.
				int theSize = Convert.ToInt32(oneLine);

				// third line is the name of inputs
				oneLine = file.ReadLine();
				string[] inputsName = oneLine.Split(',');
				// The input count is the header's field count minus the four fixed columns, so
				// every row is expected to match the header's layout.
				int inputsNumber = inputsName.Length - 4;

				// init data DTO structure
				p.Dates = new DateTime[theSize];
				p.CurClosePrices = new double[theSize];
				p.ActualClosePrices = new double[theSize];
				p.ActualOutputs = new double[theSize];
				p.Inputs = new double[theSize][];

				for(int i = 0; i < theSize; i++)
				{
					// coi nhu doc dong tiep theo la nguyen
					oneLine = file.ReadLine();
					string[] items = oneLine.Split(',');

					p.Dates[i] = Convert.ToDateTime(items[0]);
					p.CurClosePrices[i] = Convert.ToDouble(items[1]);
					p.ActualClosePrices[i] = Convert.ToDouble(items[2]);
					p.ActualOutputs[i] = Convert.ToDouble(items[items.Length-1]);
					p.Inputs[i] = new double[inputsNumber];
					for(int j = 0; j < inputsNumber; j++)
						p.Inputs[i][j] = Convert.ToDouble(items[3+j]);
				}
				file.Close();
				return p;
			}
			catch(Exception exc)
			{
				throw exc;
			}
		}
	}
}
