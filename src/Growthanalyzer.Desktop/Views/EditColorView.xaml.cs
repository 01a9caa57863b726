using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Catel.Windows;
using Growthanalyzer.Converters;
using Growthanalyzer.Desktop.ViewModels;

namespace Growthanalyzer.Desktop.Views
{
    /// <summary>
    /// Interaction logic for EditColorView.xaml
    /// </summary>

    public partial class EditColorView 
    {
        #region Constructors

        /// <summary>
        /// The parameterless form passes no view model and leaves it to the base DataWindow.
        /// </summary>
        public EditColorView() : this(null)
        {
            
        }

        /// <summary>
        /// Custom mode adds no buttons from the base window, so OK, Cancel, Reset and AddNew are
        /// only the XAML ones.
        /// </summary>
        public EditColorView(EditColorViewModel viewModel)
            : base(viewModel, DataWindowMode.Custom)
        {
            // Must precede any handler, because it assigns CloseIcon and the four buttons.
            InitializeComponent();
            
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Метод события нажатия на кнопку закрытия окна
        /// </summary>
        private void CloseButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A Preview event is needed because Button handles the left press itself and the
            // bubbling MouseDown would not reach here.
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close click.jpg", CloseIcon);
        }
        /// <summary>
        /// Метод события отжатия кнопки закрытия окна 
        /// </summary>
        private void CloseButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The cursor is still over the button after a left release, hence the hover image
            // rather than the normal one.
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close hover.jpg", CloseIcon);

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
        /// Событие, обеспечивающее перетаскивание окна за TItleBar
        /// </summary>
        private void WindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, which holds here. Presses on the
            // close button are handled by that button and do not bubble up to start a drag.
            DragMove();
        }

        /// <summary>
        /// Метод не нажатия на кнопку AddNew
        /// </summary>
        private void AddButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // All four buttons share one scheme: #edece8 at rest, #d6d6d6 on hover and #a1a4a6
            // while pressed.
            AddButton.Background = StringBrushConverter.FromStringToBrushConvert("#a1a4a6");
        }

        /// <summary>
        /// Метод отжатия кнопки AddNew
        /// </summary>
        private void AddButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A left release goes back to the resting colour, not the hover one. A press with
            // another mouse button is undone only by MouseLeave.
            AddButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }
        /// <summary>
        /// Метод не нажатия на кнопку OK
        /// </summary>
        private void OkButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // PreviewMouseDown fires for any mouse button, so a right press also darkens OK.
            OkButton.Background = StringBrushConverter.FromStringToBrushConvert("#a1a4a6");
        }

        /// <summary>
        /// Метод отжатия кнопки OK
        /// </summary>
        private void OkButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            OkButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }
        /// <summary>
        /// Метод не нажатия на кнопку Cancel
        /// </summary>
        private void CancelButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // PreviewMouseDown fires for any mouse button, so a right press also darkens Cancel.
            CancelButton.Background = StringBrushConverter.FromStringToBrushConvert("#a1a4a6");
        }

        /// <summary>
        /// Метод отжатия кнопки Cancel
        /// </summary>
        private void CancelButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            CancelButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }
        /// <summary>
        /// Метод не нажатия на кнопку Reset
        /// </summary>
        private void ResetButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // PreviewMouseDown fires for any mouse button, so a right press also darkens Reset.
            ResetButton.Background = StringBrushConverter.FromStringToBrushConvert("#a1a4a6");
        }

        /// <summary>
        /// Метод отжатия кнопки Reset
        /// </summary>
        private void ResetButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            ResetButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }
        /// <summary>
        /// Метод наведения курсором  на кнопку OK
        /// </summary>
        private void OkButtonOnHover(object sender, MouseEventArgs e)
        {
            OkButton.Background = StringBrushConverter.FromStringToBrushConvert("#d6d6d6");
        }

        /// <summary>
        /// Метод отведения курсора от кнопки OK
        /// </summary>
        private void OkButtonOffHover(object sender, MouseEventArgs e)
        {
            // Leaving resets to the resting colour, which also clears a pressed colour left by a
            // non-left release.
            OkButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }
        /// <summary>
        /// Метод наведения курсором на кнопку Cancel
        /// </summary>
        private void CancelButtonOnHover(object sender, MouseEventArgs e)
        {
            CancelButton.Background = StringBrushConverter.FromStringToBrushConvert("#d6d6d6");
        }

        /// <summary>
        /// Метод отведения курсора от кнопки Cancel
        /// </summary>
        private void CancelButtonOffHover(object sender, MouseEventArgs e)
        {
            CancelButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }
        /// <summary>
        /// Метод наведения курсором на кнопку Reset
        /// </summary>
        private void ResetButtonOnHover(object sender, MouseEventArgs e)
        {
            ResetButton.Background = StringBrushConverter.FromStringToBrushConvert("#d6d6d6");
        }

        /// <summary>
        /// Метод отведения курсора от кнопки Reset
        /// </summary>
        private void ResetButtonOffHover(object sender, MouseEventArgs e)
        {
            ResetButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }

        /// <summary>
        /// Метод наведения курсором на кнопку AddNew
        /// </summary>
        private void AddButtonOnHover(object sender, MouseEventArgs e)
        {
            AddButton.Background = StringBrushConverter.FromStringToBrushConvert("#d6d6d6");
        }

        /// <summary>
        /// Метод отведения курсора от кнопки AddNew
        /// </summary>
        private void AddButtonOffHover(object sender, MouseEventArgs e)
        {
            AddButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }
        #endregion



    }
}
