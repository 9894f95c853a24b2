using AutoMapper;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping
{
    /// <summary>
    /// What the resolvers of this folder read while one member is mapped: the source object, the
    /// destination member's name and the mapping context (options items).
    /// </summary>
    public class ResolutionResult
    {
        public ResolutionResult(object value, string memberName, ResolutionContext context)
        {
            Value = value;
            MemberName = memberName;
            Context = context;
        }

        public object Value { get; }

        public string MemberName { get; }

        public ResolutionContext Context { get; }

        /// <summary>
        /// The resolved value for the same member and context.
        /// </summary>
        public ResolutionResult New(object value)
        {
            return new ResolutionResult(value, MemberName, Context);
        }
    }
}
