namespace Growthanalyzer.Desktop.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Drawing.Printing;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading.Tasks;
    using Catel;
    using Catel.Data;
    using Catel.MVVM;
    using Catel.Services;
    using DataType;
    using Data.Models;
    using Service.UI;
    using Service.Printer;
    using Service.Printer.Interface;
    using Service.Settings;

    /// <summary>
    /// Контроллер принтер-диалога.
    /// </summary>
    public class PrintDialogViewModel : ViewModelBase
    {
        #region Constant
        /// <summary>
        /// Минимальная ширина графика.
        /// </summary>
        private const double MINIMUM_FRAME_WIDTH = 200;
        #endregion

        #region Variables
        /// <summary>
        /// Принтер.
        /// </summary>
        IPrinterService printer;

        /// <summary>
        /// Путь к изображению.
        /// </summary>
        private string imagePath;

        /// <summary>
        /// Управляет индикатором занятости.
        /// </summary>
        private readonly IPleaseWaitService iPleaseWait;

        /// <summary>
        /// Управляет языком.
        /// </summary>
        private readonly ILanguageService iLanguage;

        /// <summary>
        /// The Windows default printer before the dialog opened; selecting a printer makes that one
        /// the default, and printing and closing set this one back.
        /// </summary>
        private readonly string defaultPrinter;
        #endregion

        #region Winspool.drv
        /// <summary>
        /// Задать принтер по умолчанию.
        /// </summary>
        /// <param name="Name">Имя принтера по умолчанию</param>
        /// <returns></returns>
        [DllImport("winspool.drv", EntryPoint = "SetDefaultPrinter", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetDefaultPrinter(string Name);
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintDialogViewModel"/> class.
        /// </summary>
        /// <param name="iPleaseWaitService">Управляет индикатором занятости.</param>
        /// <param name="iLanguageService">Управляет языком.</param>
        /// <param name="image">Изображение.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="image"/> is <c>null</c>.</exception>
        public PrintDialogViewModel(string image, 
                                    IPleaseWaitService iPleaseWaitService,
                                    ILanguageService iLanguageService)
        {
            Argument.IsNotNull(() => iPleaseWaitService);
            Argument.IsNotNull(() => iLanguageService);

            iPleaseWait = iPleaseWaitService;
            iLanguage = iLanguageService;

            // This instance must exist before CopyNumbers and SelectPrinter are set below, because
            // both setters read from it.
            printer = new PrinterService();

            // получаем изображение для печати.
            Image = image.Split('\\').Last(); // оставляем только имя.
            // Only the text before the first dot is kept, so "chart.v2.png" shows as "chart".
            // Folders are stripped only at backslashes.
            Image = Image.Split('.').First(); // убираем расширение.

            this.imagePath = image;

            // количество копий.
            this.CopyNumbers = 1;

            // все установленные принтеры.
            this.AllPrinters = printer.GetAllInstalledPrinters();

            // выбираем принтер по умолчанию.
            this.defaultPrinter = printer.GetDefaultPrinter();
            this.SelectPrinter = this.defaultPrinter;

            // все содержащиеся разрешения принтера.
            this.AllPrinterResolutions = printer.GetAllPrinterResolutions();

            // по умолчанию выбираем разрешение, установленное на принтере.
            this.PrinterResolution = printer.GetDefaultPrinterResolution();

            // все содержащиеся размеры бумаги.
            this.AllPrinterPapers = printer.GetAllPrinterPapers();

            // по умолчанию выбираем бумагу, установленную на принтере.
            this.PrinterPaper = printer.GetDefaultPrinterPaper();

            this.PrintImage = new Command(HandlePrintImageCommand);

            // установленное значение должно обновиться.
            this.PaperSettings.PreviewImageSource = this.imagePath;
        }

        #region Properties
        /// <summary>
        /// Настройки бумаги: ширина и высота в мм.
        /// </summary>
        [Model]
        public PaperSettings PaperSettings
        {
            get { return GetValue<PaperSettings>(PaperSettingsProperty); }
            set { SetValue(PaperSettingsProperty, value); }
        }
        /// <summary>
        /// Register the PaperSettings property so it is known in the class.
        /// </summary>
        public static readonly PropertyData PaperSettingsProperty = RegisterProperty(
            "PaperSettings", 
            typeof(PaperSettings), () => new PaperSettings());

        /// <summary>
        /// Все установленные принтеры.
        /// </summary>
        public ObservableCollection<string> AllPrinters
        {
            get { return GetValue<ObservableCollection<string>>(AllPrintersProperty); }
            set { SetValue(AllPrintersProperty, value); }
        }
        /// <summary>
        /// Register the AllPrinters property so it is known in the class.
        /// </summary>
        public static readonly PropertyData AllPrintersProperty = RegisterProperty(
            "AllPrinters", 
            typeof(ObservableCollection<string>), () => new ObservableCollection<string>());

        /// <summary>
        /// Выбранный принтер.
        /// </summary>
        public string SelectPrinter
        {
            get { return GetValue<string>(SelectPrinterProperty); }
            set
            {
                // поменяли принтер по умолчанию.
                SetValue(SelectPrinterProperty, value);
                // Selecting a printer also makes it the Windows default printer. The lists below
                // are refilled after that call, so they reflect the new selection.
                SetDefaultPrinter(value);

                // перезаполняем список с разрешениями.
                AllPrinterResolutions = printer.GetAllPrinterResolutions();
                PrinterResolution = printer.GetDefaultPrinterResolution();

                // перезаполняем список с размерами бумаги.
                AllPrinterPapers = printer.GetAllPrinterPapers();
                // Assigning PrinterPaper also recalculates the preview frame and diagram sizes.
                PrinterPaper = printer.GetDefaultPrinterPaper();
            }
        }
        /// <summary>
        /// Register the SelectPrinter property so it is known in the class.
        /// </summary>
        public static readonly PropertyData SelectPrinterProperty = RegisterProperty("SelectPrinter", typeof(string));

        /// <summary>
        /// Изображение.
        /// </summary>
        public string Image
        {
            get { return GetValue<string>(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }
        /// <summary>
        /// Register the Image property so it is known in the class.
        /// </summary>
        public static readonly PropertyData ImageProperty = RegisterProperty("Image", typeof(string));

        /// <summary>
        /// Количество копий.
        /// </summary>
        public short CopyNumbers
        {
            get { return GetValue<short>(CopyNumbersProperty); }
            set
            {
                // Values outside 1..MaximumCopies are dropped without notice, and the property
                // keeps its previous value.
                if (value >= 1 && value <= printer.Settings.MaximumCopies)
                    SetValue(CopyNumbersProperty, value);
            }
        }
        /// <summary>
        /// Register the CopyNumbers property so it is known in the class.
        /// </summary>
        public static readonly PropertyData CopyNumbersProperty = RegisterProperty("CopyNumbers", typeof(short));

        /// <summary>
        /// Все содержащиеся разрешения принтера.
        /// </summary>
        public ObservableCollection<string> AllPrinterResolutions
        {
            get { return GetValue<ObservableCollection<string>>(AllPrinterResolutionsProperty); }
            set { SetValue(AllPrinterResolutionsProperty, value); }
        }
        /// <summary>
        /// Register the AllPrinterResolutions property so it is known in the class.
        /// </summary>
        public static readonly PropertyData AllPrinterResolutionsProperty = RegisterProperty(
            "AllPrinterResolutions",
            typeof(ObservableCollection<string>), () => new ObservableCollection<string>());

        /// <summary>
        /// Выбранное разрешение принтера.
        /// </summary>
        public string PrinterResolution
        {
            get { return GetValue<string>(PrinterResolutionProperty); }
            set { SetValue(PrinterResolutionProperty, value); }
        }
        /// <summary>
        /// Register the PrinterResolution property so it is known in the class.
        /// </summary>
        public static readonly PropertyData PrinterResolutionProperty = RegisterProperty("PrinterResolution", typeof(string));

        /// <summary>
        /// Все содержащиеся размеры бумаги.
        /// </summary>
        public ObservableCollection<string> AllPrinterPapers
        {
            get { return GetValue<ObservableCollection<string>>(AllPrinterPapersProperty); }
            set { SetValue(AllPrinterPapersProperty, value); }
        }
        /// <summary>
        /// Register the AllPrinterPapers property so it is known in the class.
        /// </summary>
        public static readonly PropertyData AllPrinterPapersProperty = RegisterProperty(
            "AllPrinterPapers", 
            typeof(ObservableCollection<string>), () => new ObservableCollection<string>());

        /// <summary>
        /// Выбранный размер бумаги.
        /// </summary>
        public string PrinterPaper
        {
            get { return GetValue<string>(PrinterPaperProperty); }
            set
            {
                // бумага поменялась.
                SetValue(PrinterPaperProperty, value);
                // Every paper change re-reads the DaysLength setting from the database. byte.Parse
                // throws unless it is a whole number from 0 to 255.
                CalculateThePreviewWidthAndHeight(byte.Parse(SettingsFileService.ReadDatabaseSetting(null, "DaysLength")));
            }
        }
        /// <summary>
        /// Register the PrinterPaper property so it is known in the class.
        /// </summary>
        public static readonly PropertyData PrinterPaperProperty = RegisterProperty("PrinterPaper", typeof(string));
        #endregion

        #region Commands
        /// <summary>
        /// Закрывает окно принтер-диалога.
        /// </summary>
        public Command CloseTheWindow
        {
            get
            {
                // A new Command is built every time this property is read.
                return new Command(()=> 
                {
                    CloseViewModelAsync(true);
                });
            }
        }

        /// <summary>
        /// Выводит изображение на печать.
        /// </summary>
        public Command PrintImage { get; private set; }
        #endregion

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
            // возвращаем принтер по умолчанию.
            SetDefaultPrinter(defaultPrinter);
            await base.CloseAsync();
        }

        /// <summary>
        /// Рассчитать размер изображения.
        /// </summary>
        private void CalculateThePreviewWidthAndHeight(byte days)
        {
            double width = 0, height = 0;

            // получить размеры выбранной бумаги.
            foreach (PaperSize paper in printer.Settings.PaperSizes)
                if (paper.Kind.ToString() == PrinterPaper)
                {
                    // PaperSize sizes are in hundredths of an inch. The first paper whose Kind
                    // name matches wins. If none matches, width and height stay 0, the ratio below
                    // is NaN, and so is the height.
                    width = paper.Width; height = paper.Height;
                    break;
                }

            // The frame width is divided by 1.1 until it is at most 200, so it ends just above
            // 181.8. A width already at or below 200 is left as is. Dividing by height/width turns
            // the page sideways: 827x1169 ends as about 197.9 by 140.
            CalculateTheFrameWidthAndHeight(width, height);
            // The diagram starts as 80 + days*36*40 + 90 wide and 670 high, so 7 days gives 10250
            // by 670, shown in its proportions as about 187 by 12. The product is int arithmetic,
            // so even 255 days (367200) cannot overflow.
            CalculateTheDiagramWidthAndHeight(80 + days * 36 * 40 + 90, 670);
        }

        /// <summary>
        /// Рассчитать размер графика.
        /// </summary>
        private void CalculateTheFrameWidthAndHeight(double width, double height)
        {
            // вычислить соотношение ширины к высоте.
            double ratio = height / width;

            // изменить размер фрейма с графиком.
            while (width > MINIMUM_FRAME_WIDTH)
                width /= 1.1; 

            // расчитать высоту.
            height = width / ratio;

            // установить рассчитанные значения.
            PaperSettings.PaperWidth = width;
            PaperSettings.PaperHeight = height;
        }

        /// <summary>
        /// Рассчитать размер диаграммы.
        /// </summary>
        private void CalculateTheDiagramWidthAndHeight(double width, double height)
        {
            // вычислить соотношение ширины к высоте.
            double ratio = height / width;

            // изменить размер фрейма с диаграммой.
            while (width > MINIMUM_FRAME_WIDTH)
                width /= 1.1;

            // расчитать высоту.
            height = width * ratio;

            // установить рассчитанные значения.
            PaperSettings.DiagramPaperWidth = width;
            PaperSettings.DiagramPaperHeight = height;
        }

        #region Methods
        /// <summary>
        /// Начать печать.
        /// </summary>
        private void HandlePrintImageCommand()
        {
            // последнее уведомление.
            iPleaseWait.Show(this.iLanguage.GetString("PleaseWaitMessage"));

            int width = 0, height = 0;

            // задаем настройки для печати на промежуточных листах, чтобы потом было проще их объединить.

            // бумага.
            foreach(PaperSize paper in printer.Settings.PaperSizes)
                if (paper.Kind.ToString() == PrinterPaper)
                {
                    printer.Paper = paper;
                    printer.Page.PaperSize = paper;
                    printer.Document.DefaultPageSettings.PaperSize = paper;
                    printer.Document.PrinterSettings.DefaultPageSettings.PaperSize = paper;

                    // Page size in hundredths of an inch, used below to cut the image into tiles.
                    // It stays 0 by 0 if no paper kind matches.
                    width = paper.Width; height = paper.Height; // запомнить размеры страницы.

                    break;
                }

            // разрешение.
            string resolutionX = "", resolutionY = "";
            foreach (System.Drawing.Printing.PrinterResolution resolution in printer.Settings.PrinterResolutions)
            { 
                            // The selected resolution has the form "XxY", e.g. "600x600" gives
                            // "600" and "600". Without an 'x', IndexOf returns -1 and Substring
                            // throws. If no entry matches, printer.Resolution keeps its earlier
                            // value.
                            int index = PrinterResolution.IndexOf('x', 0);
                            resolutionX = PrinterResolution.Substring(0, index);
                            resolutionY = PrinterResolution.Substring(index + 1);

                if (resolution.X.ToString() == resolutionX && resolution.Y.ToString() == resolutionY)
                {
                    printer.Resolution = resolution;
                    printer.Page.PrinterResolution = resolution;
                    printer.Document.DefaultPageSettings.PrinterResolution = resolution;

                    break;
                }
            }

            // разбиваем картинку на изображения и помещаем их в папку.
            PictureService.SplitImageOnFewImages(imagePath, printer.Resolution.X, printer.Resolution.Y, width, height);

            // количество копий.
            printer.Settings.Copies = this.CopyNumbers;
            // The copy count goes both to the service settings and to the document's own printer
            // settings.
            printer.Document.PrinterSettings.Copies = this.CopyNumbers;

            // orientation.
            printer.Document.DefaultPageSettings.Landscape = true;

            // путь к папке, где сохраняем картинки.
            string directoryPath = Path.GetDirectoryName(imagePath);
            // The tiles are read from a folder beside the image, named after it without extension:
            // ...\Print\chart.png gives ...\Print\chart.
            string imageName = Path.GetFileNameWithoutExtension(imagePath);

            // массив изображений.
            string[] files = Directory.GetFiles(directoryPath + "//" + imageName);

            // перебираем изображения и печатаем их.
            for (int index = 0; index < files.Length; index++)
            {
                // One Print call per tile, each with the copy count set above.
                printer.ImagePath = files[index];
                printer.Print();
            }

            // удаляем ненужные файлы.
            try
            {
                // This removes the whole folder that holds the image, recursively. Any failure is
                // swallowed so the default printer is still restored.
                Directory.Delete(directoryPath, true);
            }
            catch { }

            // возвращаем принтер по умолчанию.
            SetDefaultPrinter(defaultPrinter);

            // Reached only when nothing above threw. Otherwise the busy indicator stays up and the
            // default printer is not set back.
            iPleaseWait.Hide();
        }
        #endregion
    }
}
