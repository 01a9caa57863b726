/*
 * Code-behind for a Catel data window bound to a PrintDialogViewModel. It lets the window be
 * dragged with the left mouse button and gives visual mouse feedback to the close icon, the
 * CloseDownButton and the PrintButton. Each button handler replaces the background with a brush
 * made from a hex color string: one color for pressed, one for hover, and one resting color that
 * both the release and the leave handlers set. The close icon handlers swap image files instead.
 * No handler keeps state, so whichever event fired last decides the look.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Catel.MVVM;
using Catel.Windows;
using Catel.Windows.Controls;
using Growthanalyzer.Converters;
using Growthanalyzer.Desktop.ViewModels;

namespace Growthanalyzer.Desktop.Views
{
    /// <summary>
    /// Interaction logic for PrintDialogView.xaml
    /// </summary>
    public partial class PrintDialogView
    {
        #region Constructors

        /// <summary> 
        /// Initializes a new instance of the <see cref="PrintDialogView" /> class. 
        /// </summary>
        public PrintDialogView() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintDialogView" /> class.
        /// </summary>
        /// <param name="viewModel">The view model to inject into the view.</param>
        public PrintDialogView(PrintDialogViewModel viewModel)
            : base(viewModel, DataWindowMode.Custom)
        {
            // Builds the elements declared in the XAML, which must exist before any handler below
            // reads CloseDownButton, PrintButton or CloseIcon; Custom mode leaves the window's
            // buttons to that XAML rather than to the base class.
            InitializeComponent();
        }

        private void WindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button to be pressed, which this event guarantees, and moves
            // the window until the button is released.
            DragMove();
        }

        private void CloseDownButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            CloseDownButton.Background = StringBrushConverter.FromStringToBrushConvert("#a1a4a6");
        }

        private void CloseDownButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same resting color as CloseDownButtonOffHover, so releasing and leaving both return
            // the button to one look.
            CloseDownButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }

        private void PrintButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            PrintButton.Background = StringBrushConverter.FromStringToBrushConvert("#a1a4a6");
        }

        private void PrintButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            PrintButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }

        private void CloseButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Goes back to the hover image rather than the normal one, matching what
            // CloseButtonOnHover shows.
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

        private void PrintButtonOnHover(object sender, System.Windows.Input.MouseEventArgs e)
        {
            PrintButton.Background = StringBrushConverter.FromStringToBrushConvert("#d6d6d6");
        }

        private void PrintButtonOffHover(object sender, System.Windows.Input.MouseEventArgs e)
        {
            PrintButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }

        private void CloseDownButtonOnHover(object sender, System.Windows.Input.MouseEventArgs e)
        {
            CloseDownButton.Background = StringBrushConverter.FromStringToBrushConvert("#d6d6d6");
        }

        private void CloseDownButtonOffHover(object sender, System.Windows.Input.MouseEventArgs e)
        {
            CloseDownButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }
        #endregion
    }
}
