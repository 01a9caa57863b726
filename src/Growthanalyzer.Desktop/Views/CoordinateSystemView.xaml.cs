using Catel.IoC;
using Catel.Services;
using Growthanalyzer.Converters;
using Growthanalyzer.Data.Models;
using Growthanalyzer.DataType.Enumerations;
using Growthanalyzer.Desktop.ViewModels;
using Growthanalyzer.Service.Diagram;
using Growthanalyzer.Service.Settings;
using Growthanalyzer.Service.UI;
using Growthanalyzer.Service.UI.Diagram;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DiagramService = Growthanalyzer.Service.UI.Diagram.DiagramService;

namespace Growthanalyzer.Desktop.Views
{
    /// <summary>
    /// Interaction logic for CoordinateSystemView.xaml: builds the diagrams of the active database
    /// with CoordinateSystemService, draws each on its canvas with the Service.UI drawing services
    /// and redraws what the view models and the other screens mark as changed.
    /// </summary>
    public partial class CoordinateSystemView
    {
        #region Fields
        /// <summary>
        /// The active database the diagrams were last built for.
        /// </summary>
        private string database;

        /// <summary>
        /// The diagrams' data; null while no database is active.
        /// </summary>
        private CoordinateSystemService service;

        private readonly DispatcherTimer dispatcherTimer;
        #endregion

        #region Constructors
        /// <summary>
        /// Hides the AM/PM choice in 24-hour cultures and starts polling for changes.
        /// </summary>
        public CoordinateSystemView()
        {
            InitializeComponent();

            DatePickerService.CheckTheTimeSystemCulture(AmPmComboBox, Thread.CurrentThread.CurrentCulture);

            // Ticks every 100 ms for the view's lifetime, as the main window's title timer does.
            dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += DispatcherTimerTick;
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            dispatcherTimer.Start();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each canvas with the view model's diagram it shows; the four fan diagrams first.
        /// </summary>
        private List<KeyValuePair<Canvas, Diagram>> Diagrams(CoordinateSystemViewModel vm)
        {
            return new List<KeyValuePair<Canvas, Diagram>>
            {
                new KeyValuePair<Canvas, Diagram>(AirTemperature, vm.AirTemperatureDiagram),
                new KeyValuePair<Canvas, Diagram>(Humidity, vm.HumidityDiagram),
                new KeyValuePair<Canvas, Diagram>(FluidTemperature, vm.FluidTemperatureDiagram),
                new KeyValuePair<Canvas, Diagram>(Light, vm.LightDiagram),
                new KeyValuePair<Canvas, Diagram>(ExitOne, vm.ExitOneDiagram),
                new KeyValuePair<Canvas, Diagram>(ExitTwo, vm.ExitTwoDiagram)
            };
        }

        /// <summary>
        /// Reads the change flags of the view models and the application properties that other
        /// screens set, redraws what changed and resets each flag or key it has handled.
        /// </summary>
        private void DispatcherTimerTick(object sender, EventArgs e)
        {
            var vm = ViewModel as CoordinateSystemViewModel;
            if (vm == null)
            {
                return;
            }

            var properties = Application.Current.Properties;

            // A new active database (Open, New, Delete) or an archive of the active one: its
            // dates are read afresh and the diagrams rebuilt from its start time.
            var activeDatabase = SettingsFileService.ReadDatabaseSetting(null, "ActiveDatabase");
            if (activeDatabase != database || properties["makeArchive"] != null)
            {
                properties["makeArchive"] = null;
                database = activeDatabase;
                vm.Database = database;
                vm.IsCorrect = !string.IsNullOrWhiteSpace(database);
                if (vm.IsCorrect)
                {
                    vm.DateTimePicker = new DateTimePickerViewModel(database);
                }

                Build(vm, null);
                return;
            }

            if (service == null)
            {
                return;
            }

            // A new range from the date picker: the diagrams are rebuilt from its start.
            if (properties["dateTime"] != null)
            {
                var start = (DateTime)properties["dateTime"];
                properties["dateTime"] = null;
                Build(vm, start);
                return;
            }

            // New line colours: the lines are made again with them, from the same start.
            if (properties["colors"] != null)
            {
                properties["colors"] = null;
                Build(vm, service.Time);
                return;
            }

            // New line names: the check boxes and each canvas's line labels show them.
            if (properties["descriptions"] != null)
            {
                properties["descriptions"] = null;
                vm.DiagramSettings.ReadDescriptions();
                foreach (var pair in Diagrams(vm))
                {
                    Draw(pair.Key, pair.Value, vm.DiagramSettings.DiagramLines);
                }
            }

            // A new language: the day/night titles and the X labels are renamed.
            if (properties["language"] != null)
            {
                properties["language"] = null;
                service.ChangeTheLanguage();
                foreach (var pair in Diagrams(vm))
                {
                    BlockService.ChangeTheDayNightBlocks(pair.Key, pair.Value);
                    AxisService.ChangeXAxisLabels(pair.Key, pair.Value);
                }
            }

            // A new unit: the temperature limits are shown with it.
            if (properties["thermometer"] != null)
            {
                properties["thermometer"] = null;
                DiagramsPanel.DataContext = null;
                DiagramsPanel.DataContext = vm;
            }

            // New axis limits: the service rebuilds every changed diagram and clears its flag;
            // their curves and Y labels are redrawn here.
            var changedFans = service.FanDiagrams.Where(d => d.IsValuesChanged).ToList();
            if (changedFans.Count > 0)
            {
                service.ChangeFanTheMinMaxValues();
                changedFans.ForEach(d => Redraw(vm, d));
            }

            var changedExits = service.ExitDiagrams.Where(d => d.IsValuesChanged).ToList();
            if (changedExits.Count > 0)
            {
                service.ChangeExitTheMinMaxValues(vm.GetValueFromDiagramTextBox(vm.ExitOnePercentMin), vm.GetValueFromDiagramTextBox(vm.ExitOnePercentMax),
                    vm.GetValueFromDiagramTextBox(vm.ExitTwoPercentMin), vm.GetValueFromDiagramTextBox(vm.ExitTwoPercentMax),
                    vm.GetValueFromDiagramTextBox(vm.ExitOneDegreeMin), vm.GetValueFromDiagramTextBox(vm.ExitOneDegreeMax),
                    vm.GetValueFromDiagramTextBox(vm.ExitTwoDegreeMin), vm.GetValueFromDiagramTextBox(vm.ExitTwoDegreeMax));
                changedExits.ForEach(d => Redraw(vm, d));
            }

            // Grid toggles of the fan diagrams.
            foreach (var pair in Diagrams(vm).Take(4))
            {
                var network = pair.Value.Network;
                var index = (byte)service.FanDiagrams.ToList().IndexOf(pair.Value);
                if (network.IsXGridChanged)
                {
                    network.IsXGridChanged = false;
                    if (network.IsXGridChecked)
                    {
                        service.AddGridsInDiagram(true, false, index);
                        GridService.AddXGrid(pair.Key, pair.Value);
                    }
                    else
                    {
                        service.RemoveGridsInDiagram(true, false, index);
                        GridService.RemoveXGrid(pair.Key);
                    }
                }

                if (network.IsYGridChanged)
                {
                    network.IsYGridChanged = false;
                    if (network.IsYGridChecked)
                    {
                        service.AddGridsInDiagram(false, true, index);
                        GridService.AddYGrid(pair.Key, pair.Value);
                    }
                    else
                    {
                        service.RemoveGridsInDiagram(false, true, index);
                        GridService.RemoveYGrid(pair.Key);
                    }
                }
            }

            // Line check boxes: the lines of each diagram whose flag is set are shown or hidden.
            if (vm.DiagramSettings.IsDiagramChanged)
            {
                vm.DiagramSettings.IsDiagramChanged = false;
                var lines = vm.DiagramSettings.DiagramLines;
                var changes = new[] { lines.IsAirTemperatureChanged, lines.IsHumidityChanged, lines.IsFluidTemperatureChanged, lines.IsLightChanged, lines.IsExitOneChanged, lines.IsExitTwoChanged };
                var diagrams = Diagrams(vm);
                for (int i = 0; i < diagrams.Count; i++)
                {
                    if (changes[i])
                    {
                        DrawLines(diagrams[i].Key, diagrams[i].Value, lines);
                    }
                }

                lines.IsAirTemperatureChanged = lines.IsHumidityChanged = lines.IsFluidTemperatureChanged = false;
                lines.IsLightChanged = lines.IsExitOneChanged = lines.IsExitTwoChanged = false;
                // The check boxes follow flags that a "full" box changed with them.
                LinesPanel.DataContext = null;
                LinesPanel.DataContext = vm.DiagramSettings;
            }

            if (properties["print"] != null)
            {
                properties["print"] = null;
                Print(vm);
            }
        }

        /// <summary>
        /// Builds the diagrams of the active database from the start given (or its stored start
        /// time) over the stored day count, and draws them; with no active database the canvases
        /// are emptied.
        /// </summary>
        private void Build(CoordinateSystemViewModel vm, DateTime? start)
        {
            service = null;
            foreach (var pair in Diagrams(vm))
            {
                pair.Key.Children.Clear();
            }

            if (string.IsNullOrWhiteSpace(database))
            {
                return;
            }

            // The settings keep their dates in the en-US form.
            var time = start ?? DateTime.Parse(SettingsFileService.ReadDatabaseSetting("Databases", "Database", "StartMeasureTime", database), CultureInfo.GetCultureInfo("en-US"));
            var extension = SettingsFileService.ReadDatabaseSetting(null, "DatabaseType") == "SQLite" ? ".sqlite" : ".CSV";

            var newService = new CoordinateSystemService(time)
            {
                File = @"C:\Growthanalyzer\Databases\" + database + extension,
                DaysLength = byte.Parse(SettingsFileService.ReadDatabaseSetting(null, "DaysLength"))
            };
            newService.GenerateNewDatabase();
            newService.ChangeTheDateTime();
            newService.MakeFanMeasureLines();
            newService.MakeExitMeasureLines(vm.GetValueFromDiagramTextBox(vm.ExitOnePercentMin), vm.GetValueFromDiagramTextBox(vm.ExitOnePercentMax),
                vm.GetValueFromDiagramTextBox(vm.ExitTwoPercentMin), vm.GetValueFromDiagramTextBox(vm.ExitTwoPercentMax),
                vm.GetValueFromDiagramTextBox(vm.ExitOneDegreeMin), vm.GetValueFromDiagramTextBox(vm.ExitOneDegreeMax),
                vm.GetValueFromDiagramTextBox(vm.ExitTwoDegreeMin), vm.GetValueFromDiagramTextBox(vm.ExitTwoDegreeMax));
            newService.AddBlocksInFanDiagrams();
            newService.AddBlocksInExitDiagrams();
            newService.AddXAxisesInFanDiagrams();
            newService.AddXAxisesInExitDiagrams();

            // The view model now holds the service's diagrams, so the flags its commands and
            // limits set are the ones the service reads; each keeps the grid choices made before.
            vm.AirTemperatureDiagram = Link(newService.FanDiagrams.First(d => d.FanType == FanDiagramEnum.AirTemperature), vm.AirTemperatureDiagram);
            vm.HumidityDiagram = Link(newService.FanDiagrams.First(d => d.FanType == FanDiagramEnum.Humidity), vm.HumidityDiagram);
            vm.FluidTemperatureDiagram = Link(newService.FanDiagrams.First(d => d.FanType == FanDiagramEnum.FluidTemperature), vm.FluidTemperatureDiagram);
            vm.LightDiagram = Link(newService.FanDiagrams.First(d => d.FanType == FanDiagramEnum.Light), vm.LightDiagram);
            vm.ExitOneDiagram = Link(newService.ExitDiagrams.First(d => d.ExitType == ExitDiagramEnum.ExitOne), vm.ExitOneDiagram);
            vm.ExitTwoDiagram = Link(newService.ExitDiagrams.First(d => d.ExitType == ExitDiagramEnum.ExitTwo), vm.ExitTwoDiagram);
            service = newService;

            foreach (var pair in Diagrams(vm))
            {
                Draw(pair.Key, pair.Value, vm.DiagramSettings.DiagramLines);
            }
        }

        /// <summary>
        /// Gives the new diagram the old one's grid choices; a checked grid is drawn on the next
        /// tick.
        /// </summary>
        private static Diagram Link(Diagram made, Diagram old)
        {
            made.Network = old.Network;
            made.Network.IsXGridChanged = made.Network.IsXGridChecked;
            made.Network.IsYGridChanged = made.Network.IsYGridChecked;
            return made;
        }

        /// <summary>
        /// Draws a diagram on its emptied canvas: the Y axis, the axis labels (first, so that
        /// AxisService pairs the canvas labels with the diagram's in order), the day/night and
        /// exit blocks, the axis ticks, the lines whose check boxes are on and the checked grids
        /// (a new diagram gets its grid from the service on the next tick).
        /// </summary>
        private void Draw(Canvas canvas, Diagram diagram, DiagramLineInspector lines)
        {
            canvas.Children.Clear();
            canvas.Width = diagram.Width;
            canvas.Height = diagram.Height;
            DiagramService.MakeDefaultDiagram(canvas, diagram);
            AxisService.DrawAxisLabels(canvas, diagram);
            BlockService.DrawTheDayNightBlocks(canvas, diagram);
            foreach (var line in diagram.Lines.Where(l => l.Points.Count == 2))
            {
                LineService.DrawTheMeasureLine(canvas, line);
            }

            DrawLines(canvas, diagram, lines);
            if (diagram.Network.IsXGridChecked)
            {
                GridService.AddXGrid(canvas, diagram);
            }

            if (diagram.Network.IsYGridChecked)
            {
                GridService.AddYGrid(canvas, diagram);
            }
        }

        /// <summary>
        /// Shows each measure line (more than two points) whose check box is on and removes the
        /// others; then the band between the set and hysteresis lines while both are shown, and a
        /// block beyond each shown alarm line at that alarm's level, on the diagram's limits.
        /// </summary>
        private void DrawLines(Canvas canvas, Diagram diagram, DiagramLineInspector lines)
        {
            // The lines shown, by the name of their colour in the settings.
            var shown = new Dictionary<string, Line>();
            foreach (var line in diagram.Lines.Where(l => l.Points.Count > 2))
            {
                var color = SettingsFileService.FindColorInSettingsFile(line.HexFormat);
                if (IsLineChecked(canvas.Name, color, lines))
                {
                    LineService.DrawTheMeasureLine(canvas, line);
                    shown[color] = line;
                }
                else
                {
                    LineService.RemoveTheMeasureLine(canvas, line);
                }
            }

            if (shown.ContainsKey("Set") && shown.ContainsKey("Hysteresis"))
            {
                BlockService.DrawTheHysteresisBlock(canvas, shown["Hysteresis"].HexFormat, shown["Set"].HexFormat);
            }
            else
            {
                BlockService.RemoveTheHysteresisBlock(canvas);
            }

            BlockService.RemoveAlarmBlocks(canvas);
            if (!shown.ContainsKey("AlarmMin") && !shown.ContainsKey("AlarmMax"))
            {
                return;
            }

            // Alarm lines are on the fan diagrams only; their limits are kept under the type.
            var type = diagram.FanType.ToString();
            var minimum = StringToDoubleConverter.ParseStringToDouble(SettingsFileService.ReadDatabaseSetting("Values", type, "Minimum"));
            var maximum = StringToDoubleConverter.ParseStringToDouble(SettingsFileService.ReadDatabaseSetting("Values", type, "Maximum"));

            // An alarm beyond the diagram's limits is drawn at the limit, so no block gets a negative height.
            Func<string, double> level = column => Math.Clamp(AlarmLevel(column), minimum, maximum);
            if (shown.ContainsKey("AlarmMin"))
            {
                BlockService.DrawMinAlarmBlock(canvas, level(type + "MinAlarm"), minimum, maximum, service.DaysLength);
            }

            if (shown.ContainsKey("AlarmMax"))
            {
                BlockService.DrawMaxAlarmBlock(canvas, level(type + "MaxAlarm"), minimum, maximum, service.DaysLength);
            }
        }

        /// <summary>
        /// An alarm column's value in the last of the shown readings: the SQLite readings queried
        /// for the range, or the CSV readings within it.
        /// </summary>
        private double AlarmLevel(string column)
        {
            if (service.FanDatas != null)
            {
                return (double)typeof(FanData).GetProperty(column).GetValue(service.FanDatas.OrderBy(d => d.DateAndTime).Last());
            }

            var end = service.Time.AddDays(service.DaysLength);
            return service.FanDatabaseInformation.Last(p => p.Key >= service.Time && p.Key <= end).Value[(int)Enum.Parse(typeof(FanColumnEnum), column)];
        }

        /// <summary>
        /// The check box of a line, known by its diagram and the name of its colour in the
        /// settings.
        /// </summary>
        private static bool IsLineChecked(string diagram, string color, DiagramLineInspector lines)
        {
            switch (diagram + color)
            {
                case "AirTemperatureValue": return lines.IsAirTemperatureValueChecked;
                case "AirTemperatureSet": return lines.IsAirTemperatureSetFanChecked;
                case "AirTemperatureHysteresis": return lines.IsAirTemperatureHysteresisChecked;
                case "AirTemperatureAlarmMin": return lines.IsAirTemperatureAlarmMinChecked;
                case "AirTemperatureAlarmMax": return lines.IsAirTemperatureAlarmMaxChecked;
                case "HumidityValue": return lines.IsHumidityValueChecked;
                case "HumiditySet": return lines.IsHumiditySetFanChecked;
                case "HumidityHysteresis": return lines.IsHumidityHysteresisChecked;
                case "HumidityAlarmMin": return lines.IsHumidityAlarmMinChecked;
                case "HumidityAlarmMax": return lines.IsHumidityAlarmMaxChecked;
                case "FluidTemperatureValue": return lines.IsFluidTemperatureValueChecked;
                case "FluidTemperatureAlarmMin": return lines.IsFluidTemperatureAlarmMinChecked;
                case "FluidTemperatureAlarmMax": return lines.IsFluidTemperatureAlarmMaxChecked;
                case "LightValue": return lines.IsLightValueChecked;
                case "LightSwitchLevel": return lines.IsSwitchLevelChecked;
                case "ExitOneValue": return lines.IsExitOneValueCheched;
                case "ExitOneSet": return lines.IsExitOneSetChecked;
                case "ExitOneHysteresis": return lines.IsExitOneHysteresisChecked;
                case "ExitTwoValue": return lines.IsExitTwoValueChecked;
                case "ExitTwoSet": return lines.IsExitTwoSetChecked;
                case "ExitTwoHysteresis": return lines.IsExitTwoHysteresisChecked;
                default: return true;
            }
        }

        /// <summary>
        /// Redraws the curves and Y labels of a diagram whose limits the service has applied.
        /// </summary>
        private void Redraw(CoordinateSystemViewModel vm, Diagram diagram)
        {
            var canvas = Diagrams(vm).First(p => p.Value == diagram).Key;
            LineService.RemoveAllMeasureLines(canvas);
            DrawLines(canvas, diagram, vm.DiagramSettings.DiagramLines);
            AxisService.ChangeYAxisLabels(canvas, diagram);
        }

        /// <summary>
        /// Saves each diagram, with its head and dates, as "&lt;n&gt;-&lt;name&gt;.jpg" in the
        /// program's Print folder (0 and 2 are the temperature diagrams, as PrintViewModel
        /// expects) and opens the print preview on them.
        /// </summary>
        private void Print(CoordinateSystemViewModel vm)
        {
            if (service == null)
            {
                return;
            }

            var dependencyResolver = this.GetDependencyResolver();
            var languageService = dependencyResolver.Resolve<ILanguageService>();
            var folder = AppDomain.CurrentDomain.BaseDirectory + @"\Print";
            Directory.CreateDirectory(folder);

            var diagrams = Diagrams(vm);
            for (int i = 0; i < diagrams.Count; i++)
            {
                var canvas = diagrams[i].Key;
                var filename = folder + @"\" + i + "-" + canvas.Name + ".jpg";
                var print = new Canvas { Width = canvas.Width, Height = canvas.Height };
                PictureService.GetCanvasElements(canvas, print, filename, canvas.Tag.ToString(), languageService,
                    vm.DateTimePicker.LastMeasureDate, service.Time, service.DaysLength);
                PictureService.CreateSaveBitmap(print, filename, canvas.Tag.ToString(), (int)canvas.Height, (int)canvas.Width);
            }

            var uiVisualizer = dependencyResolver.Resolve<IUIVisualizerService>();
            uiVisualizer.ShowDialog(new PrintViewModel(languageService, uiVisualizer, dependencyResolver.Resolve<IPleaseWaitService>()));
        }
        #endregion
    }
}
