// Stands in for the Catel MVVM framework (Catel.Data field validation), which no package registry here serves.
namespace Catel.Data
{
    /// <summary>
    /// The outcome of validating one field.
    /// </summary>
    public interface IFieldValidationResult
    {
        string PropertyName { get; }

        string Message { get; }
    }

    /// <summary>
    /// A field error, made by <see cref="CreateError"/>.
    /// </summary>
    public class FieldValidationResult : IFieldValidationResult
    {
        private FieldValidationResult(string propertyName, string message)
        {
            PropertyName = propertyName;
            Message = message;
        }

        public string PropertyName { get; private set; }

        public string Message { get; private set; }

        public static FieldValidationResult CreateError(PropertyData property, string message)
        {
            return new FieldValidationResult(property.Name, message);
        }
    }
}
