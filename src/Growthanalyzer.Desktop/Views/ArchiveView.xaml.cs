/*
 * Code-behind for the archive window, with view-model logic held in ArchiveViewModel; this class
 * only drives mouse feedback and window dragging. The close icon cycles through normal, hover and
 * click images loaded from relative paths. The archive button's background is set to one of three
 * hex shades by press, release, enter and leave events. No state is kept: each handler overwrites
 * the control's look.
 */
using System.Windows;
using System.Windows.Input;
using Catel.Data;
using Catel.Windows;
using Growthanalyzer.Converters;
using Growthanalyzer.Desktop.ViewModels;
using Growthanalyzer.Service.UI;
using MessageBoxResult = System.Windows.MessageBoxResult;
using DataWindow = Catel.Windows.DataWindow;

namespace Growthanalyzer.Desktop.Views
{
    public partial class ArchiveView : DataWindow
    {
        /// <summary>
        /// With no argument, passes a null view model to the main constructor.
        /// </summary>
        public ArchiveView() : this(null)
        { }

        public ArchiveView(ArchiveViewModel viewModel) : base(viewModel, DataWindowMode.Custom)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Moving the window by dragging needs the left button down, or DragMove fails.
        /// </summary>
        private void WindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
        private void CloseButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close click.jpg", CloseIcon);
        }

        /// <summary>
        /// After a press the pointer is still on the icon, so the hover image comes back rather
        /// than the normal one.
        /// </summary>
        private void CloseButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close hover.jpg", CloseIcon);
        }

        private void ArchiveButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            ArchiveButton.Background = StringBrushConverter.FromStringToBrushConvert("#a1a4a6");
        }

        /// <summary>
        /// Release and pointer-leave both set #edece8, so the button rests at the same shade either
        /// way.
        /// </summary>
        private void ArchiveButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            ArchiveButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }

        private void CloseButtonOnHover(object sender, MouseEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close hover.jpg", CloseIcon);
        }

        private void CloseButtonOffHover(object sender, MouseEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close normal.jpg", CloseIcon);
        }

        /// <summary>
        /// Hover shade #d6d6d6 sits between the resting shade #edece8 and the pressed shade
        /// #a1a4a6.
        /// </summary>
        private void ArchiveButtonOnHover(object sender, MouseEventArgs e)
        {
            ArchiveButton.Background = StringBrushConverter.FromStringToBrushConvert("#d6d6d6");
        }

        private void ArchiveButtonOffHover(object sender, MouseEventArgs e)
        {
            ArchiveButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }
    }
}
