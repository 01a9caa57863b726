// Stands in for the Catel MVVM framework (Catel.MVVM.IViewModel and ViewModelBase), which no package registry here serves.
namespace Catel.MVVM
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;

    using Catel.Data;

    /// <summary>
    /// A view model, as the views and the UI visualizer see it.
    /// </summary>
    public interface IViewModel
    {
        bool IsClosed { get; }

        Task<bool> CloseViewModelAsync(bool? result);
    }

    /// <summary>
    /// A view model: a <see cref="ModelBase"/> whose [ViewModelToModel] properties follow the model
    /// held in their [Model] property, and which closes the view that shows it.
    /// </summary>
    public abstract class ViewModelBase : ModelBase, IViewModel
    {
        private static readonly Dictionary<Type, List<KeyValuePair<PropertyInfo, ViewModelToModelAttribute>>> Links =
            new Dictionary<Type, List<KeyValuePair<PropertyInfo, ViewModelToModelAttribute>>>();

        private readonly Dictionary<object, string> modelNames = new Dictionary<object, string>();

        private bool isReadingModel;

        private bool isInitialized;

        /// <summary>
        /// Links the models made as registered defaults.
        /// </summary>
        protected ViewModelBase()
        {
            foreach (var property in GetType().GetProperties().Where(p => p.IsDefined(typeof(ModelAttribute), true)))
            {
                var data = FindProperty(property.Name);
                if (data != null && GetValue(data.Name) != null)
                {
                    OnValueSet(data, null, GetValue(data.Name));
                }
            }
        }

        /// <summary>
        /// Raised once the view model is closed, with the result it was closed with; the window
        /// showing it closes.
        /// </summary>
        internal event EventHandler<bool?> ClosedWithResult;

        public bool IsClosed { get; private set; }

        /// <summary>
        /// Closes the view model: runs <see cref="CloseAsync"/>, then closes the window showing it
        /// with the result as its dialog result.
        /// </summary>
        public async Task<bool> CloseViewModelAsync(bool? result)
        {
            if (IsClosed)
            {
                return false;
            }

            IsClosed = true;
            await CloseAsync();
            ClosedWithResult?.Invoke(this, result);
            return true;
        }

        /// <summary>
        /// Runs once when the view showing the view model is loaded.
        /// </summary>
        protected virtual Task InitializeAsync()
        {
            return Task.CompletedTask;
        }

        protected virtual Task CloseAsync()
        {
            return Task.CompletedTask;
        }

        internal Task InitializeViewModelAsync()
        {
            if (isInitialized)
            {
                return Task.CompletedTask;
            }

            isInitialized = true;
            return InitializeAsync();
        }

        internal override void OnValueSet(PropertyData property, object oldValue, object newValue)
        {
            var links = GetLinks(GetType());
            var modelProperty = GetType().GetProperty(property.Name);
            if (modelProperty != null && modelProperty.IsDefined(typeof(ModelAttribute), true))
            {
                if (ReferenceEquals(oldValue, newValue))
                {
                    return;
                }

                var oldModel = oldValue as INotifyPropertyChanged;
                if (oldModel != null)
                {
                    oldModel.PropertyChanged -= OnModelPropertyChanged;
                    modelNames.Remove(oldModel);
                }

                var newModel = newValue as INotifyPropertyChanged;
                if (newModel != null)
                {
                    modelNames[newModel] = property.Name;
                    newModel.PropertyChanged += OnModelPropertyChanged;
                }

                if (newValue != null)
                {
                    foreach (var link in links.Where(l => l.Value.Model == property.Name))
                    {
                        var source = newValue.GetType().GetProperty(link.Value.Property ?? link.Key.Name);
                        ReadFromModel(link.Key.Name, source.GetValue(newValue));
                    }
                }

                return;
            }

            if (isReadingModel)
            {
                return;
            }

            foreach (var link in links.Where(l => l.Key.Name == property.Name))
            {
                var model = GetValue(link.Value.Model);
                if (model != null)
                {
                    model.GetType().GetProperty(link.Value.Property ?? link.Key.Name).SetValue(model, newValue);
                }
            }
        }

        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string modelName;
            if (!modelNames.TryGetValue(sender, out modelName))
            {
                return;
            }

            foreach (var link in GetLinks(GetType()).Where(l => l.Value.Model == modelName && (l.Value.Property ?? l.Key.Name) == e.PropertyName))
            {
                ReadFromModel(link.Key.Name, sender.GetType().GetProperty(e.PropertyName).GetValue(sender));
            }
        }

        private void ReadFromModel(string name, object value)
        {
            isReadingModel = true;
            try
            {
                SetValue(FindProperty(name), value);
            }
            finally
            {
                isReadingModel = false;
            }
        }

        private static List<KeyValuePair<PropertyInfo, ViewModelToModelAttribute>> GetLinks(Type type)
        {
            lock (Links)
            {
                List<KeyValuePair<PropertyInfo, ViewModelToModelAttribute>> links;
                if (!Links.TryGetValue(type, out links))
                {
                    links = type.GetProperties()
                        .Select(p => new KeyValuePair<PropertyInfo, ViewModelToModelAttribute>(p, p.GetCustomAttribute<ViewModelToModelAttribute>(true)))
                        .Where(l => l.Value != null)
                        .ToList();
                    Links[type] = links;
                }

                return links;
            }
        }
    }
}
