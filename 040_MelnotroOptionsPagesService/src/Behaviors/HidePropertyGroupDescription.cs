/*
 * Pairs an optional primitive name with property names to hide; the params-only constructor passes
 * string.Empty as the primitive name.
 */
namespace Melnotro.OptionsPages.Service.Behaviors
{
	public class HidePropertyGroupDescription
	{
		public string[] PropertyNames { get; }

		public string Primitive { get; }

		public HidePropertyGroupDescription(params string[] propertyNames) : this(string.Empty, propertyNames) { }

		public HidePropertyGroupDescription(string primitive, string[] propertyNames)
		{
			PropertyNames = propertyNames;
			Primitive = primitive;
		}
	}
}
