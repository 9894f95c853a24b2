/*
 * Wraps a possibly null layer as an impedance reference choice, exposing its name and id for
 * binding.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class ImpedanceRefLayerViewModel : INotifyPropertyChanged
    {
        //======================================================================
        public ImpedanceRefLayerViewModel(ILayer layer)
        {
            Layer = layer;
        }

        //======================================================================
        public ILayer Layer { get; }
        /// <summary>
        /// A null layer shows as "None", so one wrapper can stand for having no reference.
        /// </summary>
        public String DisplayName => Layer?.DisplayName ?? "None";
        /// <summary>
        /// Null when no layer is wrapped.
        /// </summary>
        public Guid? Id           => Layer?.Id;

        //======================================================================
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// If the name is omitted, the calling member's name is used.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] String propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
