using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.PropertySets;
using Melnotro.Infrastructure.Commands.Types;
using Melnotro.Infrastructure.ObjectPropertyAccession;

namespace Melnotro.Designer.SystemDesign.Commands.PropertyCommands
{
    /// <summary>Builds the undoable property commands of the editor.</summary>
    [Export(typeof(IPropertyCommandService))]
    public class PropertyCommandService : IPropertyCommandService
    {
        public ICommand GetCommand<TObject, TProperty>(TObject obj, TProperty value, Expression<Func<TObject, TProperty>> projection, bool isUndoable, OperationTag tag = null)
        {
            if (obj == null)
                return null;
            var accessor = new PropertyAccessor<TObject, TProperty>(projection);
            if (EqualityComparer<TProperty>.Default.Equals(accessor.GetValue(obj), value))
                return null;
            return new PropertyChangeCommand<TObject, TProperty>(obj, accessor, value, isUndoable, tag);
        }

        /// <summary>An undoable command setting the property, or null when it already has the value.</summary>
        public ICommand GetCommand<TObject, TProperty>(TObject obj, TProperty value, Expression<Func<TObject, TProperty>> projection)
            => GetCommand(obj, value, projection, isUndoable: true);

        /// <summary>An undoable command setting the property, or null when it already has the value.</summary>
        public ICommand GetCommand<TObject, TProperty>(TObject obj, TProperty value, Expression<Func<TObject, TProperty>> projection, bool skipIfPropertyValuesAreSame)
            => GetCommand(obj, value, projection, isUndoable: true);

        public IEnumerable<ICommand> GetCommands(object item, IPropertySet state) => state.GetPropertyChangeCommands(item, this);

        public bool SetProperty<TObject, TProperty>(TObject obj, TProperty value, Expression<Func<TObject, TProperty>> projection, ICommandContext commandContext)
        {
            var command = GetCommand(obj, value, projection, true);
            if (command == null)
                return false;
            commandContext.Execute(command);
            return true;
        }
    }
}
