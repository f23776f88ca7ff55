/*
 * Checks that raw rows load in ascending order under the bare file name, that each supported type
 * writes ID, count, header and matching rows, that type 8 targets ROC, and that an unknown type
 * writes two lines.
 */
using System;
using System.IO;
using DTO;
using Xunit;

namespace DAO.Tests
{
    public class RawDataDAOTests
    {
        [Fact]
        public void LoadDataSortsRowsAscendingAndTakesTheBareFileName()
        {
            // The file is written newest first inside a folder with a '.' in its name, so this
            // checks both the ascending sort and that the ID is the file name without its
            // extension.
            RawDataDTO raw = new RawDataDAO().LoadData(TestData.WriteRaw(5));

            Assert.Equal("MSFT", raw.ID);
            Assert.Equal(5, raw.RawRecords.Count);
            for (int i = 0; i < 5; i++)
                Assert.Equal(TestData.Day(i), raw.RawRecords[i].Date);
            RawRecordDTO r = raw.RawRecords[2];
            // Day 2 closes at 100.5 + 2 + 3*2 = 108.5, with the open 0.5 below, the high 1 above,
            // the low 1.5 below and volume 1000 + 2.
            Assert.Equal(new double[] { 108, 109.5, 107, 108.5 }, new[] { r.OpenPrice, r.HighPrice, r.LowPrice, r.ClosePrice });
            Assert.Equal(1002, r.Volume);
        }

        [Fact]
        public void ProcessType1WritesIdCountHeaderAndPastCloses()
        {
            string outFile = Path.GetTempFileName();
            new RawDataDAO().ProcessRawData(TestData.WriteRaw(6), outFile, 1, 2, 1);

            string[] lines = File.ReadAllLines(outFile);
            Assert.Equal("MSFT", lines[0]);
            // Six days with two past closes and one day ahead give four samples, days 2 to 5, so
            // the file holds 3 leading lines plus 4 rows.
            Assert.Equal("4", lines[1]);
            Assert.Equal("Date,CurClosePrice,ActualClosePrice,ClosePrice-0,ClosePrice-1,ClosePrice+1", lines[2]);
            Assert.Equal(7, lines.Length);
            string[] row = lines[3].Split(',');
            Assert.Equal(TestData.Day(2), Convert.ToDateTime(row[0]));
            Assert.Equal(new[] { TestData.Close(1), TestData.Close(2), TestData.Close(1), TestData.Close(0), TestData.Close(2) },
                Array.ConvertAll(row[1..], Convert.ToDouble));
        }

        [Theory]
        [InlineData(1, 5, 1)]
        [InlineData(2, 5, 1)]
        [InlineData(3, 9, 2)]
        [InlineData(4, 5, 1)]
        [InlineData(6, 22, 3)]
        [InlineData(8, 21, 5)]
        [InlineData(10, 10, 2)]
        [InlineData(12, 22, 3)]
        public void EveryTypeWritesTheCountedRowsInItsHeaderShape(int type, int numDaysBefore, int numDaysPredict)
        {
            string outFile = Path.GetTempFileName();
            new RawDataDAO().ProcessRawData(TestData.WriteRaw(40), outFile, type, numDaysBefore, numDaysPredict);

            string[] lines = File.ReadAllLines(outFile);
            // The header's column count is what every data row must match; columns - 4 leaves out
            // the four non-input columns seen in the type 1 header: the date, both closes and the
            // output.
            int columns = lines[2].Split(',').Length;
            Assert.Equal(int.Parse(lines[1]), lines.Length - 3);
            Assert.All(lines[3..], l => Assert.Equal(columns, l.Split(',').Length));
            ProcessedDataDTO data = new ProcessedDataDAO().LoadData(outFile);
            Assert.Equal(columns - 4, data.Inputs[0].Length);
            // With 40 days of data every window fits, so no loaded input or output may be NaN.
            Assert.DoesNotContain(data.ActualOutputs, double.IsNaN);
            Assert.DoesNotContain(data.Inputs, inputs => Array.Exists(inputs, double.IsNaN));
        }

        [Fact]
        public void ProcessType8OutputsTheRocOverTheDaysPredicted()
        {
            string outFile = Path.GetTempFileName();
            new RawDataDAO().ProcessRawData(TestData.WriteRaw(40), outFile, 8, 21, 10);

            ProcessedDataDTO data = new ProcessedDataDAO().LoadData(outFile);
            Assert.Equal(10, data.Dates.Length);
            // The type 8 output is the percentage change from the current close to the actual
            // close.
            Assert.Equal((data.ActualClosePrices[0] - data.CurClosePrices[0]) * 100 / data.CurClosePrices[0], data.ActualOutputs[0], 10);
        }

        [Fact]
        public void UnknownTypeWritesOnlyIdAndCount()
        {
            string outFile = Path.GetTempFileName();
            new RawDataDAO().ProcessRawData(TestData.WriteRaw(10), outFile, 5, 2, 1);

            // For type 5 the file stops after the ID and a count of 8, with no header and no rows.
            Assert.Equal(new[] { "MSFT", "8" }, File.ReadAllLines(outFile));
        }
    }
}
