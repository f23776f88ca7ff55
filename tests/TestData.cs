/*
 * Builds synthetic raw price files for the DAO tests, with days counted from a fixed start and
 * closes on a sawtooth, so expected values follow from the day index alone.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace DAO.Tests
{
    static class TestData
    {
        public static DateTime Day(int i)
        {
            return new DateTime(2020, 1, 1).AddDays(i);
        }

        public static double Close(int i)
        {
            // The i % 4 term makes the close drop every fourth day: day 3 closes at 112.5 and day
            // 4 at 104.5.
            return 100.5 + i + 3 * (i % 4);
        }

        /// <summary>Writes MSFT.csv, newest day first, in a new folder whose name holds a '.'.</summary>
        public static string WriteRaw(int days)
        {
            string dir = Path.Combine(Path.GetTempPath(), "raw." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            StringBuilder sb = new StringBuilder("Date,Open,High,Low,Close,Volume,Adj Close\r\n");
            for (int i = days - 1; i >= 0; i--)
            {
                // Adj Close repeats the close through {4}, and volume is 1000 + i.
                sb.Append(string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd},{1},{2},{3},{4},{5},{4}\r\n",
                    Day(i), Close(i) - 0.5, Close(i) + 1, Close(i) - 1.5, Close(i), 1000 + i));
            }
            string path = Path.Combine(dir, "MSFT.csv");
            File.WriteAllText(path, sb.ToString());
            return path;
        }
    }
}
