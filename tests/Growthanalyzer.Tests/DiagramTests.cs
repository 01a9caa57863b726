using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Catel.IoC;
using Catel.Services;
using Growthanalyzer.Data.Models;
using Growthanalyzer.DataType.Enumerations;
using Growthanalyzer.Helpers;
using Growthanalyzer.Service.Database;
using Growthanalyzer.Service.Diagram;
using Growthanalyzer.Service.Diagram.Data;
using Growthanalyzer.Service.Settings;
using Xunit;

namespace Growthanalyzer.Tests
{
    // The diagram computation below CoordinateSystemService, which itself loads through WPF's
    // Application and cannot run here: the readings of a CSV and of a SQLite database, both made
    // from one logger file, go through the services the view's diagram is made of.
    public class DiagramTests : WorkingDirectory
    {
        private static readonly DateTime Start = new DateTime(2024, 3, 5);

        // As the program's start registers it.
        public DiagramTests()
        {
            ServiceLocator.Default.RegisterType<ILanguageService, LanguageService>();
            SettingsFileTemplateService.CreateSettingsFile();
            SettingsFileService.ChangeDatabaseSetting(null, "DatabaseType", "CSV");

            // A reading every 3 hours over one day. Parameter set 1: exit one air heat, exit two
            // humidify; 3: air heat, dehumidify; 2 (the last reading): air cool, disabled.
            Directory.CreateDirectory("in");
            File.WriteAllLines("in/SETTINGS.CSV", new[]
            {
                "1,1,3,22,18,2,60,50,5,5,35,20,90,0,45,10,90,24,20,2,55,45,5,0,30",
                "2,2,0,22,18,2,60,50,5,5,35,20,90,0,45,10,90,24,20,2,55,45,5,0,30",
                "3,1,4,22,18,2,60,50,5,5,35,20,90,0,45,10,90,24,20,2,55,45,5,0,30",
            });
            File.WriteAllLines("in/LOGGER.CSV", Enumerable.Range(0, 9).Select(i =>
                string.Join(",", Start.AddHours(3 * i).ToString("yyyy-M-d H:m"), i < 4 ? 1 : i < 8 ? 3 : 2,
                    20 + i, 50 + 2 * i, 10 + i, i >= 2 && i <= 6 ? 60 : 0, 40, 30, i >= 2 && i <= 6 ? 1 : 0, 1, 0)));
        }

        [Theory]
        [InlineData("CSV")]
        [InlineData("SQLite")]
        public void ReadingsLandInTheirDiagramsAtTheirPixelsWithTheirColoursAndBands(string databaseType)
        {
            var fanRows = new SortedDictionary<DateTime, double[]>();
            var exitRows = new SortedDictionary<DateTime, double[]>();
            RangeTimeService range;
            if (databaseType == "CSV")
            {
                new FileService("in/SETTINGS.CSV", "in/LOGGER.CSV").CreateNewDatabase("farm");
                var file = @"C:\Growthanalyzer\Databases\farm.CSV";
                // On Windows the exit file is found beside the fan file; here the reader joins the
                // names as one.
                File.Move(@"C:\Growthanalyzer\Databases\Exitfarm.CSV", "\\Exit" + file);
                var repository = new DatabaseRepositoryService(file);
                repository.GetAllInformationFromFanDatabaseFile();
                repository.GetAllInforamtionFromExitsDatabaseFile();
                fanRows = repository.AllFanInformations;
                exitRows = repository.AllExitsInformations;
                range = new RangeTimeService(fanRows, Start.AddMinutes(30)) { DaysLength = 1 };
            }
            else
            {
                Directory.CreateDirectory(@"C:\Growthanalyzer\Databases\");
                var database = new DatabaseService("farm");
                database.Connect();
                database.Create("in/LOGGER.CSV");
                database.GetBetweenTwoTimes(Start, Start.AddDays(1));
                database.SQLite.Close();
                // The records' properties are the CSV columns in order, as the diagram reads them.
                foreach (var fan in database.FanDatas)
                {
                    fanRows.Add(fan.DateAndTime, fan.GetType().GetProperties().Take(16).Select(p => Convert.ToDouble(p.GetValue(fan))).Concat(new double[6]).ToArray());
                }

                foreach (var exit in database.ExitDatas)
                {
                    exitRows.Add(exit.DateAndTime, exit.GetType().GetProperties().Take(10).Select(p => Convert.ToDouble(p.GetValue(exit))).Concat(new double[1]).ToArray());
                }

                range = new RangeTimeService(database.FanDatas, Start);
            }

            // The range covers the chosen day: from the reading before the chosen start to the one
            // a day later.
            range.SetFirstAndLastMeasureTime();
            range.FindTheClientDateTime();
            Assert.Equal(Start, range.RealStartTime);
            Assert.Equal(Start.AddDays(1), range.RealEndTime);
            Assert.Equal(9, fanRows.Count);

            var repositoryService = new DiagramValueRepositoryService { Start = Start };
            foreach (var row in fanRows) repositoryService.FanDatabaseInformation.Add(row.Key, row.Value);
            foreach (var row in exitRows) repositoryService.ExitDatabaseInformation.Add(row.Key, row.Value);
            repositoryService.GetDataForFanDiagrams(1);
            repositoryService.GetDataForExitDiagrams(1);
            // Choosing the start again gives the same points, not a second set beside them.
            repositoryService.ChangeTheDateTimeValues(Start, 1);

            // Fan diagrams: each column in its diagram, at x = its minute + margin + 1 and
            // y = PixelCalculator's on the diagram's range, in its settings colour.
            var fanDiagrams = new Dictionary<FanColumnEnum, FanDiagramEnum>
            {
                { FanColumnEnum.AirTemperatureValue, FanDiagramEnum.AirTemperature }, { FanColumnEnum.AirTemperatureHysteresis, FanDiagramEnum.AirTemperature },
                { FanColumnEnum.HumiditySetFan, FanDiagramEnum.Humidity }, { FanColumnEnum.FluidTemperatureMaxAlarm, FanDiagramEnum.FluidTemperature },
                { FanColumnEnum.LightValue, FanDiagramEnum.Light }, { FanColumnEnum.SwitchLevel, FanDiagramEnum.Light },
            };
            var fanColours = new Dictionary<FanColumnEnum, string>
            {
                { FanColumnEnum.AirTemperatureValue, "Value" }, { FanColumnEnum.AirTemperatureHysteresis, "Hysteresis" }, { FanColumnEnum.HumiditySetFan, "Set" },
                { FanColumnEnum.FluidTemperatureMaxAlarm, "AlarmMax" }, { FanColumnEnum.LightValue, "Value" }, { FanColumnEnum.SwitchLevel, "SwitchLevel" },
            };
            foreach (var column in fanDiagrams)
            {
                var measures = repositoryService.GetFanValuesForLine(column.Key);
                Assert.All(measures, m => Assert.Equal(column.Value, m.CoordinateSystem));
                double min = double.Parse(SettingsFileService.ReadDatabaseSetting("Values", column.Value.ToString(), "Minimum"));
                double max = double.Parse(SettingsFileService.ReadDatabaseSetting("Values", column.Value.ToString(), "Maximum"));
                var pixels = new FanDiagramPixelService(Start) { Margin = 80, Height = 660, YMin = min, YMax = max, Measures = measures };
                pixels.GenerateTheLine(column.Key, 1);

                Assert.Equal(SettingsFileService.ReadDatabaseSetting("Colors", fanColours[column.Key]), pixels.Line.HexFormat);
                Assert.Equal(fanRows.Select(r => new { X = (r.Key - Start).TotalMinutes + 81, Y = PixelCalculator.CalculateYPixel(r.Value[(int)column.Key], min, max) }),
                    pixels.Line.Points.Select(p => new { p.X, p.Y }));
            }

            // Exit diagrams: each diagram's columns scaled by its own limits (degrees for air and
            // fluid functions, percent for humidity); disabled readings (2000) are left out.
            var exitPixels = new ExitDiagramPixelService(Start) { Margin = 80, Height = 660, Measures = repositoryService.GetExitValuesForLine(ExitDiagramEnum.ExitTwo, ExitColumnEnum.ExitTwoValue) };
            exitPixels.GenerateTheLine(ExitColumnEnum.ExitTwoValue, -10, 50, 20, 100, 1);
            Assert.Equal(SettingsFileService.ReadDatabaseSetting("Colors", "Value"), exitPixels.Line.HexFormat);
            Assert.Equal(fanRows.Take(8).Select(r => PixelCalculator.CalculateYPixel(r.Value[(int)FanColumnEnum.HumidityValue], 20, 100)), exitPixels.Line.Points.Select(p => p.Y));

            exitPixels = new ExitDiagramPixelService(Start) { Margin = 80, Height = 660, Measures = repositoryService.GetExitValuesForLine(ExitDiagramEnum.ExitOne, ExitColumnEnum.ExitOneSet) };
            exitPixels.GenerateTheLine(ExitColumnEnum.ExitOneSet, 0, 40, 0, 100, 1);
            Assert.Equal(SettingsFileService.ReadDatabaseSetting("Colors", "Set"), exitPixels.Line.HexFormat);
            Assert.Equal(fanRows.Select(r => PixelCalculator.CalculateYPixel(r.Value[(int)FanColumnEnum.AirTemperatureSetFan] == 24 ? 22 : 18, 0, 40)), exitPixels.Line.Points.Select(p => p.Y));

            // Exit-function bands: exit one heats the air to 24:00, where it first changes, to air
            // cool; exit two humidifies to 12:00, dehumidifies to 24:00, then is disabled.
            exitPixels.GenerateTheBlockFunction(1);
            Assert.Equal(new[] { ("#33ff8375", 81d, 1440d), ("#338aebeb", 1521d, 0d) },
                exitPixels.Blocks.Select(b => (b.Background, b.Position.X, b.Width)));
            exitPixels = new ExitDiagramPixelService(Start) { Margin = 80, Measures = repositoryService.GetExitValuesForLine(ExitDiagramEnum.ExitTwo, ExitColumnEnum.ExitTwoSet) };
            exitPixels.GenerateTheBlockFunction(1);
            Assert.Equal(new[] { ("#3382ff82", 81d, 720d), ("#33b08b84", 801d, 720d), ("#33ffffff", 1521d, 0d) },
                exitPixels.Blocks.Select(b => (b.Background, b.Position.X, b.Width)));

            // Day/night blocks follow the DayNight column: night to 6:00, day to 21:00, then night
            // to the right edge.
            var dayNight = repositoryService.PartOfFanData.ToDictionary(p => p.Key, p => (byte)p.Value[(int)FanColumnEnum.DayNight]);
            var service = new FanDiagramService(Start);
            service.SetDefaultValuesForDiagram(1440 + 160, 660, 80);
            var languageService = ServiceLocator.Default.Resolve<ILanguageService>();
            Assert.Equal(new[] { (languageService.GetString("NightCoordinateSystem"), 79d, 360d), (languageService.GetString("DayCoordinateSystem"), 439d, 900d), (languageService.GetString("NightCoordinateSystem"), 1339d, 182d) },
                service.MakeDayNightBlocks(dayNight, 1).Select(b => (b.Title.Title, b.Position.X, b.Width)));
        }

        [Fact]
        public void AxesCoverTheRangeAndRelabelAndGridsGoOnTheirAxis()
        {
            // The X axis: one tick per whole 150 minutes from the start to the end, for as many
            // days as the time picker allows.
            foreach (byte days in new byte[] { 1, 27, 92 })
            {
                var ticks = RangeTimeService.GenerateCalendarValuesForDiagram(Start, Start.AddDays(days), days);
                Assert.Equal(Start, ticks.First());
                Assert.Equal(Start.AddDays(days), ticks.Last());
                Assert.InRange(ticks.Count - 1, days * 1440 / 150, days * 1440 / 150 + 1);
                Assert.InRange(ticks.Zip(ticks.Skip(1), (a, b) => (b - a).TotalMinutes).Max(), 150, 160.001);
            }

            // Readings minutes apart make a range of 0 days: its two ends are the ticks.
            Assert.Equal(new[] { Start, Start.AddMinutes(10) }, RangeTimeService.GenerateCalendarValuesForDiagram(Start, Start.AddMinutes(10), 0));

            // The pixel service's Y rows run from the top (YMax) to the bottom edge (YMin), one
            // row per value of the range.
            foreach (var (height, margin) in new[] { (600d, 50d), (660d, 80d) })
            {
                var axis = new AxisPixels { Height = height, Margin = margin, YMin = 0, YMax = 40 };
                axis.Generate();
                Assert.Equal(41, axis.YPixelsValues.Count);
                Assert.Equal(new[] { (margin, 40d), (height - margin, 0d) }, new[] { axis.YPixelsValues.First(), axis.YPixelsValues.Last() }.Select(p => (p.Key, p.Value)));
            }

            var service = new FanDiagramService(Start);
            service.SetDefaultValuesForDiagram(1440 + 160, 660, 80);
            service.CoordinateSystem.FanType = FanDiagramEnum.AirTemperature;
            var xAxis = service.MakeXAxis(Start.AddDays(1), 1);
            Assert.Equal(80, xAxis.Keys.First().Points[0].X);
            Assert.Equal(1520, xAxis.Keys.Last().Points[0].X);
            Assert.StartsWith(Start.ToString("dd, ddd"), xAxis.Values.First().Title);
            Assert.StartsWith(Start.AddDays(1).ToString("dd, ddd"), xAxis.Values.Last().Title);

            // The Y axis is labelled on the settings range (0-40 °) and relabelled on a new one.
            service.MakeYAxis("°");
            Assert.Equal(new[] { "0°", "40°" }, new[] { service.CoordinateSystem.Labels.First().Title, service.CoordinateSystem.Labels.Last().Title });
            service.ChangeYAxis(10, 30);
            Assert.Equal(new[] { "10°", "30°" }, new[] { service.CoordinateSystem.Labels.First().Title, service.CoordinateSystem.Labels.Last().Title });

            var exitService = new ExitDiagramService(Start);
            exitService.SetDefaultValuesForDiagram(1440 + 160, 660, 80);
            exitService.MakeYAxis(0, 40, 0, 100);
            exitService.ClearTheOldPixelValues();
            exitService.ChangeYAxis(-10, 50, 20, 100);
            Assert.Equal(new[] { "-10/20", "50/100" }, new[] { exitService.CoordinateSystem.Labels.First().Title, exitService.CoordinateSystem.Labels.Last().Title });

            // X grid lines are vertical (one per tick after the first), Y grid lines horizontal
            // (one per value row after the first); each is removed on its own axis.
            service.GenerateGridLines(true, true);
            Assert.Equal(xAxis.Count - 1, service.CoordinateSystem.Grids.Count(g => g.Points[0].X == g.Points[1].X));
            Assert.Equal(40, service.CoordinateSystem.Grids.Count(g => g.Points[0].Y == g.Points[1].Y));
            service.RemoveGridLines(true, false);
            Assert.All(service.CoordinateSystem.Grids, g => Assert.Equal(g.Points[0].Y, g.Points[1].Y));
            Assert.Equal(40, service.CoordinateSystem.Grids.Count);
            service.RemoveGridLines(false, true);
            Assert.Empty(service.CoordinateSystem.Grids);
        }

        [Fact]
        public void ReadingsNewestFirstOrAloneLieFromTheLeftEdge()
        {
            // Readings at 0, 12 and 24 o'clock listed newest first, spread over 2 days as readings
            // in time order are; a reading alone sits at the left edge.
            var hours = new[] { 24, 12, 0 };
            var pixels = new FanDiagramPixelService(Start) { Margin = 80, YMin = 0, YMax = 40, Measures = hours.Select(h => new FanDiagram { Time = Start.AddHours(h), Value = 20 }).ToList() };
            pixels.GenerateTheLine(FanColumnEnum.AirTemperatureValue, 2);
            Assert.Equal(new[] { 2961d, 1521, 81 }, pixels.Line.Points.Select(p => p.X));
            pixels.Measures = pixels.Measures.Take(1).ToList();
            pixels.GenerateTheLine(FanColumnEnum.AirTemperatureValue, 2);
            Assert.Equal(81, pixels.Line.Points.Single().X);

            var exitPixels = new ExitDiagramPixelService(Start) { Margin = 80, Measures = hours.Select(h => new ExitDiagram { Time = Start.AddHours(h), Value = 20, Function = ExitFunctionEnum.AirHeat }).ToList() };
            exitPixels.GenerateTheLine(ExitColumnEnum.ExitOneValue, 0, 40, 0, 100, 2);
            Assert.Equal(new[] { 2961d, 1521, 81 }, exitPixels.Line.Points.Select(p => p.X));
        }

        [Fact]
        public void DatabaseFilesLoadWithAnEmptyFieldAndARepeatedMinute()
        {
            // Each field holds its column's number; the 3 o'clock rows have one empty field, the
            // last rows repeat midnight with another field empty.
            string Row(int columns, int hour, int empty) => string.Join(",", Enumerable.Range(0, columns - 1)
                .Select(c => c == empty ? "" : c.ToString()).Append(Start.AddHours(hour).ToString("yyyy-M-d H:m")));
            File.WriteAllLines("farm.CSV", new[] { Row(22, 0, -1), Row(22, 3, 1), Row(22, 0, 5) });
            File.WriteAllLines("\\Exitfarm.CSV", new[] { Row(11, 0, -1), Row(11, 3, 3), Row(11, 0, 5) });
            var repository = new DatabaseRepositoryService("farm.CSV");
            repository.GetAllInformationFromFanDatabaseFile();
            repository.GetAllInforamtionFromExitsDatabaseFile();

            // An empty field reads as 0 in its own column; the first row of a minute is kept.
            Assert.Equal(new[] { Start, Start.AddHours(3) }, repository.AllFanInformations.Keys);
            Assert.Equal(Enumerable.Range(0, 21).Select(c => c == 1 ? 0d : c).Append(0), repository.AllFanInformations[Start.AddHours(3)]);
            Assert.Equal(5, repository.AllFanInformations[Start][5]);
            Assert.Equal(new[] { Start, Start.AddHours(3) }, repository.AllExitsInformations.Keys);
            Assert.Equal(Enumerable.Range(0, 10).Select(c => c == 3 ? 0d : c).Append(0), repository.AllExitsInformations[Start.AddHours(3)]);
            Assert.Equal(5, repository.AllExitsInformations[Start][5]);
        }

        // Opens the pixel services' protected Y rows to the test.
        private class AxisPixels : FanDiagramPixelService
        {
            public AxisPixels() : base(DiagramTests.Start) { }

            public void Generate() => GenerateYPixelsAndValues();
        }
    }
}
