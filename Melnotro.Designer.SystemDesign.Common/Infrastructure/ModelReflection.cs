using System;
using System.Linq.Expressions;
using Melnotro.Designer.SystemDesign.Common.Infrastructure.Models;

namespace Infrastructure.ModelReflection.Implementation
{
    public static class NotifyPropertyChangedExtensions
    {
        /// <summary>Raises PropertyChanged for the property the expression reads, e.g. () => Name.</summary>
        public static void NotifyPropertyChanged<T>(this ObservableObject source, Expression<Func<T>> property)
        {
            var member = (MemberExpression)property.Body;
            source.OnPropertyChanged(member.Member.Name);
        }
    }
}
