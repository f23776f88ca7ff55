using System;
using System.Globalization;

namespace DTO
{
    public class RawRecordDTO
    {
        public DateTime Date { get; set; }
        public double OpenPrice { get; set; }
        public double HighPrice { get; set; }
        public double LowPrice { get; set; }
        public double ClosePrice { get; set; }
        public long Volume { get; set; }

        /// <summary>
        /// Fills the record from one raw CSV row: Date,Open,High,Low,Close,Volume[,Adj Close],
        /// as finance sites export it. Columns after Volume are not read.
        /// </summary>
        public void GetData(string line)
        {
            // Trim drops a trailing carriage return; a row with fewer than six fields throws
            // IndexOutOfRangeException.
            string[] items = line.Trim().Split(',');
            // Invariant culture makes "108.5" parse the same under any machine locale.
            Date = DateTime.Parse(items[0], CultureInfo.InvariantCulture);
            OpenPrice = Convert.ToDouble(items[1], CultureInfo.InvariantCulture);
            HighPrice = Convert.ToDouble(items[2], CultureInfo.InvariantCulture);
            LowPrice = Convert.ToDouble(items[3], CultureInfo.InvariantCulture);
            ClosePrice = Convert.ToDouble(items[4], CultureInfo.InvariantCulture);
            // Volume must be a whole number; "1002.0" throws FormatException.
            Volume = Convert.ToInt64(items[5], CultureInfo.InvariantCulture);
        }
    }
}
