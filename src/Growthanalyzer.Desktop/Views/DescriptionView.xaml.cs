using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Catel.Windows;
using Growthanalyzer.Converters;
using Growthanalyzer.Desktop.ViewModels;

namespace Growthanalyzer.Desktop.Views
{
    /// <summary>
    /// Interaction logic for DescriptionView.xaml
    /// </summary>
    public partial class DescriptionView
    {
        #region Constructors

        /// <summary>
        /// The parameterless form passes no view model and leaves it to the base DataWindow.
        /// </summary>
        public DescriptionView() : this(null)
        {

        }

        /// <summary>
        /// Custom mode adds no buttons from the base window, so Apply and Close are only the ones
        /// declared in the XAML.
        /// </summary>
        public DescriptionView(DescriptionViewModel viewModel)
            : base(viewModel, DataWindowMode.Custom)
        {
            // Must run before any handler, because it assigns ApplyButton, CloseIcon and the text
            // boxes they use.
            InitializeComponent();

        }

        #endregion

        #region Private methods

        /// <summary>
        /// Метод не нажатия на кнопку Applay
        /// </summary>
        private void ApplyButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Hooked to PreviewMouseDown because Button handles the left press itself and the
            // bubbling event would not arrive. Any mouse button darkens it.
            ApplyButton.Background = StringBrushConverter.FromStringToBrushConvert("#a1a4a6");
        }

        /// <summary>
        /// Метод отжатия кнопки Applay
        /// </summary>
        private void ApplyButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only a left release lands here. It restores the resting colour, not the hover one,
            // even though the cursor is still on the button.
            ApplyButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }


        /// <summary>
        /// Событие, обеспечивающее перетаскивание окна за TItleBar
        /// </summary>
        private void WindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, which holds inside this handler. The
            // close button handles its own press, so clicking it starts no drag.
            DragMove();
        }

        /// <summary>
        /// Метод события отжатия кнопки закрытия окна 
        /// </summary>
        private void CloseButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            // After a left release the cursor is still over the button, so the hover image is
            // shown again.
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close hover.jpg", CloseIcon);
        }
        /// <summary>
        /// Событии нижатия на кнопку закрытия окна
        /// </summary>
        private void CloseButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close click.jpg", CloseIcon);
        }
        /// <summary>
        /// Событие наведения курсором на кнопку закрытия окна
        /// </summary>
        private void CloseButtonOnHover(object sender, MouseEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close hover.jpg", CloseIcon);
        }
        /// <summary>
        /// Событие прекращенния наведения курсором на кнопку закрытия окна
        /// </summary>
        private void CloseButtonOffHover(object sender, MouseEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close normal.jpg", CloseIcon);
        }

        /// <summary>
        /// Метод очистки значения Value
        /// </summary>
        private void ValueOnClick(object sender, RoutedEventArgs e)
        {
            // Runs on GotFocus, not only on a click, so tabbing in also clears the box. A filled
            // value is discarded each time the box is entered again.
            ValueTextBox.Text = string.Empty;
        }

        /// <summary>
        /// Метод очистки значения SetFan
        /// </summary>
        private void SetFanOnClick(object sender, RoutedEventArgs e)
        {
            SetFanTextBox.Text = string.Empty;
        }

        /// <summary>
        /// Метод очистки значения Hysteresis
        /// </summary>
        private void HysteresisOnClick(object sender, RoutedEventArgs e)
        {
            HysteresisTextBox.Text = string.Empty;
        }


        /// <summary>
        /// Метод очистки значения AlarmMin
        /// </summary>
        private void AlarmMinOnClick(object sender, RoutedEventArgs e)
        {
            AlarmMinTextBox.Text = string.Empty;
        }


        /// <summary>
        /// Метод очистки значения AlarmMax
        /// </summary>
        private void AlarmMaxOnClick(object sender, RoutedEventArgs e)
        {
            AlarmMaxTextBox.Text = string.Empty;
        }

        /// <summary>
        /// Метод очистки значения SwitchLevel
        /// </summary>
        private void SwitchLevelOnClick(object sender, RoutedEventArgs e)
        {
            SwitchLevelTextBox.Text = string.Empty;
        }


        /// <summary>
        /// Метод очистки значения SetExit
        /// </summary>
        private void SetExitOnClick(object sender, RoutedEventArgs e)
        {
            SetExitTextBox.Text = string.Empty;
        }


        /// <summary>
        /// Событие наведения курсором на кнопку Applay
        /// </summary>
        private void ApplyButtonOnHover(object sender, MouseEventArgs e)
        {
            ApplyButton.Background = StringBrushConverter.FromStringToBrushConvert("#d6d6d6");
        }

        /// <summary>
        /// Событие прекращенния наведения курсором на кнопку Applay
        /// </summary>
        private void ApplyButtonOffHover(object sender, MouseEventArgs e)
        {
            ApplyButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }


        #endregion





    }
}
