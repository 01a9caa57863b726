/*
 * Builds fan and exit diagrams for a time range as coordinate systems of lines, labels and
 * day/night blocks. The measures come from a repository service that loads CSV or SQLite data,
 * chosen by the "DatabaseType" setting. The usual path is GenerateNewDatabase, then
 * ChangeTheDateTime, which fixes the real start and the day count and creates the range service
 * that MakeFanMeasureLines and MakeExitMeasureLines read. The block and X axis methods run after
 * those two. Each build step replaces the per-diagram pixel and diagram service fields, so later
 * calls that relabel, add axes or draw grids work through the services of the last diagram built.
 * The finished diagrams collect in FanDiagrams and ExitDiagrams, and the Change...MinMaxValues
 * methods rebuild only the ones marked as changed.
 */
using Growthanalyzer.DataType.Constants;
using Growthanalyzer.DataType.Enumerations;
using Growthanalyzer.Service.Diagram.Data;
using Growthanalyzer.Service.Diagram.Data.Interface;
using Growthanalyzer.Service.Diagram.Interface;
using Growthanalyzer.Converters;
using Growthanalyzer.Service.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using DataModels = Growthanalyzer.Data.Models;

namespace Growthanalyzer.Service.Diagram
{
    public class CoordinateSystemService
    {
        /// <summary>
        /// GenerateNewDatabase replaces this with a new instance, so the one made by the
        /// parameterless constructor serves only until the first load.
        /// </summary>
        private IDiagramValueRepositoryService diagramValueRepositoryService;
      
        /// <summary>
        /// MakeFanMeasureLines replaces this for each fan diagram, so afterwards it holds the last
        /// diagram's pixel service. ChangeFanTheMinMaxValues then overwrites its YMin and YMax for
        /// each diagram.
        /// </summary>
        private IFanDiagramPixelService fanDiagramPixelService;
        /// <summary>
        /// Also replaced for each fan diagram. After a build it holds the last diagram's service,
        /// which the block, X axis, grid and relabel methods reuse, in some cases by reassigning
        /// its CoordinateSystem.
        /// </summary>
        private IFanDiagramService fanDiagramService;

        /// <summary>
        /// Exit counterparts of the two fan service fields. MakeExitMeasureLines replaces them for
        /// each exit diagram and leaves them on the last one built.
        /// </summary>
        private IExitDiagramPixelService exitDiagramPixelService;
        private IExitDiagramService exitDiagramService;

        /// <summary>
        /// Only ChangeTheDateTime creates this. Both Make...MeasureLines methods read its
        /// RealStartTime and RealEndTime, so that call must come before them.
        /// </summary>
        private IRangeTimeService rangeTimeService;

        /// <summary>
        /// Read once in the parameterless constructor. Every data branch compares it with exactly
        /// "CSV" or "SQLite", and any other value runs neither branch.
        /// </summary>
        private string dataType;
        
       

        /// <summary>
        /// This constructor alone leaves the fan and exit services null, which is why
        /// ChangeTheLanguage checks them before use.
        /// </summary>
        public CoordinateSystemService()
        {
            diagramValueRepositoryService = new DiagramValueRepositoryService();
            FanDiagrams = new HashSet<DataModels.Diagram>();
            ExitDiagrams = new HashSet<DataModels.Diagram>();
            dataType = SettingsFileService.ReadDatabaseSetting(null, "DatabaseType");
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the repository service, both diagram
        /// sets and the data type exist before the four services are created with the same start
        /// time.
        /// </summary>
        public CoordinateSystemService(DateTime time)
            : this()
        {
            fanDiagramPixelService = new FanDiagramPixelService(time);
            exitDiagramPixelService = new ExitDiagramPixelService(time);

            fanDiagramService = new FanDiagramService(time);
            exitDiagramService = new ExitDiagramService(time);
            
            Time = time;
        }

        /// <summary>
        /// Day count of the shown range. ChangeTheDateTime recomputes it from the real range, and
        /// the line, block and axis builders all take it as a parameter.
        /// </summary>
        public byte DaysLength { get; set; }

        /// <summary>
        /// Start of the range. ChangeTheDateTime moves it to the real start the range service
        /// finds, and the repository's Start is set from it before each load.
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// Passed unchanged to the repository's GenerateNewData as its source.
        /// </summary>
        public string File { get; set; }


        public double Margin { get; set; }

        /// <summary>
        /// MakeFanMeasureLines fills this with one coordinate system per FanDiagramEnum value.
        /// Nothing in this class clears it.
        /// </summary>
        public HashSet<DataModels.Diagram> FanDiagrams { get; private set; }
        public HashSet<DataModels.Diagram> ExitDiagrams { get; private set; }

        /// <summary>
        /// Set only on the CSV path of GenerateNewDatabase. On SQLite it keeps whatever value it
        /// held before.
        /// </summary>
        public SortedDictionary<DateTime, double[]> FanDatabaseInformation { get; private set; }
        /// <summary>
        /// Set on the SQLite paths of GenerateNewDatabase and ChangeTheDateTime.
        /// </summary>
        public HashSet<DataModels.FanData> FanDatas { get; private set; }

        public void GenerateNewDatabase()
        {
            // Each load starts from a new repository instance, and its Start is set before
            // GenerateNewData so the load begins at Time.
            diagramValueRepositoryService = new DiagramValueRepositoryService();
            diagramValueRepositoryService.Start = Time;

            // With any data type other than the two handled values, nothing is loaded and both
            // public data properties keep their values.
            if (dataType == "CSV")
            {
                //csv
                diagramValueRepositoryService.GenerateNewData(File, DaysLength);
                FanDatabaseInformation = diagramValueRepositoryService.FanDatabaseInformation;
            }   
            else if(dataType == "SQLite")
            {
                diagramValueRepositoryService.GenerateNewData(File, DaysLength);
                FanDatas = diagramValueRepositoryService.FanDatas;
            }
        }

        public void ChangeTheDateTime()
        {
            //csv
            if (dataType == "CSV")
            {
                // The CSV path reuses the data from the last GenerateNewDatabase, so that call
                // must come first. Here Time is only the requested start.
                rangeTimeService = new RangeTimeService(diagramValueRepositoryService.FanDatabaseInformation, Time);
            }
            else if(dataType == "SQLite")
            {
                // The SQLite path reloads from the requested Time, then builds the range from the
                // fresh FanDatas.
                diagramValueRepositoryService.Start = Time;
                diagramValueRepositoryService.GenerateNewData(File, DaysLength);
                FanDatas = diagramValueRepositoryService.FanDatas;
                rangeTimeService = new RangeTimeService(diagramValueRepositoryService.FanDatas, Time);
            }

            // The range ends DaysLength days after its start, so the range service needs the count.
            rangeTimeService.DaysLength = DaysLength;
            // RealStartTime and RealEndTime are read right after these two calls, so the calls
            // must run before the assignments below.
            rangeTimeService.SetFirstAndLastMeasureTime();
            rangeTimeService.FindTheClientDateTime();

            Time = rangeTimeService.RealStartTime;
            // The day count rounds the real range up unless its fraction is under 0.01 day. For
            // example, 2.5 days gives (byte)3.49 = 3, exactly 2 days gives (byte)2.99 = 2, and
            // 2.005 days gives 2. A range of 256 days or more does not fit in the byte.
            DaysLength = (byte)((rangeTimeService.RealEndTime - rangeTimeService.RealStartTime).TotalDays + 0.99);
        }

        /// <summary>
        /// Relabels the day/night blocks of the current fan and exit diagram services. A service
        /// that was never created is skipped.
        /// </summary>
        public void ChangeTheLanguage()
        {
            if (fanDiagramService != null)
            {
                fanDiagramService.ChangeTheLanguageOfDayNightBlock();
            }

            if (exitDiagramService != null)
            {
                exitDiagramService.ChangeTheLanguageOfDayNightBlock();
            }
        }

        //fan
        public void ChangeFanTheMinMaxValues()
        {
            // Pixel values are cleared only once, before the loop, on the service of the last fan
            // diagram built.
            fanDiagramService.ClearTheOldPixelValues();

            foreach (DataModels.Diagram diagram in FanDiagrams)
            {
                // The limits are read from the "Values" section under the diagram's FanType name
                // for every diagram, changed or not. They stay on the shared pixel service for the
                // lines and the Y axis below.
                fanDiagramPixelService.YMax = StringToDoubleConverter.ParseStringToDouble(SettingsFileService.ReadDatabaseSetting("Values", diagram.FanType.ToString(), "Maximum"));
                fanDiagramPixelService.YMin = StringToDoubleConverter.ParseStringToDouble(SettingsFileService.ReadDatabaseSetting("Values", diagram.FanType.ToString(), "Minimum"));

                // Only lines with more than two points are removed. These are the measure curves.
                // Axis and grid lines are two-point lines, so they stay in place. Diagrams not
                // marked as changed keep their curves.
                if (diagram.IsValuesChanged == true)
                {
                    foreach (var line in diagram.Lines.Where(l => l.Points.Count > 2).ToList())
                    {
                        diagram.Lines.Remove(line);
                    }
                }

                // Every FanColumnEnum value is tried, but each branch accepts only the columns of
                // its diagram type. An unchanged diagram matches no branch and gets no new lines.
                foreach (var fanValues in Enum.GetValues(typeof(FanColumnEnum)))
                {
                    if (diagram.FanType == FanDiagramEnum.AirTemperature && diagram.IsValuesChanged == true)
                    {
                        if ((FanColumnEnum)fanValues == FanColumnEnum.AirTemperatureValue || (FanColumnEnum)fanValues == FanColumnEnum.AirTemperatureSetFan
                            || (FanColumnEnum)fanValues == FanColumnEnum.AirTemperatureHysteresis || (FanColumnEnum)fanValues == FanColumnEnum.AirTemperatureMaxAlarm
                            || (FanColumnEnum)fanValues == FanColumnEnum.AirTemperatureMinAlarm)
                        {
                            var list = diagramValueRepositoryService.GetFanValuesForLine((FanColumnEnum)fanValues);
                            // Measures and the generated Line live on the one shared pixel
                            // service, so each line is generated and added before the next column
                            // replaces them.
                            fanDiagramPixelService.Measures = list;
                            fanDiagramPixelService.GenerateTheLine((FanColumnEnum)fanValues, DaysLength);

                            // A column whose line has no points adds nothing, so a rebuilt diagram
                            // can hold fewer curves than it has columns.
                            if (fanDiagramPixelService.Line.Points.Count != 0)
                            {
                                diagram.Lines.Add(fanDiagramPixelService.Line);
                            }
                        }
                    }
                    else if (diagram.FanType == FanDiagramEnum.FluidTemperature && diagram.IsValuesChanged == true)
                    {
                        if ((FanColumnEnum)fanValues == FanColumnEnum.FluidTemperatureValue || (FanColumnEnum)fanValues == FanColumnEnum.FluidTemperatureMaxAlarm
                            || (FanColumnEnum)fanValues == FanColumnEnum.FluidTemperatureMinAlarm)
                        {
                            var list = diagramValueRepositoryService.GetFanValuesForLine((FanColumnEnum)fanValues);
                            fanDiagramPixelService.Measures = list;
                            fanDiagramPixelService.GenerateTheLine((FanColumnEnum)fanValues, DaysLength);

                            if (fanDiagramPixelService.Line.Points.Count != 0)
                            {
                                diagram.Lines.Add(fanDiagramPixelService.Line);
                            }
                        }
                    }
                    else if (diagram.FanType == FanDiagramEnum.Humidity && diagram.IsValuesChanged == true)
                    {
                        if ((FanColumnEnum)fanValues == FanColumnEnum.HumidityValue || (FanColumnEnum)fanValues == FanColumnEnum.HumiditySetFan
                            || (FanColumnEnum)fanValues == FanColumnEnum.HumidityHysteresis || (FanColumnEnum)fanValues == FanColumnEnum.HumidityMaxAlarm
                            || (FanColumnEnum)fanValues == FanColumnEnum.HumidityMinAlarm)
                        {
                            var list = diagramValueRepositoryService.GetFanValuesForLine((FanColumnEnum)fanValues);
                            fanDiagramPixelService.Measures = list;
                            fanDiagramPixelService.GenerateTheLine((FanColumnEnum)fanValues, DaysLength);

                            if (fanDiagramPixelService.Line.Points.Count != 0)
                            {
                                diagram.Lines.Add(fanDiagramPixelService.Line);
                            }
                        }
                    }
                    else if (diagram.FanType == FanDiagramEnum.Light && diagram.IsValuesChanged == true)
                    {
                        if ((FanColumnEnum)fanValues == FanColumnEnum.LightValue || (FanColumnEnum)fanValues == FanColumnEnum.SwitchLevel)
                        {
                            var list = diagramValueRepositoryService.GetFanValuesForLine((FanColumnEnum)fanValues);
                            fanDiagramPixelService.Measures = list;
                            fanDiagramPixelService.GenerateTheLine((FanColumnEnum)fanValues, DaysLength);

                            if (fanDiagramPixelService.Line.Points.Count != 0)
                            {
                                diagram.Lines.Add(fanDiagramPixelService.Line);
                            }
                        }
                    }
                }

                // The Y axis is relabelled from the pixel service's YMin and YMax, which still
                // hold this diagram's limits read at the top of the loop.
                if (diagram.FanType == FanDiagramEnum.AirTemperature && diagram.IsValuesChanged == true)
                {
                    fanDiagramService.CoordinateSystem = diagram;
                    fanDiagramService.ChangeYAxis(fanDiagramPixelService.YMin, fanDiagramPixelService.YMax);
                    // Every changed diagram is rebuilt once; the mark is cleared so a later call
                    // rebuilds only the diagrams changed since.
                    diagram.IsValuesChanged = false;
                }
                else if (diagram.FanType == FanDiagramEnum.FluidTemperature && diagram.IsValuesChanged == true)
                {
                    fanDiagramService.CoordinateSystem = diagram;
                    fanDiagramService.ChangeYAxis(fanDiagramPixelService.YMin, fanDiagramPixelService.YMax);
                    diagram.IsValuesChanged = false;
                }
                else if (diagram.FanType == FanDiagramEnum.Humidity && diagram.IsValuesChanged == true)
                {
                    fanDiagramService.CoordinateSystem = diagram;
                    fanDiagramService.ChangeYAxis(fanDiagramPixelService.YMin, fanDiagramPixelService.YMax);
                    diagram.IsValuesChanged = false;
                }
                else if (diagram.FanType == FanDiagramEnum.Light && diagram.IsValuesChanged == true)
                {
                    fanDiagramService.CoordinateSystem = diagram;
                    fanDiagramService.ChangeYAxis(fanDiagramPixelService.YMin, fanDiagramPixelService.YMax);
                    diagram.IsValuesChanged = false;
                }
            }
        }

        //exit
        public void ChangeExitTheMinMaxValues(double exitOnePercentMin, double exitOnePercentMax, double exitTwoPercentMin,
            double exitTwoPercentMax, double exitOneDegreeMin, double exitOneDegreeMax, double exitTwoDegreeMin, double exitTwoDegreeMax)
        {
            // Cleared once here and again before each changed diagram's Y axis below.
            exitDiagramService.ClearTheOldPixelValues();

            foreach (DataModels.Diagram diagram in ExitDiagrams)
            {
                if (diagram.IsValuesChanged == true)
                {
                    foreach (var line in diagram.Lines.Where(l => l.Points.Count > 2).ToList())
                    {
                        diagram.Lines.Remove(line);
                    }
                }


                // Each ExitColumnEnum value is requested with the diagram's own ExitType. A column
                // that returns an empty list adds no line.
                foreach (var exitValues in Enum.GetValues(typeof(ExitColumnEnum)))
                {
                    if (diagram.ExitType == ExitDiagramEnum.ExitOne && diagram.IsValuesChanged == true)
                    {
                        var list = diagramValueRepositoryService.GetExitValuesForLine(diagram.ExitType, (ExitColumnEnum)exitValues);

                        if (list.Count != 0)
                        {
                            exitDiagramPixelService.Measures = list;
                            // In the ExitOne diagram, every column is scaled with the exit-one
                            // degree and percent limits.
                            exitDiagramPixelService.GenerateTheLine((ExitColumnEnum)exitValues, exitOneDegreeMin,
                                exitOneDegreeMax, exitOnePercentMin, exitOnePercentMax, DaysLength);
                            diagram.Lines.Add(exitDiagramPixelService.Line);
                        }
                    }
                    else if (diagram.ExitType == ExitDiagramEnum.ExitTwo && diagram.IsValuesChanged == true)
                    {
                        var list = diagramValueRepositoryService.GetExitValuesForLine(diagram.ExitType, (ExitColumnEnum)exitValues);

                        if (list.Count != 0)
                        {
                            exitDiagramPixelService.Measures = list;
                            // In the ExitTwo diagram, every column is scaled with the
                            // exit-two limits.
                            exitDiagramPixelService.GenerateTheLine((ExitColumnEnum)exitValues, exitTwoDegreeMin,
                                exitTwoDegreeMax, exitTwoPercentMin, exitTwoPercentMax, DaysLength);
                            diagram.Lines.Add(exitDiagramPixelService.Line);
                        }
                    }
                }

                // Only changed diagrams get a new Y axis, and the limits passed match the ones
                // used for their lines above.
                if (diagram.ExitType == ExitDiagramEnum.ExitOne && diagram.IsValuesChanged == true)
                {
                    exitDiagramService.CoordinateSystem = diagram;
                    // ChangeYAxis relabels only from an empty pixel map, so each diagram starts
                    // from a cleared one.
                    exitDiagramService.ClearTheOldPixelValues();
                    exitDiagramService.ChangeYAxis(exitOneDegreeMin, exitOneDegreeMax,
                        exitOnePercentMin, exitOnePercentMax);
                    // As with the fans, every changed exit diagram is rebuilt and its mark cleared.
                    diagram.IsValuesChanged = false;
                }
                else if (diagram.ExitType == ExitDiagramEnum.ExitTwo && diagram.IsValuesChanged == true)
                {
                    exitDiagramService.CoordinateSystem = diagram;
                    exitDiagramService.ClearTheOldPixelValues();
                    exitDiagramService.ChangeYAxis(exitTwoDegreeMin, exitTwoDegreeMax,
                        exitTwoPercentMin, exitTwoPercentMax);
                    diagram.IsValuesChanged = false;
                }
            }
        }

        //exit
        public void MakeExitMeasureLines(double exitOnePercentMin, double exitOnePercentMax, double exitTwoPercentMin,
            double exitTwoPercentMax, double exitOneDegreeMin, double exitOneDegreeMax, double exitTwoDegreeMin, double exitTwoDegreeMax)
        {
            // Exit data loads with the same Time and DaysLength as the fan data, and the old exit
            // measures are emptied before the new load.
            diagramValueRepositoryService.Start = Time;

            diagramValueRepositoryService.AllExitsMeasures.Clear();
            diagramValueRepositoryService.GetDataForExitDiagrams(DaysLength);

            double width;

            // The width in minutes comes from the real range, so ChangeTheDateTime must already
            // have created the range service.
            var timeSpan = (rangeTimeService.RealEndTime - rangeTimeService.RealStartTime);

            width = timeSpan.TotalMinutes;
            double hopSize = 1;
            var maxDayMinuts = DaysLength * 1440;

            // When DaysLength days hold more minutes than the real range, the lines are stretched
            // to fill them. For example, DaysLength 3 gives 4320 minutes and a 2.5-day range gives
            // 3600, so hopSize is 1.2 and the plot is 3600 × 1.2 = 4320 wide. A range as long as
            // the days, or longer, keeps hopSize 1.
            if (maxDayMinuts > width)
            {
                // maxDayMinuts is an int, but dividing it by the double width gives a fractional
                // factor.
                hopSize = maxDayMinuts / width;
            }

            // Each ExitDiagramEnum value gets new services, so after the loop the fields hold the
            // services of the last exit type.
            foreach (var diagramType in Enum.GetValues(typeof(ExitDiagramEnum)))
            {
                exitDiagramPixelService = new ExitDiagramPixelService(Time);
                // The shared frame constant is copied into the coordinate system so the lines and
                // the canvas use the same offset.
                exitDiagramPixelService.Margin = DiagramConstants.MARGIN_BETWEEN_FRAME_AND_DIAGRAM;
                // The exit pixel service's height also sets the exit canvas height.
                exitDiagramPixelService.Height = 660;

                exitDiagramService = new ExitDiagramService(Time);
                exitDiagramService.CoordinateSystem.Margin = exitDiagramPixelService.Margin;
                exitDiagramService.CoordinateSystem.ExitType = (ExitDiagramEnum)diagramType;
                // The canvas width is the stretched plot width plus one margin on each side.
                exitDiagramService.CoordinateSystem.Width = width * hopSize + exitDiagramService.CoordinateSystem.Margin * 2;
                exitDiagramService.CoordinateSystem.Height = exitDiagramPixelService.Height;

                foreach (var exitValues in Enum.GetValues(typeof(ExitColumnEnum)))
                {
                    // The column decides the limits. Exit-one columns only exist in the exit-one
                    // diagram and exit-two columns in the exit-two one, so these are the diagram's.
                    if ((ExitColumnEnum)exitValues == ExitColumnEnum.ExitOneValue || (ExitColumnEnum)exitValues == ExitColumnEnum.ExitOneSet || (ExitColumnEnum)exitValues == ExitColumnEnum.ExitOneHysteresis)
                    {
                        var list = diagramValueRepositoryService.GetExitValuesForLine((ExitDiagramEnum)diagramType, (ExitColumnEnum)exitValues);

                        // An empty column adds no line, and columns outside the six exit columns
                        // are never requested.
                        if (list.Count != 0)
                        {
                            exitDiagramPixelService.Measures = list;
                            exitDiagramPixelService.GenerateTheLine((ExitColumnEnum)exitValues, exitOneDegreeMin, exitOneDegreeMax, exitOnePercentMin, exitOnePercentMax, DaysLength);
                            exitDiagramService.CoordinateSystem.Lines.Add(exitDiagramPixelService.Line);
                        }
                    }
                    else if ((ExitColumnEnum)exitValues == ExitColumnEnum.ExitTwoValue || (ExitColumnEnum)exitValues == ExitColumnEnum.ExitTwoSet || (ExitColumnEnum)exitValues == ExitColumnEnum.ExitTwoHysteresis)
                    {
                        var list = diagramValueRepositoryService.GetExitValuesForLine((ExitDiagramEnum)diagramType, (ExitColumnEnum)exitValues);

                        if (list.Count != 0)
                        {
                            exitDiagramPixelService.Measures = list;
                            exitDiagramPixelService.GenerateTheLine((ExitColumnEnum)exitValues, exitTwoDegreeMin, exitTwoDegreeMax, exitTwoPercentMin, exitTwoPercentMax, DaysLength);
                            exitDiagramService.CoordinateSystem.Lines.Add(exitDiagramPixelService.Line);
                        }
                    }
                }

                // The Y axis is labelled "degree/percent" with the diagram's exit limits, which
                // ChangeExitTheMinMaxValues relabels.
                if ((ExitDiagramEnum)diagramType == ExitDiagramEnum.ExitOne)
                {
                    exitDiagramService.MakeYAxis(exitOneDegreeMin, exitOneDegreeMax, exitOnePercentMin, exitOnePercentMax);
                }
                else
                {
                    // Any exit type other than ExitOne is labelled with the exit-two limits.
                    exitDiagramService.MakeYAxis(exitTwoDegreeMin, exitTwoDegreeMax, exitTwoPercentMin, exitTwoPercentMax);
                }

                // The pixel service's blocks for the day count are copied onto this diagram before
                // it joins the set.
                exitDiagramPixelService.GenerateTheBlockFunction(DaysLength);

                foreach (var block in exitDiagramPixelService.Blocks)
                {
                    exitDiagramService.CoordinateSystem.Blocks.Add(block);
                }

                // ExitDiagrams is not cleared here.
                ExitDiagrams.Add(exitDiagramService.CoordinateSystem);
            }
        }

        //fan
        public void MakeFanMeasureLines()
        {
            // Same load as in the exit build but for fan measures, with AllFanMeasures emptied
            // first.
            diagramValueRepositoryService.Start = Time;
            
            diagramValueRepositoryService.AllFanMeasures.Clear();
            diagramValueRepositoryService.GetDataForFanDiagrams(DaysLength);

            double width;

            // Width and hopSize follow the same rule as in MakeExitMeasureLines, so the fan and
            // exit canvases of one range are equally wide.
            var timeSpan = (rangeTimeService.RealEndTime - rangeTimeService.RealStartTime);
           
            width = timeSpan.TotalMinutes;
            double hopSize = 1;
            var maxDayMinuts = DaysLength * 1440;

            if (maxDayMinuts > width)
            {
                hopSize = maxDayMinuts / width;
            }
            

            // Each FanDiagramEnum value gets new services. The last ones built stay in the fields
            // for the relabel, block, axis and grid methods.
            foreach (var diagramType in Enum.GetValues(typeof(FanDiagramEnum)))
            {
                fanDiagramPixelService = new FanDiagramPixelService(Time);
                fanDiagramPixelService.Margin = DiagramConstants.MARGIN_BETWEEN_FRAME_AND_DIAGRAM;
                fanDiagramPixelService.Height = 660;

                // The limits come from the "Values" section under the enum name, the same keys
                // ChangeFanTheMinMaxValues reads through each diagram's FanType.
                fanDiagramPixelService.YMax = StringToDoubleConverter.ParseStringToDouble(
                        SettingsFileService.ReadDatabaseSetting("Values", diagramType.ToString(), "Maximum"));
                fanDiagramPixelService.YMin = StringToDoubleConverter.ParseStringToDouble(
                        SettingsFileService.ReadDatabaseSetting("Values", diagramType.ToString(), "Minimum"));

                fanDiagramService = new FanDiagramService(Time);
                fanDiagramService.CoordinateSystem.Margin = fanDiagramPixelService.Margin;
                fanDiagramService.CoordinateSystem.FanType = (FanDiagramEnum)diagramType;
                fanDiagramService.CoordinateSystem.Width = width * hopSize + fanDiagramService.CoordinateSystem.Margin * 2;
                fanDiagramService.CoordinateSystem.Height = fanDiagramPixelService.Height;

                foreach (var fanValues in Enum.GetValues(typeof(FanColumnEnum)))
                {
                    if ((FanDiagramEnum)diagramType == FanDiagramEnum.AirTemperature)
                    {
                        if ((FanColumnEnum)fanValues == FanColumnEnum.AirTemperatureValue || (FanColumnEnum)fanValues == FanColumnEnum.AirTemperatureSetFan
                            || (FanColumnEnum)fanValues == FanColumnEnum.AirTemperatureHysteresis || (FanColumnEnum)fanValues == FanColumnEnum.AirTemperatureMaxAlarm
                            || (FanColumnEnum)fanValues == FanColumnEnum.AirTemperatureMinAlarm)
                        {
                            var list = diagramValueRepositoryService.GetFanValuesForLine((FanColumnEnum)fanValues);
                            // Unlike the rebuild in ChangeFanTheMinMaxValues, this build adds the
                            // line even when it has no points.
                            fanDiagramPixelService.Measures = list;
                            fanDiagramPixelService.GenerateTheLine((FanColumnEnum)fanValues, DaysLength);
                            fanDiagramService.CoordinateSystem.Lines.Add(fanDiagramPixelService.Line);
                        }
                    }
                    else if ((FanDiagramEnum)diagramType == FanDiagramEnum.FluidTemperature)
                    {
                        if ((FanColumnEnum)fanValues == FanColumnEnum.FluidTemperatureValue || (FanColumnEnum)fanValues == FanColumnEnum.FluidTemperatureMaxAlarm
                            || (FanColumnEnum)fanValues == FanColumnEnum.FluidTemperatureMinAlarm)
                        {
                            var list = diagramValueRepositoryService.GetFanValuesForLine((FanColumnEnum)fanValues);
                            fanDiagramPixelService.Measures = list;
                            fanDiagramPixelService.GenerateTheLine((FanColumnEnum)fanValues, DaysLength);
                            fanDiagramService.CoordinateSystem.Lines.Add(fanDiagramPixelService.Line);
                        }
                    }
                    else if ((FanDiagramEnum)diagramType == FanDiagramEnum.Humidity)
                    {
                        if ((FanColumnEnum)fanValues == FanColumnEnum.HumidityValue || (FanColumnEnum)fanValues == FanColumnEnum.HumiditySetFan
                            || (FanColumnEnum)fanValues == FanColumnEnum.HumidityHysteresis || (FanColumnEnum)fanValues == FanColumnEnum.HumidityMaxAlarm
                            || (FanColumnEnum)fanValues == FanColumnEnum.HumidityMinAlarm)
                        {
                            var list = diagramValueRepositoryService.GetFanValuesForLine((FanColumnEnum)fanValues);
                            fanDiagramPixelService.Measures = list;
                            fanDiagramPixelService.GenerateTheLine((FanColumnEnum)fanValues, DaysLength);
                            fanDiagramService.CoordinateSystem.Lines.Add(fanDiagramPixelService.Line);
                        }
                    }
                    else if ((FanDiagramEnum)diagramType == FanDiagramEnum.Light)
                    {
                        if ((FanColumnEnum)fanValues == FanColumnEnum.LightValue || (FanColumnEnum)fanValues == FanColumnEnum.SwitchLevel)
                        {
                            var list = diagramValueRepositoryService.GetFanValuesForLine((FanColumnEnum)fanValues);
                            fanDiagramPixelService.Measures = list;
                            fanDiagramPixelService.GenerateTheLine((FanColumnEnum)fanValues, DaysLength);
                            fanDiagramService.CoordinateSystem.Lines.Add(fanDiagramPixelService.Line);
                        }
                    }
                }

                if ((FanDiagramEnum)diagramType == FanDiagramEnum.AirTemperature)
                {
                    // The AirTemperature and FluidTemperature diagrams are labelled in degrees.
                    // Humidity and Light are labelled in percent.
                    fanDiagramService.MakeYAxis("°");
                }
                else if ((FanDiagramEnum)diagramType == FanDiagramEnum.FluidTemperature)
                {
                    fanDiagramService.MakeYAxis("°");
                }
                else if ((FanDiagramEnum)diagramType == FanDiagramEnum.Humidity)
                {
                    fanDiagramService.MakeYAxis("%");
                }
                else if ((FanDiagramEnum)diagramType == FanDiagramEnum.Light)
                {
                    fanDiagramService.MakeYAxis("%");
                }

                // FanDiagrams is not cleared here.
                FanDiagrams.Add(fanDiagramService.CoordinateSystem);
            }
        }
       
        public void AddBlocksInFanDiagrams()
        {
            // This empty list is replaced by the result of MakeDayNightBlocks.
            List<DataModels.Block> blocks = new List<DataModels.Block>();
            Dictionary<DateTime, byte> dayNightValues = new Dictionary<DateTime, byte>();

            //csv
            if (dataType == "CSV")
            {
                // CSV rows store day/night in the value at FanColumnEnum.DayNight's index, cast to
                // byte. SQLite rows map their DayNight flag to 1 or 0.
                foreach (var part in diagramValueRepositoryService.PartOfFanData)
                {
                    // Dictionary.Add throws on a repeated timestamp, so the source must hold each
                    // time only once.
                    dayNightValues.Add(part.Key, (byte)part.Value[(int)FanColumnEnum.DayNight]);
                }
            }
            else if(dataType == "SQLite")
            {
                foreach (var part in diagramValueRepositoryService.FanDatas)
                {
                    byte value = part.DayNight == true ? (byte)1 : (byte)0;
                    dayNightValues.Add(part.DateAndTime, value);
                }
            }
            
            // The blocks are made once by the current fan diagram service and then added to every
            // fan diagram.
            blocks = fanDiagramService.MakeDayNightBlocks(dayNightValues, DaysLength);

            foreach (var diagram in FanDiagrams)
            {
                foreach (var block in blocks)
                {
                    diagram.Blocks.Add(block);
                }
            }
        }

        /// <summary>
        /// Exit diagrams take their day/night blocks from the fan data through the fan diagram
        /// service. These blocks come on top of the ones MakeExitMeasureLines already added.
        /// </summary>
        public void AddBlocksInExitDiagrams()
        {
            List<DataModels.Block> blocks = new List<DataModels.Block>();
            Dictionary<DateTime, byte> dayNightValues = new Dictionary<DateTime, byte>();

            //csv
            if (dataType == "CSV")
            {
                foreach (var part in diagramValueRepositoryService.PartOfFanData)
                {
                    dayNightValues.Add(part.Key, (byte)part.Value[(int)FanColumnEnum.DayNight]);
                }
            }
            else if(dataType == "SQLite")
            {
                foreach (var part in diagramValueRepositoryService.FanDatas)
                {
                    byte value = part.DayNight == true ? (byte)1 : (byte)0;
                    dayNightValues.Add(part.DateAndTime, value);
                }
            }
           

            // Built with the fan diagram service even for exits, from the same fan day/night
            // values as the fan diagrams.
            blocks = fanDiagramService.MakeDayNightBlocks(dayNightValues, DaysLength);

            foreach (var diagram in ExitDiagrams)
            {
                foreach (var block in blocks)
                {
                    diagram.Blocks.Add(block);
                }
            }
        }
        //exit
        public void AddXAxisesInExitDiagrams()
        {
            // The axis ends at the last key of PartOfExitData. With no exit data, ElementAt is
            // called with -1 and throws.
            if (dataType == "CSV")
            {
                // MakeXAxis returns line and label pairs, and each pair's line and label are added
                // to every exit diagram.
                var xAxis = exitDiagramService.MakeXAxis(diagramValueRepositoryService.PartOfExitData.Keys.ElementAt(diagramValueRepositoryService.PartOfExitData.Keys.Count - 1), DaysLength);

                foreach (var diagram in ExitDiagrams)
                {
                    foreach (var line in xAxis)
                    {
                        diagram.Lines.Add(line.Key);
                        diagram.Labels.Add(line.Value);
                    }
                }
            }
            else if(dataType == "SQLite")
            {
                // On SQLite the axis ends at the DateAndTime of the last element of ExitDatas.
                var xAxis = exitDiagramService.MakeXAxis(diagramValueRepositoryService.ExitDatas.ElementAt(diagramValueRepositoryService.ExitDatas.Count - 1).DateAndTime, DaysLength);

                foreach (var diagram in ExitDiagrams)
                {
                    foreach (var line in xAxis)
                    {
                        diagram.Lines.Add(line.Key);
                        diagram.Labels.Add(line.Value);
                    }
                }
            }
        }

        //fan
        public void AddXAxisesInFanDiagrams()
        {
            // Same as the exit axis, but it ends at the last key of PartOfFanData, or at the last
            // FanDatas time on SQLite, and uses the fan diagram service.
            if (dataType == "CSV")
            {
                var xAxis = fanDiagramService.MakeXAxis(diagramValueRepositoryService.PartOfFanData.Keys.ElementAt(diagramValueRepositoryService.PartOfFanData.Keys.Count - 1), DaysLength);

                foreach (var diagram in FanDiagrams)
                {
                    foreach (var line in xAxis)
                    {
                        diagram.Lines.Add(line.Key);
                        diagram.Labels.Add(line.Value);
                    }
                }
            }
            else if (dataType == "SQLite")
            {
                var xAxis = fanDiagramService.MakeXAxis(diagramValueRepositoryService.FanDatas.ElementAt(diagramValueRepositoryService.FanDatas.Count - 1).DateAndTime, DaysLength);

                foreach (var diagram in FanDiagrams)
                {
                    foreach (var line in xAxis)
                    {
                        diagram.Lines.Add(line.Key);
                        diagram.Labels.Add(line.Value);
                    }
                }
            }
        }

        //fan
        public void AddGridsInDiagram(bool x, bool y, byte fanDiagramIndex)
        {
            // The grid lines go into the diagram at the index; its pixel rows and the X axis ticks
            // are those of the service of the last built diagram, the same in every fan diagram.
            fanDiagramService.CoordinateSystem = FanDiagrams.ElementAtOrDefault(fanDiagramIndex);
            // The index follows the enumeration order of FanDiagrams. An index past the last
            // diagram gives null from ElementAtOrDefault, and that null becomes the service's
            // diagram.
            fanDiagramService.GenerateGridLines(x, y);
        }
        
        public void RemoveGridsInDiagram(bool x, bool y, byte fanDiagramIndex)
        {
            // Grid lines are removed from the diagram at the index.
            fanDiagramService.CoordinateSystem = FanDiagrams.ElementAtOrDefault(fanDiagramIndex);
            // Both flags pass through unchanged, with the same index rule as AddGridsInDiagram.
            fanDiagramService.RemoveGridLines(x, y);
        }
    }
}
