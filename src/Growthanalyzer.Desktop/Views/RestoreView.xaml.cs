namespace Growthanalyzer.Desktop.Views
{
    using System.Windows.Input;
    using ViewModels;
    using Catel.Windows;
    using Converters;

    /// <summary>
    /// Interaction logic for RestoreView.xaml
    /// </summary>
    public partial class RestoreView
    {
        #region Constructors

        /// <summary> 
        /// Initializes a new instance of the <see cref="RestoreView" /> class. 
        /// </summary>
        public RestoreView() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RestoreView" /> class.
        /// </summary>
        /// <param name="viewModel">The view model to inject into the view.</param>
        public RestoreView(RestoreViewModel viewModel)
            : base(viewModel, DataWindowMode.Custom)
        {
            // DataWindowMode.Custom means Catel adds no buttons of its own; the restore and close
            // buttons come from the XAML.
            InitializeComponent();
        }

        private void WindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove only works while the left button is held down, so it stays on the title
            // bar's left-button-down event.
            DragMove();
        }

        private void CloseButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The pointer is still over the close button on release, so the hover image returns
            // rather than the normal one.
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close hover.jpg",
                CloseIcon);
        }

        private void CloseButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close click.jpg",
                CloseIcon);
        }

        private void CloseButtonOnHover(object sender, System.Windows.Input.MouseEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close hover.jpg",
                CloseIcon);
        }

        private void CloseButtonOffHover(object sender, System.Windows.Input.MouseEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close normal.jpg",
                CloseIcon);
        }

        private void RestoreButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            // This view's resting shade is #edece6; release and leave must both set it so the
            // button always settles on one colour.
            RestoreButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece6");
        }

        private void RestoreButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            RestoreButton.Background = StringBrushConverter.FromStringToBrushConvert("#a1a4a6");
        }

        private void RestoreButtonOnHover(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // #d6d6d6 while hovered and #a1a4a6 while pressed, the same as the other dialogs.
            RestoreButton.Background = StringBrushConverter.FromStringToBrushConvert("#d6d6d6");
        }

        private void RestoreButtonOffHover(object sender, System.Windows.Input.MouseEventArgs e)
        {
            RestoreButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece6");
        }
        #endregion
    }
}
