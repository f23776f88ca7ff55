/*
 * Turns a CSV file of daily price records into a dataset text file. Each dataset row pairs one
 * day's features with a value from a later day. ProcessRawData first calls LoadData, which parses
 * the records and sorts them by date. It then copies the record fields into parallel arrays and
 * chooses a column layout by the type code. Every layout writes a name line, a row-count line and
 * a header line, then one row per eligible day. Most feature and target values come from the
 * static IndicatorsDAO calculators, which take the close array and a day index.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using DTO;

namespace DAO
{
    /// <summary>
    /// Holds no state; both methods work only on their arguments and on the RawDataDTO built for
    /// each call.
    /// </summary>
    public class RawDataDAO
    {
        /// <summary>
        /// Returns the file's records in ascending date order, with the data set's ID taken from
        /// the file name.
        /// </summary>
        public RawDataDTO LoadData(string fileName)
        {
            // Reused for each parsed line; a new instance is created per line, so each list entry
            // is a separate object.
            RawRecordDTO rawRecord = null;
            RawDataDTO rawData = new RawDataDTO();
            string line;

            StreamReader sr = null;
            // Keeps only the part after the last directory separator; with no separator
            // LastIndexOf gives -1, so the whole string is kept.
            rawData.ID = fileName.Substring(fileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            // Cuts at the first dot, so "ABC.csv" becomes "ABC" and "ABC.x.csv" also becomes
            // "ABC"; a name with no dot makes Remove(-1) throw ArgumentOutOfRangeException.
            rawData.ID = rawData.ID.Remove(rawData.ID.IndexOf('.'));
            try
            {
                // The rest of the file is read in one call and the reader is closed before
                // parsing, so the file is released before any record is built.
                sr = new StreamReader(fileName);

                //The first line is header
                sr.ReadLine();
                // The header line has already been consumed, so this holds only data lines.
                line = sr.ReadToEnd();
                sr.Close();

                // Splitting on "\n" alone leaves any "\r" at the end of each piece; a trailing
                // newline yields a final empty piece, which the loop skips.
                string[] lines = Regex.Split(line, "\n");
                for(int i = 0; i < lines.Length; i++)
                {
                    // Only pieces that are exactly empty are skipped; every other piece is handed
                    // to the record parser.
                    if (lines[i] == "")
                        continue;
                    line = lines[i];
                    rawRecord = new RawRecordDTO();
                    // The record fills its own fields from the raw CSV line; a malformed line
                    // fails here and the exception leaves the method.
                    rawRecord.GetData(line);
                    rawData.RawRecords.Add(rawRecord);
                }

                //Sort data by date ascending
                for (int i = 0; i < rawData.RawRecords.Count; i++)
                {
                    // Exchange sort, O(n²): each position i ends up holding the earliest date
                    // among positions i and later.
                    for (int j = i + 1; j < rawData.RawRecords.Count; j++)
                    {
                        // A positive whole-day difference means record i is at least a day later
                        // than record j, so they swap. Records on the same day keep their relative
                        // order.
                        if (rawData.RawRecords[i].Date.Subtract(rawData.RawRecords[j].Date.Date).Days > 0)
                        {
                            RawRecordDTO temp = rawData.RawRecords[i];
                            rawData.RawRecords[i] = rawData.RawRecords[j];
                            rawData.RawRecords[j] = temp;
                        }
                    }
                }
                
            }
            catch(Exception ex)
            {
                // Any read, parse or sort failure propagates to the caller; no partial result is
                // returned.
                throw ex;
            }
            // The records must come back sorted; ProcessRawData treats index order as time order.
            return rawData;
        }

        /// <summary>
        /// type:
        /// 1: Closing Price - Past
        /// 2: ROC - Past
        /// 3: Research
        /// </summary>
        /// <param name="ifName"></param>
        /// <param name="ofName"></param>
        /// <param name="type"></param>
        public void ProcessRawData(string ifName, string ofName, int type, int numDaysBefore, int numDaysPredict)
        {
            // Loading happens outside the try, so load failures reach the caller directly.
            RawDataDTO rawData = this.LoadData(ifName);
            try
            {
                // The output file is created or overwritten before any layout is chosen. An
                // unknown type still produces a file with just the name and count lines.
                StreamWriter sw = new StreamWriter(ofName);
                string line = ifName.Substring(ifName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                // Removes every ".csv" occurrence and is case-sensitive, unlike LoadData, which
                // cuts at the first dot.
                line = line.Replace(".csv", "");
                sw.WriteLine(line);
                // This equals the rows written by the layouts whose loop runs from numDaysBefore -
                // 1 to Count - numDaysPredict - 1. For example, 100 records, numDaysBefore 5 and
                // numDaysPredict 1 give 95. It is zero or negative when there are too few records.
                line = (rawData.RawRecords.Count - numDaysBefore - numDaysPredict + 1).ToString();
                sw.WriteLine(line);

                // Every layout starts its header with these three columns and appends its own
                // columns; the line is only written inside a case.
                line = "Date,CurClosePrice,ActualClosePrice,";
                // Parallel arrays indexed like RawRecords, so index i in every array refers to the
                // same trading day.
                double[] openPrices = new double[rawData.RawRecords.Count];
                double[] highPrices = new double[rawData.RawRecords.Count];
                double[] lowPrices = new double[rawData.RawRecords.Count];
                double[] closePrices = new double[rawData.RawRecords.Count];
                long[] volumes = new long[rawData.RawRecords.Count];
                for (int i = 0; i < closePrices.Length; i++)
                {
                    openPrices[i] = rawData.RawRecords[i].OpenPrice;
                    highPrices[i] = rawData.RawRecords[i].HighPrice;
                    lowPrices[i] = rawData.RawRecords[i].LowPrice;
                    closePrices[i] = rawData.RawRecords[i].ClosePrice;
                    volumes[i] = rawData.RawRecords[i].Volume;
                }

                // Declared once and reused by several cases as scratch values for the current row.
                double ROC;
                double[] BBs;
                double EMA;
                double[] MACD;
                double rsi7, rsi14, rsi21;
                double mfi7, mfi14, mfi21;
                double aroonup7, aroonup14, aroonup21;
                double aroondown7, aroondown14, aroondown21;
                double william7, william14, william21;
                double roc1, roc2, roc3, roc4, roc5, roc10, roc15, roc20;
                switch (type)
                {
                    // Raw-close layout: the last numDaysBefore closes as features and the close
                    // numDaysPredict days ahead as target.
                    case 1:
                        for (int i = 0; i < numDaysBefore; i++)
                        {
                            // Labels run ClosePrice-0 to ClosePrice-(numDaysBefore-1); offset 0 is
                            // the current day.
                            line += "ClosePrice-" + i + ",";
                        }
                        line += "ClosePrice+" + numDaysPredict;
                        sw.WriteLine(line);

                        // Starts where a full look-back window exists and stops where the target
                        // day still exists. For example, with numDaysBefore 3 and numDaysPredict
                        // 1, the first row is i=2 and the last is i=Count-2.
                        for (int i = numDaysBefore - 1; i < rawData.RawRecords.Count - numDaysPredict; i++)
                        {
                            // The date column is the target day's date, not the day i the features
                            // are taken from.
                            line = rawData.RawRecords[i + numDaysPredict].Date.ToShortDateString() + ","
                                + rawData.RawRecords[i].ClosePrice + "," + rawData.RawRecords[i + numDaysPredict].ClosePrice + ",";

                            for (int j = 0; j < numDaysBefore; j++)
                            {
                                // Walks backward from i, matching the header order. With i=2 and
                                // numDaysBefore 3, it writes the closes of days 2, 1 and 0.
                                line += rawData.RawRecords[i - j].ClosePrice + ",";
                            }
                            // The target repeats the ActualClosePrice column value as the final
                            // column.
                            line += rawData.RawRecords[i + numDaysPredict].ClosePrice;
                            sw.WriteLine(line);
                        }
                        break;
                    // Same close window as layout 1, but the target is the ROC computed with a
                    // positive offset, matching the ROC+ label.
                    case 2:
                        for (int i = 0; i < numDaysBefore; i++)
                        {
                            line += "ClosePrice-" + i + ",";
                        }
                        line += "ROC+" + numDaysPredict;
                        sw.WriteLine(line);
                        for (int i = numDaysBefore - 1; i < rawData.RawRecords.Count - numDaysPredict; i++)
                        {
                            line = rawData.RawRecords[i + numDaysPredict].Date.ToShortDateString() + ","
                                + rawData.RawRecords[i].ClosePrice + "," + rawData.RawRecords[i + numDaysPredict].ClosePrice + ",";

                            for (int j = 0; j < numDaysBefore; j++)
                            {
                                line += rawData.RawRecords[i - j].ClosePrice + ",";
                            }
                            ROC = IndicatorsDAO.CalculateROC(closePrices, i, numDaysPredict);
                            line += ROC;
                            sw.WriteLine(line);
                        }
                        break;
                    // Fixed feature set of ROC values at offsets -1, -2, -3, -5 and -8;
                    // numDaysBefore is not used here.
                    case 3: //Research
                        line += "ROC-1,ROC-2,ROC-3,ROC-5,ROC-8,ClosePrice+" + numDaysPredict;
                        sw.WriteLine(line);
                        // Starts at 8, the largest look-back offset this layout passes.
                        for (int i = 8; i < rawData.RawRecords.Count - numDaysPredict; i++)
                        {
                            line = rawData.RawRecords[i + numDaysPredict].Date.ToShortDateString() + ","
                                + rawData.RawRecords[i].ClosePrice + "," + rawData.RawRecords[i + numDaysPredict].ClosePrice + ",";

                            roc1 = IndicatorsDAO.CalculateROC(closePrices, i, -1);
                            roc2 = IndicatorsDAO.CalculateROC(closePrices, i, -2);
                            roc3 = IndicatorsDAO.CalculateROC(closePrices, i, -3);
                            roc5 = IndicatorsDAO.CalculateROC(closePrices, i, -5);
                            // Declared locally because the shared ROC scratch variables include no
                            // roc8.
                            double roc8 = IndicatorsDAO.CalculateROC(closePrices, i, -8);
                            // The target is the raw close numDaysPredict days ahead, even though
                            // the features are ROC values.
                            line = line + roc1 + "," + roc2 + "," + roc3 + "," + roc5 + "," + roc8 + "," + closePrices[i + numDaysPredict];
                            sw.WriteLine(line);
                        }
                        break;
                    // ROC layout: features are ROC values at offsets -1 to -(numDaysBefore-1), so
                    // numDaysBefore 5 yields four feature columns plus the ROC+ target.
                    case 4:
                        for (int i = 1; i < numDaysBefore; i++)
                        {
                            line += "ROC-" + i + ",";
                        }
                        line += "ROC+" + numDaysPredict;
                        sw.WriteLine(line);
                        // Uses the same row range as layouts 1 and 2, so the count line matches.
                        for (int i = numDaysBefore - 1; i < rawData.RawRecords.Count - numDaysPredict; i++)
                        {
                            line = rawData.RawRecords[i + numDaysPredict].Date.ToShortDateString() + ","
                                + rawData.RawRecords[i].ClosePrice + "," + rawData.RawRecords[i + numDaysPredict].ClosePrice + ",";
                            
                            for (int j = 1; j < numDaysBefore; j++)
                            {
                                // Negative offsets produce the past-looking features; the positive
                                // offset below produces the target.
                                ROC = IndicatorsDAO.CalculateROC(closePrices, i, -j);
                                line += ROC + ",";
                            }

                            ROC = IndicatorsDAO.CalculateROC(closePrices, i, numDaysPredict);
                            line += ROC;
                            sw.WriteLine(line);
                        }
                        break;
                    // Indicator layout: the header is a template of bracketed placeholders. Each
                    // row appends the same template and replaces every placeholder with its value.
                    case 6:               
                        // The brackets keep placeholders distinct when one name is a prefix of
                        // another. "[ROC-1]" cannot match inside "[ROC-10]" because the closing
                        // bracket must follow right after the 1.
                        string attributeHeader = "[Close],[BB-Mid],[BB-Upper],[BB-Lower],[EMA5],[MACD12_26_9],[SignalLine12_26_9]," +
                            "[RSI7],[RSI14],[RSI21],[MFI7],[MFI14],[MFI21],[AroonUp7],[AroonUp14],[AroonUp21],[AroonDown7],[AroonDown14],[AroonDown21]," +
                            "[William7],[William14],[William21],[ROC-1],[ROC-2],[ROC-3],[ROC-4],[ROC-5],[ROC-10],[ROC-15],[ROC-20],[Output]";
                        // The header row keeps the bracketed names as column titles.
                        line += attributeHeader;
                        sw.WriteLine(line);
                        // Starts at index 21, so at least 21 earlier records exist for the 21-day
                        // indicators.
                        for (int i = 21; i < rawData.RawRecords.Count - numDaysPredict; i++)
                        {
                            line = rawData.RawRecords[i + numDaysPredict].Date.ToShortDateString() + ","
                                + rawData.RawRecords[i].ClosePrice + "," + rawData.RawRecords[i + numDaysPredict].ClosePrice + ",";

                            // The template goes after the three fixed columns; a placeholder
                            // missing from the replacements below would stay as literal text in
                            // the row.
                            line += attributeHeader;
                            
                            line = line.Replace("[Close]", closePrices[i].ToString());
                            // Called with period 20 and width 2; the result's first three elements
                            // fill the mid, upper and lower columns in that order.
                            BBs = IndicatorsDAO.CalculateBB(closePrices, i,20, 2);
                            line = line.Replace("[BB-Mid]", BBs[0].ToString());
                            line = line.Replace("[BB-Upper]", BBs[1].ToString());
                            line = line.Replace("[BB-Lower]", BBs[2].ToString());
                            EMA = IndicatorsDAO.CalculateEMA(closePrices, i ,5);
                            line = line.Replace("[EMA5]", EMA.ToString());
                            // Element 0 fills the MACD column and element 1 the signal-line
                            // column.
                            MACD = IndicatorsDAO.CalculateMACD(closePrices, i, 12, 26, 9);
                            line = line.Replace("[MACD12_26_9]", MACD[0].ToString());
                            line = line.Replace("[SignalLine12_26_9]", MACD[1].ToString());
                            rsi7 = IndicatorsDAO.CalculateRSI(closePrices, i, 7);
                            line = line.Replace("[RSI7]", rsi7.ToString());
                            rsi14 = IndicatorsDAO.CalculateRSI(closePrices, i, 14);
                            line = line.Replace("[RSI14]", rsi14.ToString());
                            rsi21 = IndicatorsDAO.CalculateRSI(closePrices, i, 21);
                            line = line.Replace("[RSI21]", rsi21.ToString());
                            // MFI is the only indicator here that also reads the high, low and
                            // volume arrays; the opening prices are copied but never passed.
                            mfi7 = IndicatorsDAO.CalculateMFI(closePrices, highPrices, lowPrices, volumes, i ,7);
                            line = line.Replace("[MFI7]", mfi7.ToString());
                            mfi14 = IndicatorsDAO.CalculateMFI(closePrices, highPrices, lowPrices, volumes, i, 14);
                            line = line.Replace("[MFI14]", mfi14.ToString());
                            mfi21 = IndicatorsDAO.CalculateMFI(closePrices, highPrices, lowPrices, volumes, i, 21);
                            line = line.Replace("[MFI21]", mfi21.ToString());
                            aroonup7 = IndicatorsDAO.CalculateAroonUp(closePrices, i, 7);
                            line = line.Replace("[AroonUp7]", aroonup7.ToString());
                            aroonup14 = IndicatorsDAO.CalculateAroonUp(closePrices, i, 14);
                            line = line.Replace("[AroonUp14]", aroonup14.ToString());
                            aroonup21 = IndicatorsDAO.CalculateAroonUp(closePrices, i, 21);
                            line = line.Replace("[AroonUp21]", aroonup21.ToString());
                            aroondown7 = IndicatorsDAO.CalculateAroonDown(closePrices, i, 7);
                            line = line.Replace("[AroonDown7]", aroondown7.ToString());
                            aroondown14 = IndicatorsDAO.CalculateAroonDown(closePrices, i, 14);
                            line = line.Replace("[AroonDown14]", aroondown14.ToString());
                            aroondown21 = IndicatorsDAO.CalculateAroonDown(closePrices, i, 21);
                            line = line.Replace("[AroonDown21]", aroondown21.ToString());
                            // Reads the high and low arrays along with the close array.
                            william7 = IndicatorsDAO.CalculateWilliam(closePrices, highPrices, lowPrices, i, 7);
                            line = line.Replace("[William7]", william7.ToString());
                            william14 = IndicatorsDAO.CalculateWilliam(closePrices, highPrices, lowPrices, i, 14);
                            line = line.Replace("[William14]", william14.ToString());
                            william21 = IndicatorsDAO.CalculateWilliam(closePrices, highPrices, lowPrices, i, 21);
                            line = line.Replace("[William21]", william21.ToString());
                            roc1 = IndicatorsDAO.CalculateROC(closePrices, i, -1);
                            line = line.Replace("[ROC-1]", roc1.ToString());
                            roc2 = IndicatorsDAO.CalculateROC(closePrices, i, -2);
                            line = line.Replace("[ROC-2]", roc2.ToString());
                            roc3 = IndicatorsDAO.CalculateROC(closePrices, i, -3);
                            line = line.Replace("[ROC-3]", roc3.ToString());
                            roc4 = IndicatorsDAO.CalculateROC(closePrices, i, -4);
                            line = line.Replace("[ROC-4]", roc4.ToString());
                            roc5 = IndicatorsDAO.CalculateROC(closePrices, i, -5);
                            line = line.Replace("[ROC-5]", roc5.ToString());
                            roc10 = IndicatorsDAO.CalculateROC(closePrices, i, -10);
                            line = line.Replace("[ROC-10]", roc10.ToString());
                            roc15 = IndicatorsDAO.CalculateROC(closePrices, i, -15);
                            line = line.Replace("[ROC-15]", roc15.ToString());
                            roc20 = IndicatorsDAO.CalculateROC(closePrices, i, -20);
                            line = line.Replace("[ROC-20]", roc20.ToString());
                            // The target here is the result of CalculateROCofEMA with
                            // numDaysPredict and 3, unlike layout 12, which uses plain ROC.
                            ROC = IndicatorsDAO.CalculateROCofEMA(closePrices, i, numDaysPredict, 3);
                            line = line.Replace("[Output]", ROC.ToString());
                            sw.WriteLine(line);
                        }
                        break;
                    // Same template scheme as layout 6, without the Aroon and William columns, and
                    // with plain forward ROC as the target.
                    case 12:
                        string attributeHeader_2 = "[Close],[BB-Mid],[BB-Upper],[BB-Lower],[EMA5],[MACD12_26_9],[SignalLine12_26_9]," +
                            "[RSI7],[RSI14],[RSI21],[MFI7],[MFI14],[MFI21],[ROC-1],[ROC-2],[ROC-3],[ROC-4],[ROC-5],[ROC-10],[ROC-15],[ROC-20],[Output]";
                        // The header row carries the placeholder names as column titles, like
                        // layout 6.
                        line += attributeHeader_2;
                        sw.WriteLine(line);
                        // Starts at 21, like layout 6; the count line does not depend on this
                        // start.
                        for (int i = 21; i < rawData.RawRecords.Count - numDaysPredict; i++)
                        {
                            line = rawData.RawRecords[i + numDaysPredict].Date.ToShortDateString() + ","
                                + rawData.RawRecords[i].ClosePrice + "," + rawData.RawRecords[i + numDaysPredict].ClosePrice + ",";

                            line += attributeHeader_2;

                            line = line.Replace("[Close]", closePrices[i].ToString());
                            BBs = IndicatorsDAO.CalculateBB(closePrices, i, 20, 2);
                            line = line.Replace("[BB-Mid]", BBs[0].ToString());
                            line = line.Replace("[BB-Upper]", BBs[1].ToString());
                            line = line.Replace("[BB-Lower]", BBs[2].ToString());
                            EMA = IndicatorsDAO.CalculateEMA(closePrices, i, 5);
                            line = line.Replace("[EMA5]", EMA.ToString());
                            MACD = IndicatorsDAO.CalculateMACD(closePrices, i, 12, 26, 9);
                            line = line.Replace("[MACD12_26_9]", MACD[0].ToString());
                            line = line.Replace("[SignalLine12_26_9]", MACD[1].ToString());
                            rsi7 = IndicatorsDAO.CalculateRSI(closePrices, i, 7);
                            line = line.Replace("[RSI7]", rsi7.ToString());
                            rsi14 = IndicatorsDAO.CalculateRSI(closePrices, i, 14);
                            line = line.Replace("[RSI14]", rsi14.ToString());
                            rsi21 = IndicatorsDAO.CalculateRSI(closePrices, i, 21);
                            line = line.Replace("[RSI21]", rsi21.ToString());
                            mfi7 = IndicatorsDAO.CalculateMFI(closePrices, highPrices, lowPrices, volumes, i, 7);
                            line = line.Replace("[MFI7]", mfi7.ToString());
                            mfi14 = IndicatorsDAO.CalculateMFI(closePrices, highPrices, lowPrices, volumes, i, 14);
                            line = line.Replace("[MFI14]", mfi14.ToString());
                            mfi21 = IndicatorsDAO.CalculateMFI(closePrices, highPrices, lowPrices, volumes, i, 21);
                            line = line.Replace("[MFI21]", mfi21.ToString());

                            roc1 = IndicatorsDAO.CalculateROC(closePrices, i, -1);
                            line = line.Replace("[ROC-1]", roc1.ToString());
                            roc2 = IndicatorsDAO.CalculateROC(closePrices, i, -2);
                            line = line.Replace("[ROC-2]", roc2.ToString());
                            roc3 = IndicatorsDAO.CalculateROC(closePrices, i, -3);
                            line = line.Replace("[ROC-3]", roc3.ToString());
                            roc4 = IndicatorsDAO.CalculateROC(closePrices, i, -4);
                            line = line.Replace("[ROC-4]", roc4.ToString());
                            roc5 = IndicatorsDAO.CalculateROC(closePrices, i, -5);
                            line = line.Replace("[ROC-5]", roc5.ToString());
                            roc10 = IndicatorsDAO.CalculateROC(closePrices, i, -10);
                            line = line.Replace("[ROC-10]", roc10.ToString());
                            roc15 = IndicatorsDAO.CalculateROC(closePrices, i, -15);
                            line = line.Replace("[ROC-15]", roc15.ToString());
                            roc20 = IndicatorsDAO.CalculateROC(closePrices, i, -20);
                            line = line.Replace("[ROC-20]", roc20.ToString());
                            // Plain ROC with the positive numDaysPredict offset, matching the
                            // label scheme of the other ROC targets.
                            ROC = IndicatorsDAO.CalculateROC(closePrices, i, numDaysPredict);
                            line = line.Replace("[Output]", ROC.ToString());
                            sw.WriteLine(line);
                        }
                        break;
                    // Short template layout with four past ROC columns, one close-versus-EMA
                    // column and a forward ROC target.
                    case 8:
                        string attributeHeader_1 = "[ROC-5],[ROC-10],[ROC-15],[ROC-20],[EMA15],[Output]";
                        line += attributeHeader_1;
                        sw.WriteLine(line);
                        // Starts at 20, the largest look-back offset this layout passes.
                        for (int i = 20; i < rawData.RawRecords.Count - numDaysPredict; i++)
                        {
                            line = rawData.RawRecords[i + numDaysPredict].Date.ToShortDateString() + ","
                                + rawData.RawRecords[i].ClosePrice + "," + rawData.RawRecords[i + numDaysPredict].ClosePrice + ",";

                            line += attributeHeader_1;                            
                            roc5 = IndicatorsDAO.CalculateROC(closePrices, i, -5);
                            line = line.Replace("[ROC-5]", roc5.ToString());
                            roc10 = IndicatorsDAO.CalculateROC(closePrices, i, -10);
                            line = line.Replace("[ROC-10]", roc10.ToString());
                            roc15 = IndicatorsDAO.CalculateROC(closePrices, i, -15);
                            line = line.Replace("[ROC-15]", roc15.ToString());
                            roc20 = IndicatorsDAO.CalculateROC(closePrices, i, -20);
                            line = line.Replace("[ROC-20]", roc20.ToString());
                            // The EMA15 column holds the close minus its 15-period EMA, not the
                            // EMA itself. A close of 105 with an EMA of 100 is written as 5.
                            double ema15 = closePrices[i] - IndicatorsDAO.CalculateEMA(closePrices, i, 15);
                            line = line.Replace("[EMA15]", ema15.ToString());
                            // Same forward-ROC target as layouts 4 and 12.
                            ROC = IndicatorsDAO.CalculateROC(closePrices, i, numDaysPredict);
                            line = line.Replace("[Output]", ROC.ToString());
                            sw.WriteLine(line);
                        }
                        break;
                    // Strided ROC layout: past offsets step by numDaysPredict. numDaysBefore 10
                    // with numDaysPredict 3 gives ROC-3, ROC-6 and ROC-9. A numDaysPredict of zero
                    // never advances either loop.
                    case 10:
                        for (int i = numDaysPredict; i < numDaysBefore; i += numDaysPredict)
                        {
                            line += "ROC-" + i + ",";
                        }
                        line += "ROC+" + numDaysPredict;
                        sw.WriteLine(line);
                        // Same row range as layouts 1, 2 and 4, so the row-count line matches.
                        for (int i = numDaysBefore - 1; i < rawData.RawRecords.Count - numDaysPredict; i++)
                        {
                            line = rawData.RawRecords[i + numDaysPredict].Date.ToShortDateString() + ","
                                + rawData.RawRecords[i].ClosePrice + "," + rawData.RawRecords[i + numDaysPredict].ClosePrice + ",";

                            // Must use the same start, bound and step as the header loop above so
                            // values line up with their column titles.
                            for (int j = numDaysPredict; j < numDaysBefore; j += numDaysPredict)
                            {
                                ROC = IndicatorsDAO.CalculateROC(closePrices, i, -j);
                                line += ROC + ",";
                            }

                            ROC = IndicatorsDAO.CalculateROC(closePrices, i, numDaysPredict);
                            line += ROC;
                            sw.WriteLine(line);
                        }
                        break;
                    // Unknown codes write no header and no rows, leaving just the name and count
                    // lines.
                    default:
                        break;
                }
                
                // Close flushes buffered output; rows written before it may not be on disk yet.
                sw.Close();
            }
            catch (Exception ex)
            {
                // Any write or indicator failure propagates to the caller.
                throw ex;
            }            
        }
    }
}
