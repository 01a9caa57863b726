using Catel.Data;
using Catel.MVVM;
using System;
using System.Threading.Tasks;

namespace Growthanalyzer.Desktop.ViewModels
{
    public class AboutUsViewModel : ViewModelBase
    {
        public AboutUsViewModel() : base()
        {
            // The year comes from the clock once, at construction, so a window that stays open
            // past a year change keeps the earlier year.
            Copyright = "© " + DateTime.Now.Year + " Northwind Labs. All Rights reserved.";
        }

        /// <summary>
        /// Register the Copyright property so it is known in the class.
        /// </summary>
        public readonly static PropertyData CopyrightProperty = RegisterProperty("Copyright", typeof(string));

        public string Copyright
        {
            get { return GetValue<string>(CopyrightProperty); }
            set { SetValue(CopyrightProperty, value); }
        }

        public Command CloseTheWindow
        {
            // Each read of this property builds a new Command. The lambda passes true to
            // CloseViewModelAsync and does not await it.
            get { return new Command(() => { CloseViewModelAsync(true); }); }
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
        }

        protected override async Task CloseAsync()
        {
            await base.CloseAsync();
        }
    }
}
