/*
 * Pairs a text value with a brush so a grid cell can show the text beside a colour mark. Sorting
 * and ToString use only the text.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;

// ReSharper disable once CheckNamespace
namespace FPGA.PinMapper.WpfView
{
    public class ColorMarkedValue : INotifyPropertyChanged, IComparable
    {
        public ColorMarkedValue(string text, Brush brush)
        {
            this.Text = text;
            this.Brush = brush;
        }

        public string Text { get; }

        public Brush Brush { get; }

        public override string ToString()
        {
            return this.Text;
        }

        /// <summary>
        /// Any object that is not a ColorMarkedValue, including null, compares as equal (0).
        /// Otherwise the texts are compared with culture-sensitive ordering.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (!(obj is ColorMarkedValue value))
            {
                return 0;
            }

            return String.Compare(this.Text, value.Text);
        }

        /// <summary>
        /// The accessors discard handlers, so this event is never raised. Both properties are
        /// read-only and set once in the constructor.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { }
            remove { }
        }
    }
}
