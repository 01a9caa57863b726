// Stands in for the Catel MVVM framework (Catel.Services.ILanguageService and LanguageService), which no package registry here serves.
// No WPF type is used here: the service also runs where WPF does not.
namespace Catel.Services
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Resources;

    using Catel.Services.Models;

    public interface ILanguageService
    {
        CultureInfo PreferredCulture { get; set; }

        void RegisterLanguageSource(LanguageResourceSource languageSource);

        string GetString(string resourceName);
    }

    /// <summary>
    /// Looks keys up in the registered .resx resources for <see cref="PreferredCulture"/>, falling
    /// back to the neutral resource.
    /// </summary>
    public class LanguageService : ILanguageService
    {
        private readonly List<LanguageResourceSource> sources = new List<LanguageResourceSource>();

        private readonly Dictionary<LanguageResourceSource, ResourceManager> resourceManagers = new Dictionary<LanguageResourceSource, ResourceManager>();

        public LanguageService()
        {
            PreferredCulture = CultureInfo.CurrentUICulture;
        }

        public CultureInfo PreferredCulture { get; set; }

        public void RegisterLanguageSource(LanguageResourceSource languageSource)
        {
            sources.Add(languageSource);
        }

        /// <summary>
        /// The text of the key in the last registered source that has it; the key itself when none
        /// has it (or a source's assembly or resource is not there).
        /// </summary>
        public string GetString(string resourceName)
        {
            for (int i = sources.Count - 1; i >= 0; i--)
            {
                try
                {
                    string value = GetResourceManager(sources[i]).GetString(resourceName, PreferredCulture);
                    if (value != null)
                    {
                        return value;
                    }
                }
                catch (FileNotFoundException)
                {
                }
                catch (MissingManifestResourceException)
                {
                }
            }

            return resourceName;
        }

        private ResourceManager GetResourceManager(LanguageResourceSource source)
        {
            ResourceManager resourceManager;
            if (!resourceManagers.TryGetValue(source, out resourceManager))
            {
                resourceManager = new ResourceManager(source.NamespaceName + "." + source.ResourceFileName,
                    Assembly.Load(new AssemblyName(source.AssemblyName)));
                resourceManagers[source] = resourceManager;
            }

            return resourceManager;
        }
    }
}
