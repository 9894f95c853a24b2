// Stand-in for DevExpress.Xpf.Grid: XAML namespace mapping.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]
