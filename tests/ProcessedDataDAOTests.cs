/*
 * Round-trips a file written by RawDataDAO.ProcessRawData through ProcessedDataDAO.LoadData,
 * checking a full load, a date-range load and the two errors for a bad range.
 */
using System;
using System.IO;
using DTO;
using Xunit;

namespace DAO.Tests
{
    public class ProcessedDataDAOTests
    {
        // Type 1, two past closes, one day ahead: samples dated day 2 to day 9
        private static string WriteProcessed()
        {
            // Each call writes a new temporary file, so no test reads another test's output.
            string outFile = Path.GetTempFileName();
            new RawDataDAO().ProcessRawData(TestData.WriteRaw(10), outFile, 1, 2, 1);
            return outFile;
        }

        [Fact]
        public void LoadDataReadsBackWhatProcessRawDataWrote()
        {
            ProcessedDataDTO data = new ProcessedDataDAO().LoadData(WriteProcessed());

            Assert.Equal("MSFT", data.ID);
            Assert.Equal(8, data.Dates.Length);
            Assert.Equal(TestData.Day(2), data.Dates[0]);
            Assert.Equal(TestData.Day(9), data.Dates[7]);
            // The sample dated day 2 takes its current close and its inputs from days 1 and 0,
            // newest first, and its actual close from day 2 itself.
            Assert.Equal(TestData.Close(1), data.CurClosePrices[0]);
            Assert.Equal(TestData.Close(2), data.ActualClosePrices[0]);
            Assert.Equal(new[] { TestData.Close(1), TestData.Close(0) }, data.Inputs[0]);
            Assert.Equal(TestData.Close(9), data.ActualOutputs[7]);
        }

        [Fact]
        public void LoadDataBetweenDatesKeepsOnlyTheSamplesInTheRange()
        {
            // Both ends of the range are inclusive: day 4 to day 6 gives three samples.
            ProcessedDataDTO data = new ProcessedDataDAO().LoadData(WriteProcessed(), TestData.Day(4), TestData.Day(6));

            Assert.Equal(new[] { TestData.Day(4), TestData.Day(5), TestData.Day(6) }, data.Dates);
            Assert.Equal(new[] { TestData.Close(3), TestData.Close(2) }, data.Inputs[0]);
            Assert.Equal(TestData.Close(6), data.ActualOutputs[2]);
        }

        [Fact]
        public void LoadDataBetweenDatesRefusesAnEmptyRangeOrAStartPastTheData()
        {
            string file = WriteProcessed();
            ProcessedDataDAO dao = new ProcessedDataDAO();

            // An end equal to the start is refused, and so is a start later than the last sample.
            Exception e = Assert.Throws<Exception>(() => dao.LoadData(file, TestData.Day(4), TestData.Day(4)));
            Assert.Equal("End day must > start day!", e.Message);
            e = Assert.Throws<Exception>(() => dao.LoadData(file, TestData.Day(20), TestData.Day(30)));
            Assert.Equal("Start day is invalid!", e.Message);
        }
    }
}
