namespace Growthanalyzer.Service.Diagram.Data
{
    using Growthanalyzer.Data.Models;
    using Growthanalyzer.Service.Diagram.Data.Interface;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Range Time Service Class
    /// </summary>
    public class RangeTimeService : IRangeTimeService
    {
        /// <summary>
        /// Gets or sets the Client Start Time
        /// </summary>
        public DateTime ClientStartTime { get; set; }

        /// <summary>
        /// Gets or sets the Days Length
        /// </summary>
        public byte DaysLength { get; set; }

        /// <summary>
        /// Gets the Database Information Dictionary by DateTime key
        /// </summary>
        public SortedDictionary<DateTime, double[]> DatabaseInformations { get; private set; }

        /// <summary>
        /// Gets the Datas
        /// </summary>
        public HashSet<FanData> Datas { get; private set; }

        /// <summary>
        /// Gets the Real End Time
        /// </summary>
        public DateTime RealEndTime { get; private set; }

        /// <summary>
        /// Gets the Real Start Time
        /// </summary>
        public DateTime RealStartTime { get; private set; }

        /// <summary>
        /// Gets the first Measure Time in Datas
        /// </summary>
        public DateTime FirstMeasureTimeInData { get; private set; }

        /// <summary>
        /// Gets or sets the Database Name
        /// </summary>
        public string DatabaseName { get; set; }

        /// <summary>
        /// Gets the last Measrue Time in Datas
        /// </summary>
        public DateTime LastMeasureTimeInData { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeTimeService"/> class
        /// And Sets the base values
        /// </summary>
        /// <param name="datas">Datas</param>
        public RangeTimeService(HashSet<FanData> datas)
        {
            this.Datas = datas;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeTimeService" /> class
        /// And Sets the base values
        /// </summary>
        /// <param name="informations">Database Information</param>
        public RangeTimeService(SortedDictionary<DateTime, double[]> informations)
        {
            this.DatabaseInformations = informations;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeTimeService" /> class
        /// And Sets the base values
        /// </summary>
        /// <param name="informations">Database Information</param>
        /// <param name="start">Random Start Time</param>
        /// <see cref="RangeTimeService(SortedDictionary{DateTime, double[]})"/>
        public RangeTimeService(SortedDictionary<DateTime, double[]> informations, DateTime start)
            : this(informations)
        {
            this.ClientStartTime = start;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeTimeService" /> class
        /// And Sets the base values
        /// </summary>
        /// <param name="datas">Datas</param>
        /// <param name="start">Random Start Time</param>
        /// <see cref="RangeTimeService(HashSet{FanData})"/>
        public RangeTimeService(HashSet<FanData> datas, DateTime start)
            : this(datas)
        {
            this.ClientStartTime = start;
        }

        /// <summary>
        /// Sets the First And Last Measure Time
        /// </summary>
        public void SetFirstAndLastMeasureTime()
        {
            if (this.DatabaseInformations != null)
            {
                // On an empty dictionary FirstOrDefault yields a default pair, so both times
                // become DateTime.MinValue.
                this.FirstMeasureTimeInData = this.DatabaseInformations.FirstOrDefault().Key;
                this.LastMeasureTimeInData = this.DatabaseInformations.LastOrDefault().Key;
            }
            else
            {
                // Datas is a HashSet, whose enumeration order need not be time order, so the
                // earliest and latest times are taken; an empty set gives DateTime.MinValue, as
                // the dictionary does.
                this.FirstMeasureTimeInData = this.Datas.Select(d => d.DateAndTime).DefaultIfEmpty().Min();
                this.LastMeasureTimeInData = this.Datas.Select(d => d.DateAndTime).DefaultIfEmpty().Max();
            }
        }

        /// <summary>
        /// Generate Calendar Values For Diagram
        /// </summary>
        /// <param name="start">Start Time</param>
        /// <param name="end">End Time</param>
        /// <param name="days">Days</param>
        /// <returns>Return the x value for diagram in a list from DateTime</returns>
        public static List<DateTime> GenerateCalendarValuesForDiagram(DateTime start, DateTime end, byte days)
        {
            // The tick count is at least one per 150 minutes of the span, and the span is never
            // shorter than the days argument, so a short span still gets a full-width grid.
            int ticks = CalculateCountOfTicks(start, end, days);

            var valuesOnXCoordinate = new List<DateTime>();

            // Example: a 3-day span with days = 3 is 4320 minutes, giving 28 ticks and an
            // increment of about 154.3 minutes.
            double increment = (end - start).TotalMinutes / ticks;

            // The loop stops one increment short of end, so the closing value is always exactly
            // end and is added once after the loop. A range of one reading (start = end) has no
            // increment and only the end value.
            for (DateTime i = start; i < end && i <= end.AddMinutes(-increment); i = i.AddMinutes(increment))
            {
                valuesOnXCoordinate.Add(i);
            }

            // The end value is appended unconditionally; the last spacing may be shorter than the
            // increment because of accumulated rounding.
            valuesOnXCoordinate.Add(end);

            return valuesOnXCoordinate;
        }

        /// <summary>
        /// Returns the number of 150-minute steps in the larger of the real span and days × 1440
        /// minutes.
        /// </summary>
        private static int CalculateCountOfTicks(DateTime start, DateTime end, byte days)
        {
            double diff = (end - start).TotalMinutes;
            if (diff < days * 1440)
            {
                diff = days * 1440;
            }

            // The cast truncates; a span under 150 minutes (0 days) still gets one tick, so the
            // increment is the whole span.
            var ticks = Math.Max(1, (int)(diff / 150));

            return ticks;
        }

        /// <summary>
        /// Find The Client DateTime
        /// </summary>
        public void FindTheClientDateTime()
        {
            // Only the dictionary form snaps times to existing keys; the FanData form takes the
            // measured range as it is.
            if (this.DatabaseInformations != null)
            {
                if (this.DatabaseInformations.ContainsKey(this.ClientStartTime))
                {
                    this.RealStartTime = this.ClientStartTime;
                }
                else
                {
                    try
                    {
                        // If the requested start is not a key, the nearest earlier key is used;
                        // Last with a predicate throws InvalidOperationException when no earlier
                        // key exists, which is then caught.
                        this.RealStartTime = this.DatabaseInformations.Keys.Last(t => t < this.ClientStartTime);
                    }
                    catch (InvalidOperationException)
                    {
                        // Falls back to the first later key. This throws too if the dictionary is
                        // empty or every key equals the start.
                        this.RealStartTime = this.DatabaseInformations.Keys.First(t => t > this.ClientStartTime);
                    }
                }

                // The end is DaysLength days after the chosen start plus a 2-second margin, then
                // snapped forward to the next key, or back if none follows.
                var endTime = this.RealStartTime.AddDays(this.DaysLength).AddSeconds(2);
                if (this.DatabaseInformations.ContainsKey(endTime))
                {
                    this.RealEndTime = endTime;
                }
                else
                {
                    try
                    {
                        this.RealEndTime = this.DatabaseInformations.Keys.First(t => t > endTime);
                    }
                    catch (InvalidOperationException)
                    {
                        this.RealEndTime = this.DatabaseInformations.Keys.Last(t => t < endTime);
                    }
                }
            }
            else
            {
                // FirstMeasureTimeInData and LastMeasureTimeInData must be set by
                // SetFirstAndLastMeasureTime beforehand, otherwise both are DateTime.MinValue.
                this.RealStartTime = this.FirstMeasureTimeInData;
                this.RealEndTime = this.LastMeasureTimeInData;
            }
        }
    }
}
