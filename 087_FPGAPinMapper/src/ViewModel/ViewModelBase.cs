/*
 * Common base for view models, adding nothing to ObservableObject.
 */
using DevExpress.Mvvm;

namespace FPGA.PinMapper.ViewModel
{
    public class ViewModelBase : ObservableObject
    {
    }
}
