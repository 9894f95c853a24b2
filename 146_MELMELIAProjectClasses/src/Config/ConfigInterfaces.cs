using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Errors;

#nullable enable

namespace MELMELIA.ProjectClasses.Config
{
    /// <summary>Visits each variable of a configuration by the kind of its type.</summary>
    public interface IVariableListVisitor
    {
        void VisitBoolean(Variable variable);
        void VisitFileName(Variable variable);
        void VisitInteger(Variable variable);
        void VisitIntegerEnum(Variable variable, IntegerEnumVariableType type);
        void VisitString(Variable variable);
        void VisitStringEnum(Variable variable, StringEnumVariableType type);
    }

    /// <summary>The configuration values of a board's devices, read only.</summary>
    public interface IReadOnlyConfigValueCollection : IEnumerable<ConfigValue>
    {
        bool IsEmpty { get; }
        IEnumerable<ConfigValue> this[string reference] { get; }
        bool Contains(ConfigValue value);
        Error? CheckDevice(DeviceDescriptor device);
    }
}
