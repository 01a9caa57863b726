// Stands in for the Catel MVVM framework (Catel.Data.PropertyData), which no package registry here serves.
namespace Catel.Data
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// A property registered on a <see cref="ModelBase"/>: its name, type and default factory.
    /// </summary>
    public class PropertyData
    {
        internal PropertyData(string name, Type type, Func<object> createDefaultValue, EventHandler<PropertyChangedEventArgs> propertyChangedEventHandler)
        {
            Name = name;
            Type = type;
            CreateDefaultValue = createDefaultValue;
            PropertyChangedEventHandler = propertyChangedEventHandler;
        }

        /// <summary>
        /// The registered name, under which changes are notified.
        /// </summary>
        public string Name { get; private set; }

        public Type Type { get; private set; }

        internal Func<object> CreateDefaultValue { get; private set; }

        internal EventHandler<PropertyChangedEventArgs> PropertyChangedEventHandler { get; private set; }
    }
}
