/*
 * Code-behind for a Catel DataWindow in custom mode bound to a NewViewModel, with a drag handler
 * and four handlers that pass a close-icon image path and the CloseIcon element to
 * StringToImageConvert.
 */
using System.Windows.Input;
using Catel.Windows;
using Growthanalyzer.Converters;
using Growthanalyzer.Desktop.ViewModels;
using DataWindow = Catel.Windows.DataWindow;

namespace Growthanalyzer.Desktop.Views
{
    /// <summary>
    /// Interaction logic for NewView.xaml
    /// </summary>
    public partial class NewView : DataWindow
    {
        public NewView() : this(null)
        { }

        public NewView(NewViewModel viewModel) : base(viewModel, DataWindowMode.Custom)
        {
            InitializeComponent();
        }

        private void WindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void CloseButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close click.jpg", CloseIcon);
        }

        /// <summary>
        /// Release switches to the hover image, since the pointer is still over the icon when the
        /// button comes up.
        /// </summary>
        private void CloseButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close hover.jpg", CloseIcon);
        }

        private void CloseButtonOnHover(object sender, MouseEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close hover.jpg", CloseIcon);
        }

        /// <summary>
        /// Leave switches to the normal image; hover and leave form the normal/hover pair, press
        /// and release the click/hover pair.
        /// </summary>
        private void CloseButtonOffHover(object sender, MouseEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close normal.jpg", CloseIcon);
        }
    }
}
