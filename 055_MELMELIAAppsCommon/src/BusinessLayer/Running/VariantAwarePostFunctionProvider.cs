/*
 * Extends PostFunctionProvider so that, in projects with variants, the post-function and
 * post-testing profiles come from per-variant mappings keyed by the current variant name. When no
 * variant name is set, the root variant name is used. A function runs only if the base provider
 * allows it and, when variants exist, the current variant has a mapping entry. Projects without
 * variants keep the base profile settings.
 */
using System.Linq;
using Autofac;

using MELMELIA.AppsCommon.BusinessLayer.Variants;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Variants;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
    [Lifetime(Lifetime.LifetimeScope, LifetimeScope.Project)]
    public class VariantAwarePostFunctionProvider : PostFunctionProvider
    {
        private readonly IVariantProjectManager m_variantManager;

        private bool AnyVariants => m_preamble.Variants.Any();

        public VariantAwarePostFunctionProvider(Project preamble, IVariantProjectManager variantManager)
            : base(preamble)
        {
            m_variantManager = variantManager;
        }

        public override bool ShouldRunPostFunction => base.ShouldRunPostFunction && ShouldRunInCurrentVariant(Config.PostFunctionVariantProfiles);
        public override bool ShouldRunPostTestingFunction => base.ShouldRunPostTestingFunction && ShouldRunInCurrentVariant(Config.PostTestingVariantProfiles);

        public override PostFunctionFunction PostFunction
        {
            get
            {
                // With variants, a missing mapping entry passes a null profile name to
                // GetPostFunction, and ShouldRunPostFunction is false in that case.
                var profileName = AnyVariants
                    ? GetCurrentVariantProfile(Config.PostFunctionVariantProfiles)
                    : Config.PostFunctionProfile;
                return GetPostFunction(profileName);
            }
        }
        public override PostTestingFunction PostTestingFunction
        {
            get
            {
                var profileName = AnyVariants
                    ? GetCurrentVariantProfile(Config.PostTestingVariantProfiles)
                    : Config.PostTestingProfile;
                return GetPostTestingFunction(profileName);
            }
        }

        private bool ShouldRunInCurrentVariant(VariantProfileMapping mapping)
            => !AnyVariants || GetCurrentVariantProfile(mapping) != null;

        private string GetCurrentVariantProfile(VariantProfileMapping mapping)
        {
            var currentVariantName = m_variantManager.CurrentVariantName ?? Variant.RootVariantName;
            // A null mapping and an absent key both yield null, as with current variant 'B' when
            // only 'A' is mapped.
            if (mapping?.TryGetValue(currentVariantName, out var profileName) == true)
                return profileName;

            return null;
        }
    }
}
