// Stands in for the Catel MVVM framework (Catel.Services.Models.LanguageResourceSource), which no package registry here serves.
namespace Catel.Services.Models
{
    /// <summary>
    /// A .resx resource: the assembly (by name) that holds it, its namespace and its file name.
    /// </summary>
    public class LanguageResourceSource
    {
        public LanguageResourceSource(string assemblyName, string namespaceName, string resourceFileName)
        {
            AssemblyName = assemblyName;
            NamespaceName = namespaceName;
            ResourceFileName = resourceFileName;
        }

        public string AssemblyName { get; private set; }

        public string NamespaceName { get; private set; }

        public string ResourceFileName { get; private set; }
    }
}
