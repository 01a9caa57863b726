// Stands in for the Catel MVVM framework (Catel.MVVM [Model] and [ViewModelToModel]), which no package registry here serves.
namespace Catel.MVVM
{
    using System;

    /// <summary>
    /// Marks a view model property as holding a model.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ModelAttribute : Attribute
    {
    }

    /// <summary>
    /// Links a view model property to the property of the same name (or the given one) of the
    /// model held in the named [Model] property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ViewModelToModelAttribute : Attribute
    {
        public ViewModelToModelAttribute(string model, string property = null)
        {
            Model = model;
            Property = property;
        }

        public string Model { get; private set; }

        public string Property { get; private set; }
    }
}
