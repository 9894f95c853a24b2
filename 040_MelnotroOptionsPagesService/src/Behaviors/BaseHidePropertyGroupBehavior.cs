/*
 * Works out which property names a view model hides: include groups keyed by the view model's
 * title or by the empty key, minus exclude groups keyed by the title. The constructor only stores
 * the arrays. The hide set is built on first use, then answers visibility queries and drives the
 * initial pass, which updates the visibility of each hidden name.
 */
using Melnotro.Designer.InteractiveProperties.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.OptionsPages.Service.Behaviors
{
    public class BaseHidePropertyGroupBehavior : BaseBehavior
    {
        private HidePropertyGroupDescription[] hidePropertyGroupDescriptions;
        private HidePropertyGroupDescription[] excludeHidePropertyGroupDescriptions;
        private Lazy<HashSet<string>> PropertiesToHide { get; }
        public BaseHidePropertyGroupBehavior(BaseViewModel viewModel, params HidePropertyGroupDescription[] hideProperties)
            : this(viewModel, hideProperties, new HidePropertyGroupDescription[0])
        { }
        public BaseHidePropertyGroupBehavior(BaseViewModel viewModel, HidePropertyGroupDescription[] hideProperties, HidePropertyGroupDescription[] excludes) : base(viewModel)
        {
            hidePropertyGroupDescriptions = hideProperties;
            excludeHidePropertyGroupDescriptions = excludes;
            // Built on first use, so ViewModel.Title is read then rather than in the constructor;
            // the set also merges names listed under both keys.
            PropertiesToHide = new Lazy<HashSet<string>>(() =>
            new HashSet<string>(GetPropertiesToHide()));
        }

        #region Private Methods
        private IEnumerable<string> GetPropertiesToHide()
        {
            // ToDictionary throws if two descriptions share a Primitive, so each key may appear
            // only once per array.
            Dictionary<string, HashSet<string>> propertyPrimitiveIncludes = hidePropertyGroupDescriptions
                .ToDictionary(p => p.Primitive,
                              p => new HashSet<string>(p.PropertyNames));
            Dictionary<string, HashSet<string>> propertyPrimitivesExcludes = excludeHidePropertyGroupDescriptions
                .ToDictionary(p => p.Primitive,
                              p => new HashSet<string>(p.PropertyNames));
            // Title groups are read first, then the empty key, which applies to any title;
            // exclusions are looked up by title only. For example, title "Line" with includes
            // Line:[A,B] and "":[C] and excludes Line:[B] yields A and C.
            var propertyKeys = new string[] { ViewModel.Title, string.Empty };
            foreach (string propertyKey in propertyKeys)
            {
                if (propertyPrimitiveIncludes.ContainsKey(propertyKey))
                {
                    foreach (string propertyName in propertyPrimitiveIncludes[propertyKey])
                    {
                        if (!propertyPrimitivesExcludes.ContainsKey(ViewModel.Title) || !propertyPrimitivesExcludes[ViewModel.Title].Contains(propertyName))
                        {
                            yield return propertyName;
                        }
                    }
                }
            }
        }
        #endregion

        public override bool GetPropertyVisible(string propertyName)
        {
            return !PropertiesToHide.Value.Contains(propertyName);
        }

        public override void SetInitialState()
        {
            foreach (string propertyName in PropertiesToHide.Value)
            {
                UpdatePropertyVisible(propertyName);
            }
        }

    }
}
