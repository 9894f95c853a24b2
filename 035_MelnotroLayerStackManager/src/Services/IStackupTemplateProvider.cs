/*
 * Supplies the available stack-up templates, as exposed by a technology component's
 * StackupTemplateProvider.
 */
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Melnotro.LayerStackManager.Services
{
    public interface IStackupTemplateProvider
    {
        IEnumerable<IStackupTemplate> GetStackupTemplates();
    }
}
