// Stands in for the Catel MVVM framework (its XAML namespaces), which no package registry here serves.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://catel.codeplex.com", "Catel.Windows")]
[assembly: XmlnsDefinition("http://catel.codeplex.com", "Catel.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.catelproject.com", "Catel.Windows")]
[assembly: XmlnsDefinition("http://schemas.catelproject.com", "Catel.Windows.Controls")]
