/*
 * Code-behind for the database window; its actions live in DatabaseViewModel, and this class only
 * changes how controls look under the mouse and lets the window be dragged. The close icon swaps
 * between normal, hover and click images. The browse, unzip and archive buttons share one colour
 * scheme: #edece8 when resting, #d6d6d6 under the pointer and #a1a4a6 while pressed. Handlers come
 * in on/off pairs for press and hover, and each one sets its state directly without reading the
 * current one. A new button added to this scheme needs all four handlers to look the same as the
 * others.
 */
using System.Windows;
using Catel.Data;
using Catel.Windows;
using Growthanalyzer.Converters;
using Growthanalyzer.Desktop.ViewModels;
using Growthanalyzer.Service.UI;
using System.Windows.Input;
using DataWindow = Catel.Windows.DataWindow;

namespace Growthanalyzer.Desktop.Views
{
    public partial class DatabaseView : DataWindow
    {
        /// <summary>
        /// The parameterless form hands null to the view-model constructor, so setup stays in one
        /// place.
        /// </summary>
        public DatabaseView() : this(null)
        { }

        public DatabaseView(DatabaseViewModel viewModel) : base(viewModel, DataWindowMode.Custom)
        {
            InitializeComponent();
        }

        /// <summary>
        /// The click image shows only while the button is held.
        /// </summary>
        private void CloseButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close click.jpg", CloseIcon);
        }

        /// <summary>
        /// On release the hover image returns, not the normal one, since the pointer has not left
        /// the icon.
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
        /// Leaving the icon is the only event that brings back the normal image.
        /// </summary>
        private void CloseButtonOffHover(object sender, MouseEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close normal.jpg", CloseIcon);
        }

        /// <summary>
        /// Pressing overrides the hover shade with the darkest one.
        /// </summary>
        private void BrowseButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            BrowseButton.Background = StringBrushConverter.FromStringToBrushConvert("#a1a4a6");
        }

        /// <summary>
        /// Release goes straight to the resting shade even if the pointer still hovers; only a new
        /// enter event brings back #d6d6d6.
        /// </summary>
        private void BrowseButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            BrowseButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }

        /// <summary>
        /// Uses the same press and release shades as the browse button.
        /// </summary>
        private void UnzipButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            UnzipButton.Background = StringBrushConverter.FromStringToBrushConvert("#a1a4a6");
        }

        private void UnzipButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            UnzipButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }

        /// <summary>
        /// Same pressed shade as the other two buttons, so all three look alike.
        /// </summary>
        private void ArchiveButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            ArchiveButton.Background = StringBrushConverter.FromStringToBrushConvert("#a1a4a6");
        }

        private void ArchiveButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            ArchiveButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }

        /// <summary>
        /// DragMove is valid only while the left mouse button is down.
        /// </summary>
        private void WindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Entering sets the middle shade #d6d6d6.
        /// </summary>
        private void BrowseButtonOnHover(object sender, MouseEventArgs e)
        {
            BrowseButton.Background = StringBrushConverter.FromStringToBrushConvert("#d6d6d6");
        }

        private void BrowseButtonOffHover(object sender, MouseEventArgs e)
        {
            BrowseButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }

        private void UnzipButtonOnHover(object sender, MouseEventArgs e)
        {
            UnzipButton.Background = StringBrushConverter.FromStringToBrushConvert("#d6d6d6");
        }

        /// <summary>
        /// Leaving, like release, resets to the resting shade #edece8.
        /// </summary>
        private void UnzipButtonOffHover(object sender, MouseEventArgs e)
        {
            UnzipButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }

        private void ArchiveButtonOnHover(object sender, MouseEventArgs e)
        {
            ArchiveButton.Background = StringBrushConverter.FromStringToBrushConvert("#d6d6d6");
        }

        /// <summary>
        /// Restores the shared resting shade, matching the browse and unzip buttons.
        /// </summary>
        private void ArchiveButtonOffHover(object sender, MouseEventArgs e)
        {
            ArchiveButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }
    }
}
