using System.Globalization;
using System.Windows.Data;

namespace Melnotro.Controls.Wpf
{
    /// <summary>
    /// An entry of the column chooser that also tells where the column's data comes from, shown as
    /// the icon the converter gives for the source.
    /// </summary>
    public class ColumnDisplayViewModelSourced<TSource> : ColumnDisplayViewModel
    {
        private readonly IValueConverter iconConverter;
        private TSource source;

        public ColumnDisplayViewModelSourced(IValueConverter iconConverter)
        {
            this.iconConverter = iconConverter;
        }

        public TSource Source
        {
            get => source;
            set
            {
                if (Set(ref source, value))
                    OnPropertyChanged(nameof(Icon));
            }
        }

        public object Icon => iconConverter?.Convert(Source, typeof(object), null, CultureInfo.CurrentCulture);
    }
}
