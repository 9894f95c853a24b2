/*
 * One available stack-up template: its location, category, display name, and its default and
 * printed flags.
 */
namespace Melnotro.LayerStackManager
{
    using System;

    public interface IStackupTemplate
    {
        Uri Uri { get; }
        string Category { get; }
        string DisplayName { get; }
        Boolean IsDefault { get; }

        Boolean IsPrinted { get; } 
    }
}
