// Stand-in for Prism's XAML namespace: prism:PrismApplication, prism:ViewModelLocator, prism:RegionManager.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Unity")]
[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Mvvm")]
[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Navigation.Regions")]
