using System;
using System.Linq.Expressions;
using Infrastructure.Messaging.Interfaces;
using Melnotro.Designer.SystemDesign.UI.ViewModels;
using System.ComponentModel; 

namespace Melnotro.Designer.SystemDesign.UI.ViewModels.PrimitiveDefaults
{
    /// <summary>
    /// View model for one property with a specific object sender
    /// </summary>
    /// <typeparam name="TProperty">Type of property, to display in UI</typeparam>
    /// <typeparam name="TSource"> Object, whose property we are modifying</typeparam>
    public abstract partial class PrimitiveDefaultPropertyViewModel<TProperty, TSource> : ViewModelBase, IEditableObject
    {
        /// <summary>
        /// Gets the data model for the property.
        /// </summary>
        protected TSource DataModel { get; }

        /// <summary>
        /// Getter of the property
        /// </summary>
        Func<TSource, TProperty> getter;

        /// <summary>
        /// Setter of the property
        /// </summary>
        Action<TSource, TProperty> setter;

        /// <summary>
        /// Initializes the value property getter and setter.
        /// </summary>
        /// <param name="expression">Expression, that points to the value
        /// as lambda is passed e.g. x => x.pattern</param>
         private void InitGetterAndSetter(Expression<Func<TSource, TProperty>> expression)
        {
            // Getter initialization
            getter = expression.Compile();

            // Setter initialization
            var body = (MemberExpression)expression.Body;
            // The setter is built by reusing the getter's member access as the target of an
            // assignment. The lambda body must therefore be a plain field or property access such
            // as x => x.Pattern; any other shape makes the cast throw InvalidCastException.
            var val = Expression.Parameter(typeof(TProperty), "value");
            Expression<Action<TSource, TProperty>> setExpr = Expression.Lambda<Action<TSource, TProperty>>(
                Expression.Assign(body, val), expression.Parameters[0], val);
            setter = setExpr.Compile();
        }

        /// <summary>
        /// Value before editing
        /// </summary>
        TProperty oldValue;

        /// <summary>
        /// Constructor of the class PrimitiveDefaultPropertyViewModel
        /// </summary>
        /// <param name="label">Property Label</param>
        /// <param name="group">Property Group</param>
        /// <param name="dataModel">Sender, whose properties are used in viewmodel</param>
        /// <param name="expression">Expression which points to specific property value in sender - used for manipulation, e.g. x => x.Label</param>
        protected PrimitiveDefaultPropertyViewModel(string label, string group, TSource dataModel, Expression<Func<TSource,TProperty>> expression)
        {
            Label = label;
            Group = group;
            DataModel = dataModel;
            // The getter and setter must be ready before Value is read.
            InitGetterAndSetter(expression);
        }

        /// <summary>
        /// Label for the property
        /// </summary>
        public string Label { get;}

        /// <summary>
        /// Exact group by which are properties divided to different levels of hierarchy
        /// Each group is a TreeViewItem
        /// </summary>
        public string Group { get; }

        /// <summary>
        /// Value of property with getter and setter for source cent
        /// </summary>
        public TProperty Value
        { get
            {
                return getter.Invoke(DataModel);
            }
          set
            {
                // A null current value always counts as a change, even when null is assigned, so
                // IsModified gets set in that case.
                if (Value != null && Value.Equals(value))
                {
                    return;
                }
                // Stays true until CancelEdit; nothing here resets it after a save.
                IsModified = true;
                setter.Invoke(DataModel, value);
                OnPropertyChanged(nameof(Value));
                
            }
        }

        /// <summary>
        /// Saves the actual value as backup for Cancel Edit function
        /// </summary>
        public void BeginEdit()
        {
            // Only one backup is kept, so calling BeginEdit again replaces the value that
            // CancelEdit restores.
            oldValue = getter.Invoke(DataModel);
        }

        /// <summary>
        /// Undo all changes made since last BeginEdit()
        /// </summary>
        public void CancelEdit()
        {
            // Restores through the setter directly, so Value raises no change notification here
            // and bindings keep showing the old text until something refreshes them. Without a
            // prior BeginEdit this writes the default value of TProperty.
            setter.Invoke(DataModel, oldValue);
            IsModified = false;
        }
    }
}
