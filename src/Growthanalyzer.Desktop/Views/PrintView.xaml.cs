/*
 * Code-behind for a Catel data window bound to a PrintViewModel. Apart from letting the left mouse
 * button drag the window, its only feedback is on the close icon. Those handlers pass an image
 * path and the CloseIcon control to StringImageSourceConverter.StringToImageConvert, with separate
 * images for hover, press and rest.
 */
using Growthanalyzer.Desktop.ViewModels;

namespace Growthanalyzer.Desktop.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Catel.MVVM;
    using Catel.Windows;
    using Catel.Windows.Controls;
    using Converters;

    /// <summary>
    /// Interaction logic for PrintView.xaml
    /// </summary>
    public partial class PrintView
    {
        #region Constructors

        /// <summary> 
        /// Initializes a new instance of the <see cref="PrintView" /> class. 
        /// </summary>
        public PrintView() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintView" /> class.
        /// </summary>
        /// <param name="viewModel">The view model to inject into the view.</param>
        public PrintView(PrintViewModel viewModel)
            : base(viewModel, DataWindowMode.Custom)
        {
            // Must run before any close icon handler, since it creates the CloseIcon element those
            // handlers pass on.
            InitializeComponent();
        }

        private void WindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Throws unless the left button is down, so it belongs on this left-button-down
            // handler.
            DragMove();
        }

        private void CloseButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Shows the hover image after a press rather than the normal one; only
            // CloseButtonOffHover restores Close normal.jpg.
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

        #endregion
    }
}
