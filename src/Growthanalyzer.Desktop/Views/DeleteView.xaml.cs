#region Using Directives
using Growthanalyzer.Converters;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Catel.Windows;
#endregion

namespace Growthanalyzer.Desktop.Views
{
    /// <summary>
    /// 删除界面
    /// </summary>
    public partial class DeleteView : DataWindow
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteView"/> class.
        /// </summary>
        public DeleteView() : this(null) { }

        /// <summary>
        /// Custom mode hands the window chrome to this view, which is why it supplies its own close
        /// icon and dragging.
        /// </summary>
        public DeleteView(ViewModels.DeleteViewModel viewModel)
            : base(viewModel, DataWindowMode.Custom)
        {
            InitializeComponent();
            // The timer ticks on the dispatcher thread until the window closes, which stops it, so
            // a closed window neither polls nor stays alive through it.
            var dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += DispatcherTimerTick;
            // 50 milliseconds, i.e. about 20 checks per second.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
            dispatcherTimer.Start();
            Closed += (sender, e) => dispatcherTimer.Stop();
        }

        /// <summary>
        /// DispatcherTiemr响应函数 判断删除数据库方法是否被调用
        /// </summary>
        /// <param name="sender">监听对象</param>
        /// <param name="e">事件参数</param>
        void DispatcherTimerTick(object sender, EventArgs e)
        {
            // Polled every 50 ms instead of subscribing to an event, so the answer is picked up on
            // the next tick after some other code writes
            // Application.Current.Properties["DeleteMessage"]; ViewModel is null when the view was
            // built with no view model, and then nothing happens.
            ViewModels.DeleteViewModel viewModel = ViewModel as ViewModels.DeleteViewModel;
            /*如果不是空的，而且DeleteMessage参数被赋值了*/
            if (viewModel != null && Application.Current.Properties["DeleteMessage"] != null)
            {
                /*点击了确定按钮*/
                if (Application.Current.Properties["DeleteMessage"].ToString() == "Yes")
                {
                    // Only the exact string "Yes" deletes and closes; any other non-null value is
                    // cleared without action, so the window stays open for another answer.
                    viewModel.DeleteTheOldDatabase();
                    /*删除完毕退出*/
                    viewModel.CloseViewModelAsync(true);
                }
                /*置空后继续判断*/
                Application.Current.Properties["DeleteMessage"] = null;
            }
        }

        #endregion

        #region Methods
        #region 标题栏及Icon
        /// <summary>
        /// 关闭鼠标左键抬起响应函数
        /// </summary>
        /// <param name="sender">监听对象</param>
        /// <param name="e">事件参数</param>
        private void CloseButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            // On release the pointer is still over the button, so the icon returns to the hover
            // state rather than normal.
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close hover.jpg",
                CloseIcon);
        }

        /// <summary>
        /// 关闭鼠标左键按下响应函数
        /// </summary>
        /// <param name="sender">监听对象</param>
        /// <param name="e">事件参数</param>
        private void CloseButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Preview events are used so the image changes before the button's own click handling
            // marks the mouse events as handled.
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close click.jpg",
                CloseIcon);
        }

        /// <summary>
        /// 关闭鼠标悬停响应函数
        /// </summary>
        /// <param name="sender">监听对象</param>
        /// <param name="e">事件参数</param>
        private void CloseButtonOnHover(object sender, MouseEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close hover.jpg",
                CloseIcon);
        }

        /// <summary>
        /// 关闭鼠标离开响应函数
        /// </summary>
        /// <param name="sender">监听对象</param>
        /// <param name="e">事件参数</param>
        private void CloseButtonOffHover(object sender, MouseEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close normal.jpg",
                CloseIcon);
        }
        #endregion

        #region 删除部分方法
        /// <summary>
        /// 删除鼠标左键抬起响应函数
        /// </summary>
        /// <param name="sender">监听对象</param>
        /// <param name="e">事件参数</param>
        private void ChooseButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Release restores the resting colour, matching what leaving the button sets.
            ChooseDatabaseButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }

        /// <summary>
        /// 删除鼠标左键按下响应函数
        /// </summary>
        /// <param name="sender">监听对象</param>
        /// <param name="e">事件参数</param>
        private void ChooseButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            ChooseDatabaseButton.Background = StringBrushConverter.FromStringToBrushConvert("#a1a4a6");
        }

        /// <summary>
        /// 窗口拖动事件响应函数
        /// </summary>
        /// <param name="sender">监听对象</param>
        /// <param name="e">事件参数</param>
        private void WindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove only works while the left button is held, so it is wired to
            // MouseLeftButtonDown of the title bar.
            DragMove();
        }

        /// <summary>
        /// 删除鼠标悬停响应函数
        /// </summary>
        /// <param name="sender">监听对象</param>
        /// <param name="e">事件参数</param>
        private void ChooseButtonOnHover(object sender, MouseEventArgs e)
        {
            ChooseDatabaseButton.Background = StringBrushConverter.FromStringToBrushConvert("#d6d6d6");
        }

        /// <summary>
        /// 删除鼠标离开响应函数
        /// </summary>
        /// <param name="sender">监听对象</param>
        /// <param name="e">事件参数</param>
        private void ChooseButtonOffHover(object sender, MouseEventArgs e)
        {
            ChooseDatabaseButton.Background = StringBrushConverter.FromStringToBrushConvert("#edece8");
        }
        #endregion
        #endregion
    }
}
