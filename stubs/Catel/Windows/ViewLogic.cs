// Stands in for the Catel MVVM framework (the naming convention between views and view models), which no package registry here serves.
namespace Catel.Windows
{
    using System;
    using System.Linq;

    /// <summary>
    /// Ns.ViewModels.XViewModel belongs to Ns.Views.XView, and Ns.ViewModels.MainWindowViewModel to
    /// Ns.Views.MainWindow; both are looked up in the assembly of the type given.
    /// </summary>
    internal static class ViewLogic
    {
        public static Type FindViewModelType(Type viewType)
        {
            string name = viewType.FullName.Replace(".Views.", ".ViewModels.");
            return new[] { name + "Model", name + "ViewModel" }
                .Select(n => viewType.Assembly.GetType(n))
                .FirstOrDefault(t => t != null);
        }

        public static Type FindViewType(Type viewModelType)
        {
            string name = viewModelType.FullName.Replace(".ViewModels.", ".Views.");
            if (!name.EndsWith("ViewModel"))
            {
                return null;
            }

            return new[] { name.Substring(0, name.Length - "Model".Length), name.Substring(0, name.Length - "ViewModel".Length) }
                .Select(n => viewModelType.Assembly.GetType(n))
                .FirstOrDefault(t => t != null);
        }
    }
}
