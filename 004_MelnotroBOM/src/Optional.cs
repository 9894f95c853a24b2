using System;
using System.ComponentModel;

namespace Melnotro.BOM
{
    /// <summary>
    /// A value that may be absent (e.g. an option section missing from an older document). Reading
    /// <see cref="Value"/> creates it, after which it is present.
    /// </summary>
    public sealed class Optional<T> : IOptional<T>, ICopyable<IOptional<T>>, INotifyPropertyChanged where T : class
    {
        private readonly Func<T> factory;
        private T value;

        public Optional(Func<T> factory)
        {
            this.factory = factory;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool HasValue => value != null;

        public T Value
        {
            get
            {
                if (value == null)
                {
                    value = factory();
                    if (value is INotifyPropertyChanged notifying)
                        notifying.PropertyChanged += OnValuePropertyChanged;
                    OnPropertyChanged(nameof(Value));
                }
                return value;
            }
        }

        /// <summary>Takes over the other's value (copied into this one's own value), or its absence.</summary>
        public void Assign(IOptional<T> other)
        {
            if (other.HasValue)
            {
                ((ICopyable<T>)Value).Assign(other.Value);
            }
            else if (value != null)
            {
                if (value is INotifyPropertyChanged notifying)
                    notifying.PropertyChanged -= OnValuePropertyChanged;
                value = null;
                OnPropertyChanged(nameof(Value));
            }
        }

        public void CopyFrom(IOptional<T> source)
        {
            Assign(source);
        }

        public void CopyTo(IOptional<T> destination)
        {
            destination.AsCopyable().Assign(this);
        }

        private void OnValuePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(Value));
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
