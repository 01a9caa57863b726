/*
 * Loads two comma-separated log files into sorted dictionaries keyed by timestamp. The fan file is
 * opened at the path given to the constructor. The exits file is in the same directory, under that
 * file name prefixed with "Exit". Both loaders split each line on commas, parse the timestamp
 * column, and pack the other fields in order into an array sized by the matching column enum. The
 * loaders are independent and fill public dictionaries that callers read afterwards.
 */
using Growthanalyzer.Converters;
using Growthanalyzer.DataType.Enumerations;
using Growthanalyzer.Service.Diagram.Data.Interface;
using System;
using System.Collections.Generic;
using System.IO;

namespace Growthanalyzer.Service.Diagram.Data
{
    public class DatabaseRepositoryService : IDatabaseRepositoryService
    {
        /// <summary>
        /// Path of the fan file; the exits file path is built from its directory and file name.
        /// </summary>
        private string filePath;

        /// <summary>
        /// Keyed by the parsed timestamp, so enumerating the dictionary yields rows in
        /// chronological order.
        /// </summary>
        public SortedDictionary<DateTime, double[]> AllFanInformations { get; private set; }

        public SortedDictionary<DateTime, double[]> AllExitsInformations { get; private set; }

        public DatabaseRepositoryService(string filePath)
        {
            this.AllFanInformations = new SortedDictionary<DateTime, double[]>();
            this.AllExitsInformations = new SortedDictionary<DateTime, double[]>();
            this.filePath = filePath;
        }

        public void GetAllInforamtionFromExitsDatabaseFile()
        {
            // The parts are joined with a hard-coded backslash, so for "dir\log.csv" the exits
            // file opened is "dir\Exitlog.csv".
            string path = Path.GetDirectoryName(this.filePath);
            string container = Path.GetFileName(this.filePath);
            DateTime date = new DateTime();
            
            using (FileStream fs = File.Open(path + "\\Exit" + container, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (BufferedStream bs = new BufferedStream(fs))
            using (StreamReader sr = new StreamReader(bs))
            {
                // Peek returns -1 at end of stream, which ends the loop.
                while (sr.Peek() > 0)
                {
                    string readedLineFromDatabaseFile = sr.ReadLine();
                    // There is one slot per enum member, the timestamp included, so a row with
                    // exactly that many fields fills all but the last slot, which stays 0.
                    double[] vals = new double[Enum.GetNames(typeof(ExitColumnEnum)).Length];
                    // Separate write index: fields after the timestamp shift one slot left, so the
                    // array has no gap where the timestamp was.
                    byte coorectionWrite = 0;
                    // Empty fields are kept, so every value stays in its column, the timestamp too.
                    string[] valsInStringFormat = readedLineFromDatabaseFile.Split(new char[] { ',' });
                    // The format accepts one- or two-digit month, day, hour and minute. A row that
                    // does not match throws FormatException, which stops the load and leaves
                    // earlier rows in the dictionary.
                    date = DateTime.ParseExact(valsInStringFormat[(int)ExitColumnEnum.DateAndTime], "yyyy-M-d H:m", null);

                    for (int j = 0; j < valsInStringFormat.Length; j++)
                    {
                        if (j != (int)ExitColumnEnum.DateAndTime)
                        {
                            // Throws if a row has more fields than the enum has members plus one.
                            // An empty field reads as 0.
                            vals[coorectionWrite] = valsInStringFormat[j] == "" ? 0 : StringToDoubleConverter.ParseStringToDouble(valsInStringFormat[j]);
                            coorectionWrite++;
                        }
                    }

                    // A repeated timestamp keeps the first row of that minute, as the import does.
                    this.AllExitsInformations.TryAdd(date, vals);
                }
            }
        }

        /// <summary>
        /// Reads the fan file with the same steps as the exits loader, with FanColumnEnum setting
        /// the array size and the timestamp column.
        /// </summary>
        public void GetAllInformationFromFanDatabaseFile()
        {
            DateTime date = new DateTime();
            using (FileStream fs = File.Open(this.filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (BufferedStream bs = new BufferedStream(fs))
            using (StreamReader sr = new StreamReader(bs))
            {
                while (sr.Peek() > 0)
                {
                    string readedLineFromDatabaseFile = sr.ReadLine();
                    double[] vals = new double[Enum.GetNames(typeof(FanColumnEnum)).Length];
                    byte coorectionWrite = 0;
                    string[] valsInStringFormat = readedLineFromDatabaseFile.Split(new char[] { ',' });
                    date = DateTime.ParseExact(valsInStringFormat[(int)FanColumnEnum.DateAndTime], "yyyy-M-d H:m", null);

                    for (int j = 0; j < valsInStringFormat.Length; j++)
                    {
                        if (j != (int)FanColumnEnum.DateAndTime)
                        {
                            vals[coorectionWrite] = valsInStringFormat[j] == "" ? 0 : StringToDoubleConverter.ParseStringToDouble(valsInStringFormat[j]);
                            coorectionWrite++;
                        }
                    }

                    // Rows added by an earlier call also stay, so a second load never overwrites
                    // them.
                    this.AllFanInformations.TryAdd(date, vals);
                }
            }
        }
    }
}
