// Stand-in for DevExpress.Mvvm: the command with a typed parameter.
using System.Windows.Input;

namespace DevExpress.Mvvm
{
    public interface ICommand<T> : ICommand
    {
        bool CanExecute(T param);
        void Execute(T param);
    }
}
