/*
 * Code-behind for a window whose content and behaviour come from AboutUsViewModel; here it only
 * gives mouse feedback and lets the window be dragged. The close icon swaps between normal, hover
 * and click images, and the create button moves between three background shades. Each handler sets
 * one state outright, so the look depends only on the last mouse event.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Catel.Data;
using Catel.Windows;
using Growthanalyzer.Converters;
using Growthanalyzer.Desktop.ViewModels;
using Catel.Windows.Controls;
using DataWindow = Catel.Windows.DataWindow;
using Growthanalyzer.Service.UI;

namespace Growthanalyzer.Desktop.Views
{
    /// <summary>
    /// Interaction logic for AboutUsView.xaml
    /// </summary>
    public partial class AboutUsView : DataWindow
    {
        /// <summary>
        /// Chains to the view-model constructor with null, so both paths run the same
        /// InitializeComponent.
        /// </summary>
        public AboutUsView() : this(null)
        { }

        public AboutUsView(AboutUsViewModel viewModel) : base(viewModel, DataWindowMode.Custom)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Pressing the close icon shows the click image; releasing goes back to the hover image,
        /// because the pointer is still over the icon.
        /// </summary>
        private void CloseButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close click.jpg", CloseIcon);
        }
        private void CloseButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close hover.jpg", CloseIcon);
        }

        private void CloseButtonOnHover(object sender, MouseEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close hover.jpg", CloseIcon);
        }
        /// <summary>
        /// Leaving the icon restores the normal image, which completes the normal, hover, click
        /// cycle.
        /// </summary>
        private void CloseButtonOffHover(object sender, MouseEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close normal.jpg", CloseIcon);
        }

        /// <summary>
        /// Pressing shows #a1a4a6, the darkest of the three shades; hover shows #d6d6d6.
        /// </summary>
        private void CreateButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            CreateButton.Background = StringBrushConverter.FromStringToBrushConvert("#a1a4a6");
        }
        /// <summary>
        /// Releasing sets the resting shade #edece8 rather than the hover shade, so the button
        /// looks idle even while the pointer is still over it.
        /// </summary>
        private void CreateButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            CreateButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }
        private void CreateButtonOnHover(object sender, MouseEventArgs e)
        {
            CreateButton.Background = StringBrushConverter.FromStringToBrushConvert("#d6d6d6");
        }
        private void CreateButtonOffHover(object sender, MouseEventArgs e)
        {
            CreateButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }

        /// <summary>
        /// DragMove works only while the left button is held, so this handler must stay bound to a
        /// left-button-down event.
        /// </summary>
        private void WindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
