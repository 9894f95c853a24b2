using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melnotro.Controls.Wpf;
using SimModel.Models;

namespace SimModel.Models.Parameters
{
    /// <summary>One row of the parameter grid; a changed value revalidates the model unless validation is suppressed.</summary>
    public class ParameterModel : NotifyPropertyChangedBase
    {
        private readonly IImplementationDataSource dataSource;
        private string value = string.Empty;
        private bool showInComponent;

        public ParameterModel(IImplementationDataSource dataSource)
        {
            this.dataSource = dataSource;
        }

        public bool SuppressValidate { get; set; }
        public string Name { get; set; }
        public string InitialValue { get; set; } = string.Empty;
        public ParameterModelType Type { get; set; }

        public string Value
        {
            get => value;
            set
            {
                if (!Set(ref this.value, value ?? string.Empty))
                    return;
                OnPropertyChanged(nameof(IsValueChanged));
                if (!SuppressValidate)
                    dataSource?.ValidateModel();
            }
        }

        public bool ShowInComponent
        {
            get => showInComponent;
            set => Set(ref showInComponent, value);
        }

        /// <summary>True once the value differs from the one the model gave.</summary>
        public bool IsValueChanged => !string.Equals(Value?.Trim(), InitialValue?.Trim(), StringComparison.Ordinal);
    }

    /// <summary>A check box of the parameter filter: shows or hides one group of parameters.</summary>
    public class ParameterGroupItem : NotifyPropertyChangedBase
    {
        private bool isChecked;

        public ParameterGroupItem(string name, bool isChecked)
        {
            Name = name;
            this.isChecked = isChecked;
        }

        public string Name { get; }

        public bool IsChecked
        {
            get => isChecked;
            set => Set(ref isChecked, value);
        }
    }

    /// <summary>The "all parameters" check box over the groups: checked when all are, setting it sets them all.</summary>
    public class AllParametersGroupItem : NotifyPropertyChangedBase
    {
        private readonly List<ParameterGroupItem> children = new List<ParameterGroupItem>();

        public IReadOnlyList<ParameterGroupItem> Children => children;

        public bool? IsChecked
        {
            get
            {
                if (children.TrueForAll(c => c.IsChecked)) return true;
                if (children.TrueForAll(c => !c.IsChecked)) return false;
                return null;
            }
            set
            {
                if (!value.HasValue) return;
                children.ForEach(c => c.IsChecked = value.Value);
            }
        }

        public void AddChild(ParameterGroupItem child)
        {
            children.Add(child);
            child.PropertyChanged += (s, e) => OnPropertyChanged(nameof(IsChecked));
        }
    }
}

namespace SimModel.Models.Parts
{
    /// <summary>One schematic pin and the model pin it is mapped to.</summary>
    public class PinModel : NotifyPropertyChangedBase
    {
        private string modelPin;

        public PinModel(string schPin, string modelPin)
        {
            SchPin = schPin;
            this.modelPin = modelPin;
        }

        public string SchPin { get; }

        public ObservableCollection<string> AvailablePinNames { get; } = new ObservableCollection<string>();

        /// <summary>Run when the user maps the pin to another model pin.</summary>
        public Action ModelPinChanged { get; set; }

        public string ModelPin
        {
            get => modelPin;
            set
            {
                if (Set(ref modelPin, value))
                    ModelPinChanged?.Invoke();
            }
        }
    }
}
