/*
 * Command-line example that turns a raw price CSV into a processed sample file and then reads that
 * file back, printing its ID, sample count, inputs per sample and the first and last dated
 * outputs.
 */
using System;
using DAO;
using DTO;

namespace Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length < 5)
            {
                Console.WriteLine("Usage: rawFile outFile type numDaysBefore numDaysPredict [startDay endDay]");
                return;
            }
            // The processed file at args[1] is written first and then read back, so the optional
            // date range only narrows what is loaded, not what is written.
            new RawDataDAO().ProcessRawData(args[0], args[1], Convert.ToInt32(args[2]), Convert.ToInt32(args[3]), Convert.ToInt32(args[4]));

            ProcessedDataDTO data;
            if (args.Length >= 7)
                data = new ProcessedDataDAO().LoadData(args[1], Convert.ToDateTime(args[5]), Convert.ToDateTime(args[6]));
            else
                data = new ProcessedDataDAO().LoadData(args[1]);

            int last = data.Dates.Length - 1;
            Console.WriteLine("ID: " + data.ID);
            Console.WriteLine("Samples: " + data.Dates.Length);
            Console.WriteLine("Inputs a sample: " + data.Inputs[0].Length);
            Console.WriteLine("First: " + data.Dates[0].ToShortDateString() + ", output " + data.ActualOutputs[0]);
            Console.WriteLine("Last: " + data.Dates[last].ToShortDateString() + ", output " + data.ActualOutputs[last]);
        }
    }
}
