/*
 * Code-behind for a Catel data window bound to an UpdateViewModel. It gives the close icon, the
 * InstallUpdateButton and the SkipButton mouse feedback and lets the left mouse button drag the
 * window. The two buttons share one color scheme: a press sets one hex color, hover sets another,
 * and the release and leave handlers both set the same resting color. A button therefore ends in
 * one look however the pointer leaves it. The close icon handlers swap image files rather than
 * brushes, and a release returns the icon to its hover image.
 */
using System.Windows.Input;
using Catel.MVVM;
using Catel.Windows;
using Growthanalyzer.Converters;
using Growthanalyzer.Desktop.ViewModels;

namespace Growthanalyzer.Desktop.Views
{
    /// <summary>
    /// Interaction logic for UpdateView.xaml
    /// </summary>
    public partial class UpdateView
    {
        #region Constructors

        /// <summary> 
        /// Initializes a new instance of the <see cref="UpdateView" /> class. 
        /// </summary>
        public UpdateView() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateView" /> class.
        /// </summary>
        /// <param name="viewModel">The view model to inject into the view.</param>
        public UpdateView(UpdateViewModel viewModel)
            : base(viewModel, DataWindowMode.Custom)
        {
            // Creates CloseIcon, InstallUpdateButton and SkipButton from the XAML; every handler
            // below writes to one of them, so this call must come first.
            InitializeComponent();
        }

        private void WindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Valid only while the left button is pressed; the move loop runs until it is
            // released.
            DragMove();
        }

        private void CloseButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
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
            // The only handler here that shows Close normal.jpg.
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close normal.jpg",
                CloseIcon);
        }

        private void InstallUpdateButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The color string is turned into a brush by
            // StringBrushConverter.FromStringToBrushConvert and replaces the background outright,
            // without keeping the earlier one.
            InstallUpdateButton.Background = StringBrushConverter.FromStringToBrushConvert("#a1a4a6");
        }

        private void InstallUpdateButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            InstallUpdateButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }

        private void SkipButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            SkipButton.Background = StringBrushConverter.FromStringToBrushConvert("#a1a4a6");
        }

        private void SkipButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Uses the resting color, the same one the two OffHover handlers set, so release and
            // leave end alike.
            SkipButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }

        private void SkipButtonOnHover(object sender, System.Windows.Input.MouseEventArgs e)
        {
            SkipButton.Background = StringBrushConverter.FromStringToBrushConvert("#d6d6d6");
        }

        private void SkipButtonOffHover(object sender, System.Windows.Input.MouseEventArgs e)
        {
            SkipButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }

        private void InstallUpdateButtonOnHover(object sender, System.Windows.Input.MouseEventArgs e)
        {
            InstallUpdateButton.Background = StringBrushConverter.FromStringToBrushConvert("#d6d6d6");
        }

        private void InstallUpdateButtonOffHover(object sender, System.Windows.Input.MouseEventArgs e)
        {
            InstallUpdateButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }
        #endregion
    }
}
