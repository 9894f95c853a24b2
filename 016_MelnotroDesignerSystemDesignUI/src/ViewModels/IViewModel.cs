/*
 * Base view-model contract: initialized with untyped options, returns an untyped result, and
 * reports an expected Type.
 */
using System;

namespace Melnotro.Designer.SystemDesign.UI.ViewModels
{
    public interface IViewModel
    {
        void Initialize(object options);

        Type ExpectedType { get; }

        object GetResult();
    }
}
