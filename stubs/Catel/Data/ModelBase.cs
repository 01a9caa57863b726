// Stands in for the Catel MVVM framework (Catel.Data.ModelBase), which no package registry here serves.
namespace Catel.Data
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;

    /// <summary>
    /// A model whose properties are registered as static <see cref="PropertyData"/> fields and kept
    /// in a per-instance store. Each set raises PropertyChanged under the registered name (when the
    /// value changes) and runs <see cref="ValidateFields"/>.
    /// </summary>
    public abstract class ModelBase : INotifyPropertyChanged, IDataErrorInfo
    {
        private static readonly Dictionary<Type, List<PropertyData>> RegisteredProperties = new Dictionary<Type, List<PropertyData>>();

        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private List<IFieldValidationResult> fieldValidationResults = new List<IFieldValidationResult>();

        private bool isValidating;

        /// <summary>
        /// Makes the defaults of the registered properties for this instance, before the derived
        /// constructor body runs.
        /// </summary>
        protected ModelBase()
        {
            foreach (var property in GetRegisteredProperties(GetType()))
            {
                if (property.CreateDefaultValue != null)
                {
                    values[property.Name] = property.CreateDefaultValue();
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Registers a property. The handler, if given, is called after each change of the value;
        /// the serialization and backup flags have no meaning here.
        /// </summary>
        public static PropertyData RegisterProperty(string name, Type type, Func<object> createDefaultValue = null,
            EventHandler<PropertyChangedEventArgs> propertyChangedEventHandler = null, bool includeInSerialization = true,
            bool includeInBackup = true, bool setParent = true)
        {
            return new PropertyData(name, type, createDefaultValue, propertyChangedEventHandler);
        }

        /// <summary>
        /// Registers a property named after the member the expression reads.
        /// </summary>
        public static PropertyData RegisterProperty<TModel, TValue>(Expression<Func<TModel, TValue>> propertyExpression)
        {
            return RegisterProperty(((MemberExpression)propertyExpression.Body).Member.Name, typeof(TValue));
        }

        protected T GetValue<T>(PropertyData property)
        {
            object value;
            if (values.TryGetValue(property.Name, out value) && value is T)
            {
                return (T)value;
            }

            return default(T);
        }

        protected void SetValue(PropertyData property, object value)
        {
            object oldValue;
            values.TryGetValue(property.Name, out oldValue);
            bool changed = !Equals(oldValue, value);
            values[property.Name] = value;
            if (changed)
            {
                var args = new PropertyChangedEventArgs(property.Name);
                PropertyChanged?.Invoke(this, args);
                property.PropertyChangedEventHandler?.Invoke(this, args);
            }

            OnValueSet(property, oldValue, value);
            Validate();
        }

        /// <summary>
        /// Adds the errors of the fields to the list; run after each set.
        /// </summary>
        protected virtual void ValidateFields(List<IFieldValidationResult> validationResults)
        {
        }

        internal virtual void OnValueSet(PropertyData property, object oldValue, object newValue)
        {
        }

        internal PropertyData FindProperty(string name)
        {
            return GetRegisteredProperties(GetType()).FirstOrDefault(p => p.Name == name);
        }

        internal object GetValue(string name)
        {
            object value;
            values.TryGetValue(name, out value);
            return value;
        }

        string IDataErrorInfo.Error
        {
            get { return string.Join(Environment.NewLine, fieldValidationResults.Select(r => r.Message)); }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                var result = fieldValidationResults.FirstOrDefault(r => r.PropertyName == columnName);
                return result != null ? result.Message : string.Empty;
            }
        }

        private void Validate()
        {
            // Validation may set properties itself (Database sets IsOk); those sets do not start it
            // again.
            if (isValidating)
            {
                return;
            }

            isValidating = true;
            try
            {
                var results = new List<IFieldValidationResult>();
                ValidateFields(results);
                fieldValidationResults = results;
            }
            finally
            {
                isValidating = false;
            }
        }

        private static List<PropertyData> GetRegisteredProperties(Type type)
        {
            lock (RegisteredProperties)
            {
                List<PropertyData> properties;
                if (!RegisteredProperties.TryGetValue(type, out properties))
                {
                    properties = new List<PropertyData>();
                    for (var current = type; current != null && current != typeof(ModelBase); current = current.BaseType)
                    {
                        properties.AddRange(current.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                            .Where(f => f.FieldType == typeof(PropertyData))
                            .Select(f => (PropertyData)f.GetValue(null))
                            .Where(p => p != null));
                    }

                    RegisteredProperties[type] = properties;
                }

                return properties;
            }
        }
    }
}
