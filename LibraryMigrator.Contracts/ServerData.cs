using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rt_EDMS;

namespace LibraryMigrator.Contracts
{
    /// <summary>
    /// Which licensed vault features the signed-in user may use.
    /// </summary>
    public class FeatureAllowance
    {
        public static readonly FeatureAllowance Empty = new FeatureAllowance(false, false, false);

        public FeatureAllowance(bool componentTemplates, bool lifecycle, bool revisionNamingSchemes)
        {
            ComponentTemplates = componentTemplates;
            Lifecycle = lifecycle;
            RevisionNamingSchemes = revisionNamingSchemes;
        }

        public bool ComponentTemplates { get; }

        public bool Lifecycle { get; }

        public bool RevisionNamingSchemes { get; }

        /// <summary>
        /// Typed parameters come with component templates.
        /// </summary>
        public bool ParameterTypes => ComponentTemplates;
    }

    /// <summary>
    /// A component type (vault tag) with its sub-types.
    /// </summary>
    public class ComponentTypeTreeItem
    {
        public string Name { get; set; }

        public List<ComponentTypeTreeItem> Children { get; set; } = new List<ComponentTypeTreeItem>();

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A lifecycle definition of the vault.
    /// </summary>
    public class LifeCycleDefinition
    {
        public LifeCycleDefinition(IULB_LifeCycleDefinition inner)
        {
            Inner = inner;
        }

        public IULB_LifeCycleDefinition Inner { get; }

        public string Guid => Inner.GetGUID();

        public string DisplayValue => Inner.GetHRID();

        /// <summary>
        /// A definition not controlled per content type applies to every content type.
        /// </summary>
        public bool IsApplicableTo(string contentTypeGuid)
        {
            return !Inner.GetControlPerContentType() || Inner.FindContentTypeLink(contentTypeGuid) != null;
        }

        /// <summary>
        /// The state new revisions start in: the one marked initial, else the first state of
        /// the first stage; empty when the definition has no states.
        /// </summary>
        public string GetInitialLifeCycleStateGuid()
        {
            IULB_LifeCycleState first = null;
            for (var i = 0; i < Inner.GetStageCount(); i++)
            {
                var stage = Inner.GetStage(i);
                for (var j = 0; j < stage.GetStateCount(); j++)
                {
                    var state = stage.GetState(j);
                    if (state.GetIsInitialState())
                    {
                        return state.GetGUID();
                    }
                    first = first ?? state;
                }
            }
            return first?.GetGUID() ?? string.Empty;
        }

        public override string ToString()
        {
            return DisplayValue;
        }
    }

    /// <summary>
    /// A revision naming scheme of the vault.
    /// </summary>
    public class RevisionNamingScheme
    {
        public RevisionNamingScheme(IULB_RevisionNamingScheme inner)
        {
            Inner = inner;
        }

        public IULB_RevisionNamingScheme Inner { get; }

        public string Guid => Inner.GetGUID();

        public string DisplayValue => Inner.GetHRID();

        public bool IsApplicableTo(string contentTypeGuid)
        {
            return !Inner.GetControlPerContentType() || Inner.FindContentTypeLink(contentTypeGuid) != null;
        }

        public override string ToString()
        {
            return DisplayValue;
        }
    }

    /// <summary>
    /// Keeps the vault's definitions of one kind: the list the settings choose from (Reload) and
    /// a fresh copy that settings are validated against just before migration
    /// (ReloadValidationData).
    /// </summary>
    public abstract class VaultDefinitionManager<T> where T : class
    {
        private List<T> definitionList = new List<T>();
        private List<T> validationList = new List<T>();

        protected abstract string DefinitionName { get; }

        protected abstract List<T> LoadDefinitions(IEDMS_Vault vault);

        protected abstract string GuidOf(T definition);

        protected abstract bool IsApplicable(T definition, string contentTypeGuid);

        public void ReloadData(IEDMS_Vault vault)
        {
            definitionList = LoadDefinitions(vault);
        }

        /// <summary>
        /// False when the vault could not be read; the previous list is kept then.
        /// </summary>
        public Task<bool> ReloadDataAsync(IEDMS_Vault vault)
        {
            return Task.Run(() =>
            {
                try
                {
                    ReloadData(vault);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            });
        }

        /// <summary>
        /// False, with the reason in validationText, when the vault could not be read.
        /// </summary>
        public bool ReloadValidationData(IEDMS_Vault vault, out string validationText)
        {
            try
            {
                validationList = LoadDefinitions(vault);
                validationText = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                validationList = new List<T>();
                validationText = "Cannot load " + DefinitionName + " list: " + ex.Message;
                return false;
            }
        }

        protected List<T> FindList(string contentTypeGuid)
        {
            return definitionList.Where(i => IsApplicable(i, contentTypeGuid)).ToList();
        }

        protected T Find(string contentTypeGuid, string guid)
        {
            return FindList(contentTypeGuid).FirstOrDefault(i => GuidOf(i).IsSameText(guid));
        }

        protected T FindFirst(string contentTypeGuid)
        {
            return FindList(contentTypeGuid).FirstOrDefault();
        }

        protected bool Validate(string contentTypeGuid, string guid)
        {
            return validationList.Exists(i => GuidOf(i).IsSameText(guid) && IsApplicable(i, contentTypeGuid));
        }

        protected static void CheckResult(IEDM_AsyncResult result, string description)
        {
            var output = result?.GetOutput();
            if (output == null || !output.GetSuccess())
            {
                throw new Exception(description + " " + (output?.GetMessage() ?? "No response received."));
            }
        }

        protected static IEnumerable<object> Items(rt_basic.IInterfaceList list)
        {
            for (var i = 0; i < (list?.GetCount() ?? 0); i++)
            {
                yield return list.Get(i);
            }
        }
    }

    /// <summary>
    /// Content types of the entities the migrator releases.
    /// </summary>
    public static class ContentTypeGuids
    {
        public const string Component = "CB3C11C4-E317-11DF-B822-12313F0024A2";
        public const string ComponentTemplate = "D26647D6-2546-4945-852E-CDE06B7E55AD";
        public const string Symbol = "CB22DA24-E317-11DF-B822-12313F0024A2";
        public const string Footprint = "CB09A478-E317-11DF-B822-12313F0024A2";
        public const string Simulation = "CB8A2ED6-E317-11DF-B822-12313F0024A2";
    }

    public class LifeCycleDefinitionManager : VaultDefinitionManager<LifeCycleDefinition>
    {
        protected override string DefinitionName => "lifecycle definition";

        protected override string GuidOf(LifeCycleDefinition definition) => definition.Guid;

        protected override bool IsApplicable(LifeCycleDefinition definition, string contentTypeGuid) => definition.IsApplicableTo(contentTypeGuid);

        protected override List<LifeCycleDefinition> LoadDefinitions(IEDMS_Vault vault)
        {
            var result = vault.GetAllLifeCycleDefinitions(new TEDMS_VaultFlags(), null, null);
            CheckResult(result, "Loading lifecycle definitions:");
            return Items(result.GetLifeCycleDefinitions()).OfType<IULB_LifeCycleDefinition>()
                .Select(i => new LifeCycleDefinition(i))
                .OrderBy(i => i.DisplayValue).ToList();
        }

        public List<LifeCycleDefinition> FindLifeCycleDefinitionList(string contentTypeGuid) => FindList(contentTypeGuid);

        public LifeCycleDefinition FindLifeCycleDefinition(string contentTypeGuid, string guid) => Find(contentTypeGuid, guid);

        public LifeCycleDefinition FindFirstLifeCycleDefinition(string contentTypeGuid) => FindFirst(contentTypeGuid);

        public LifeCycleDefinition GetFirstLifeCycleDefinition(string contentTypeGuid) => FindFirst(contentTypeGuid);

        public bool ValidateLifeCycleDefinition(string contentTypeGuid, string guid) => Validate(contentTypeGuid, guid);
    }

    public class RevisionNamingSchemeManager : VaultDefinitionManager<RevisionNamingScheme>
    {
        protected override string DefinitionName => "revision naming scheme";

        protected override string GuidOf(RevisionNamingScheme definition) => definition.Guid;

        protected override bool IsApplicable(RevisionNamingScheme definition, string contentTypeGuid) => definition.IsApplicableTo(contentTypeGuid);

        protected override List<RevisionNamingScheme> LoadDefinitions(IEDMS_Vault vault)
        {
            var result = vault.GetAllRevisionNamingSchemes(new TEDMS_VaultFlags(), null, null);
            CheckResult(result, "Loading revision naming schemes:");
            return Items(result.GetRevisionNamingSchemes()).OfType<IULB_RevisionNamingScheme>()
                .Select(i => new RevisionNamingScheme(i))
                .OrderBy(i => i.DisplayValue).ToList();
        }

        public List<RevisionNamingScheme> FindRevisionNamingSchemeList(string contentTypeGuid) => FindList(contentTypeGuid);

        public RevisionNamingScheme FindRevisionNamingScheme(string contentTypeGuid, string guid) => Find(contentTypeGuid, guid);

        public RevisionNamingScheme FindFirstRevisionNamingScheme(string contentTypeGuid) => FindFirst(contentTypeGuid);

        public RevisionNamingScheme GetFirstRevisionNamingScheme(string contentTypeGuid) => FindFirst(contentTypeGuid);

        public bool ValidateRevisionNamingScheme(string contentTypeGuid, string guid) => Validate(contentTypeGuid, guid);
    }
}
