namespace Growthanalyzer.Desktop.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;
    using Catel;
    using Catel.Data;
    using Catel.MVVM;
    using Catel.Services;
    using Service.Settings;

    /// <summary>
    /// Контроллер для окна печати.
    /// </summary>
    public class PrintViewModel : ViewModelBase
    {
        #region Variables
        /// <summary>
        /// Управляет языком.
        /// </summary>
        private readonly ILanguageService iLanguage;

        /// <summary>
        /// Управляет состоянием окон.
        /// </summary>
        private readonly IUIVisualizerService iUIVisualizer;

        /// <summary>
        /// Управляет индикатором занятости.
        /// </summary>
        private readonly IPleaseWaitService iPleaseWait;

        /// <summary>
        /// Пути к изображениям, которые мы печатаем.
        /// </summary>
        private List<string> imagePaths;

        /// <summary>
        /// Количество изображений.
        /// </summary>
        private byte count;

        /// <summary>
        /// Используемый термометр.
        /// </summary>
        private string thermometer;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintViewModel"/> class.
        /// </summary>
        /// <param name="iLanguageService">Управляет языком.</param>
        /// <param name="iPleaseWaitService">Управляет индикатором занятости.</param>
        /// <param name="iUIVisualizerService">Управляет состоянием окон.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="iUIVisualizerService"/> or the <paramref name="iLanguageService"/> is <c>null</c>.</exception>
        public PrintViewModel(ILanguageService iLanguageService, 
                              IUIVisualizerService iUIVisualizerService,
                              IPleaseWaitService iPleaseWaitService)
        {
            Argument.IsNotNull(() => iLanguageService);
            Argument.IsNotNull(() => iUIVisualizerService);
            Argument.IsNotNull(() => iPleaseWaitService);

            iLanguage = iLanguageService;
            iUIVisualizer = iUIVisualizerService;
            iPleaseWait = iPleaseWaitService;

            // закрыть окно.
            CloseTheWindow = new Command(HandleCloseTheWindowCommand);

            // показать следующую диаграмму.
            Next = new Command(HandleNextCommand);

            // вернуться на предыдущую диаграмму.
            Prev = new Command(HandlePrevCommand);

            // печатаем.
            Print = new Command(HandlePrintCommand);

            // This needs iLanguage, so it must stay after the services are assigned.
            SetDefaultSettings();
        }

        #region Properties
        /// <summary>
        /// Изображение, выводимое на печать.
        /// </summary>
        public string ImageForPrint
        {
            get { return GetValue<string>(ImageForPrintProperty); }
            set { SetValue(ImageForPrintProperty, value); }
        }
        /// <summary>
        /// Register the ImageForPrint property so it is known in the class.
        /// </summary>
        public static readonly PropertyData ImageForPrintProperty = RegisterProperty("ImageForPrint", typeof(string));

        /// <summary>
        /// Предыдущее изображение.
        /// </summary>
        public string PrevImage
        {
            get { return GetValue<string>(PrevImageProperty); }
            set { SetValue(PrevImageProperty, value); }
        }
        /// <summary>
        /// Register the PrevImage property so it is known in the class.
        /// </summary>
        public static readonly PropertyData PrevImageProperty = RegisterProperty("PrevImage", typeof(string));

        /// <summary>
        ///  Следующее изображение.
        /// </summary>
        public string NextImage
        {
            get { return GetValue<string>(NextImageProperty); }
            set { SetValue(NextImageProperty, value); }
        }
        /// <summary>
        /// Register the NextImage property so it is known in the class.
        /// </summary>
        public static readonly PropertyData NextImageProperty = RegisterProperty("NextImage", typeof(string));

        /// <summary>
        /// Тип вертикальной оси на графике.
        /// </summary>
        public string DigramYAxisType
        {
            get { return GetValue<string>(DigramYAxisTypeProperty); }
            set { SetValue(DigramYAxisTypeProperty, value); }
        }
        /// <summary>
        /// Register the DigramYAxisType property so it is known in the class.
        /// </summary>
        public static readonly PropertyData DigramYAxisTypeProperty = RegisterProperty("DigramYAxisType", typeof(string));
        #endregion

        #region Commands
        /// <summary>
        /// Закрывает окно печати.
        /// </summary>
        public Command CloseTheWindow { get; private set; }

        /// <summary>
        /// Показывает следующую диаграмму.
        /// </summary>
        public Command Next { get; private set; }

        /// <summary>
        /// Возвращается к предыдущей диаграмме.
        /// </summary>
        public Command Prev { get; private set; }

        /// <summary>
        /// Открывает диалог принтера и задает параметры печати.
        /// </summary>
        public Command Print { get; private set; }
        #endregion

        /// <summary>
        /// Приняти завершить диалог.
        /// </summary>
        private void HandleCloseTheWindowCommand()
        {
            // The close call is not awaited, so the handler returns before the view model has
            // finished closing.
            CloseViewModelAsync(true);
        }

        #region Methods
        /// <summary>
        /// Следующее изображение в списке.
        /// </summary>
        private void HandleNextCommand()
        {
            // переходим к следующему изображению.
            this.count++;
            // After the last image the index wraps back to the first.
            if (count == imagePaths.Count) count = 0;

            // The axis label depends only on the position: 0 and 2 are temperature charts, every
            // other position is a percentage chart. It must therefore run after count has been
            // updated, and it relies on the file order in the Print folder.
            this.SetDiagramType();

            // обновляем изображение.
            ImageForPrint = imagePaths[count];
        }

        /// <summary>
        /// Предыдущее изображение в списке.
        /// </summary>
        private void HandlePrevCommand()
        {
            // переходим к предыдущему изображению.
            this.count--;
            // Decrementing a byte at 0 wraps to 255. That value is caught here and sent to the
            // last image.
            if (count < 0 || count == byte.MaxValue) count = (byte)(imagePaths.Count - 1);

            this.SetDiagramType();

            // обновляем изображение.
            ImageForPrint = imagePaths[count];
        }

        /// <summary>
        /// Запустить диалоговое окно с принтером.
        /// </summary>
        private void HandlePrintCommand()
        {
            // передаем путь к выбранному изображению.
            iUIVisualizer.ShowDialog(new PrintDialogViewModel(this.ImageForPrint, this.iPleaseWait, this.iLanguage));
        }
        #endregion

        /// <summary>
        /// Загрузить настройки по умолчанию.
        /// </summary>
        private void SetDefaultSettings()
        {
            // все превьюшки в папке Print.
            imagePaths = new List<string>();
            // Takes every file in the Print folder under the application directory, in the order
            // Directory.GetFiles returns them. A missing folder throws DirectoryNotFoundException.
            // Since count is a byte, only the first 256 files can be reached.
            foreach (string path in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + @"\Print"))
                this.imagePaths.Add(path);

            // выбранный термометр.
            thermometer = SettingsFileService.ReadDatabaseSetting(null, "Thermometer");

            // Any value other than "Celsius", including a missing setting, gives the Fahrenheit
            // label.
            if (thermometer == "Celsius")
                DigramYAxisType = iLanguage.GetString("DiagramXAxisPrintTypeTemperature") + @"(°C)";
            else DigramYAxisType = iLanguage.GetString("DiagramXAxisPrintTypeTemperature") + @"(°F)";

            // первая картинка.
            count = 0;
            // An empty Print folder makes this index throw ArgumentOutOfRangeException.
            ImageForPrint = imagePaths[count];
        }

        /// <summary>
        /// Задать название оси в зависимости от типа графика.
        /// </summary>
        private void SetDiagramType()
        {
            // температура или проценты.
            if (count == 0 || count == 2)
            {
                // As at startup, any thermometer value other than "Celsius" is labelled
                // Fahrenheit.
                if (thermometer == "Celsius")
                    DigramYAxisType = iLanguage.GetString("DiagramXAxisPrintTypeTemperature") + @"(°C)";
                else DigramYAxisType = iLanguage.GetString("DiagramXAxisPrintTypeTemperature") + @"(°F)";
            }
            else DigramYAxisType = iLanguage.GetString("DiagramXAxisPrintTypePercentage") + @"(%)";
        }

        /// <summary>
        /// Инициализация контроллера.
        /// </summary>
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
        }

        /// <summary>
        /// Закрытие контроллера.
        /// </summary>
        protected override async Task CloseAsync()
        {
            await base.CloseAsync();
        }
    }
}
