/*
 * Declares the diagram value store: time-sorted full fan and exit data, unsorted partial maps,
 * measure sets and raw data sets, plus a start time and a file path. Its methods generate data
 * from a file, shift the time range and gather values for fan or exit diagram lines chosen by
 * enum.
 */
namespace Growthanalyzer.Service.Diagram.Data.Interface
{
    using System;
    using System.Collections.Generic;
    using Growthanalyzer.Data.Models;
    using Growthanalyzer.DataType.Enumerations;

    public interface IDiagramValueRepositoryService
    {
        Dictionary<DateTime, double[]> PartOfFanData { get; }
        Dictionary<DateTime, double[]> PartOfExitData { get; }
        SortedDictionary<DateTime, double[]> FanDatabaseInformation { get; }
        SortedDictionary<DateTime, double[]> ExitDatabaseInformation { get; }
        HashSet<FanDiagram> AllFanMeasures { get; }
        HashSet<ExitDiagram> AllExitsMeasures { get; }
        HashSet<FanData> FanDatas { get; }
        HashSet<ExitData> ExitDatas { get; }
        DateTime Start { get; set; }
        string FilePath { get; set; }

        /// <summary>
        /// Every day count here is a byte, so 0 to 255 days.
        /// </summary>
        void GenerateNewData(string filePath, byte days);
        List<ExitDiagram> GetExitValuesForLine(ExitDiagramEnum diagram, ExitColumnEnum column);
        List<FanDiagram> GetFanValuesForLine(FanColumnEnum lineType);
        void ChangeTheDateTimeValues(DateTime start, byte days);
        void GetDataForExitDiagrams(byte days);
        void GetDataForFanDiagrams(byte days);
    }
}
