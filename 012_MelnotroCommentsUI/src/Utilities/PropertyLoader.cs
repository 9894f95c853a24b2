/*
 * Observable holder that starts loading its value as soon as it is constructed. It runs the
 * supplied task factory through AsyncTaskRunner, exposes the result through Value and shows the
 * load state through IsLoading.
 */
using System;
using System.Threading.Tasks;
using Melnotro.Controls.Wpf;

namespace Melnotro.Comments.UI.Utilities
{
    public class PropertyLoader<T> : NotifyPropertyChangedBase
    {
        private readonly Func<Task<T>> taskFactory;
        private T propertyValue;
        private bool isLoading;

        public PropertyLoader(Func<Task<T>> taskFactory)
        {
            this.taskFactory = taskFactory;
            Start();
        }

        public T Value
        {
            get => propertyValue;
            private set => Set(ref propertyValue, value);
        }

        public bool IsLoading
        {
            get => isLoading;
            set => Set(ref isLoading, value);
        }

        private void Start()
        {
            AsyncTaskRunner.RunAsync(CreateValue);
        }

        private async Task CreateValue()
        {
            IsLoading = true;
            try
            {
                Value = await taskFactory();
            }
            finally
            {
                IsLoading = false;
            }
        }
    }
}
