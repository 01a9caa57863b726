/*
 * Declares the time range service: a settable client start time, a day count (a byte, 0 to 255)
 * and a database name. It also exposes read-only data plus first, last, real start and real end
 * times, and two methods named for setting the first and last measure times and finding the client
 * time.
 */
namespace Growthanalyzer.Service.Diagram.Data.Interface
{
    using System;
    using System.Collections.Generic;
    using Growthanalyzer.Data.Models;

    public interface IRangeTimeService
    {
        DateTime ClientStartTime { get; set; }
        byte DaysLength { get; set; }
        SortedDictionary<DateTime, double[]> DatabaseInformations { get; }
        HashSet<FanData> Datas { get; }
        DateTime RealEndTime { get; }
        DateTime RealStartTime { get; }
        DateTime FirstMeasureTimeInData { get; }
        string DatabaseName { get; set; }
        DateTime LastMeasureTimeInData { get; }

        void SetFirstAndLastMeasureTime();
        void FindTheClientDateTime();
    }
}
