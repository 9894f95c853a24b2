using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VaultExplorer.Common.Classes;

namespace VaultExplorer.Common.Entities.Common
{
    /// <summary>An entry of a task's history (stream): a message or one field change under it.</summary>
    public class TaskStreamItem
    {
        public string Guid { get; set; }
        public string TaskGuid { get; set; }
        public string ParentGuid { get; set; }
        public string Description { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedAt { get; set; }
    }

    /// <summary>A stream entry as the task service reports it.</summary>
    public class TaskStreamItemWrapper : TaskStreamItem
    {
        public TaskStreamItemWrapper(IEDMS_TaskStreamItem item)
        {
            Guid = item.GetGUID();
            TaskGuid = item.GetTaskGUID();
            Description = item.GetText();
            CreatedBy = item.GetCreatedByName();
            CreatedAt = DateTime.FromOADate(item.GetCreatedAt());
        }
    }

    /// <summary>A named list of host objects the explorer hands to the host (export parameters).</summary>
    public class NamedInterfaceList : InterfaceListDxp, Rt_EDMS.IEDMS_NamedInterfaceList
    {
        private sealed class Pair : Rt_EDMS.IEDMS_PairNamedInterface
        {
            public Pair(string name, Rt_EDMS.IEDMS_InterfaceContainer value)
            {
                Name = name;
                Value = value;
            }

            public string Name { get; private set; }
            public Rt_EDMS.IEDMS_InterfaceContainer Value { get; private set; }
            public string GetName() => Name;
            public void SetName(string argValue) => Name = argValue;
            public Rt_EDMS.IEDMS_InterfaceContainer GetValue() => Value;
            public void SetValue(Rt_EDMS.IEDMS_InterfaceContainer argValue) => Value = argValue;
        }

        void Rt_EDMS.IEDMS_NamedInterfaceList.DoNotUse_Get_0() { }
        void Rt_EDMS.IEDMS_NamedInterfaceList.DoNotUse_GetCapacity_1() { }
        void Rt_EDMS.IEDMS_NamedInterfaceList.DoNotUse_GetCount_2() { }
        void Rt_EDMS.IEDMS_NamedInterfaceList.DoNotUse_Put_3() { }
        void Rt_EDMS.IEDMS_NamedInterfaceList.DoNotUse_SetCapacity_4() { }
        void Rt_EDMS.IEDMS_NamedInterfaceList.DoNotUse_SetCount_5() { }
        void Rt_EDMS.IEDMS_NamedInterfaceList.DoNotUse_Clear_6() { }
        void Rt_EDMS.IEDMS_NamedInterfaceList.DoNotUse_Delete_7() { }
        void Rt_EDMS.IEDMS_NamedInterfaceList.DoNotUse_Exchange_8() { }
        void Rt_EDMS.IEDMS_NamedInterfaceList.DoNotUse_First_9() { }
        void Rt_EDMS.IEDMS_NamedInterfaceList.DoNotUse_IndexOf_10() { }
        void Rt_EDMS.IEDMS_NamedInterfaceList.DoNotUse_Add_11() { }
        void Rt_EDMS.IEDMS_NamedInterfaceList.DoNotUse_Insert_12() { }
        void Rt_EDMS.IEDMS_NamedInterfaceList.DoNotUse_Last_13() { }
        void Rt_EDMS.IEDMS_NamedInterfaceList.DoNotUse_Remove_14() { }
        void Rt_EDMS.IEDMS_NamedInterfaceList.DoNotUse_Lock_15() { }
        void Rt_EDMS.IEDMS_NamedInterfaceList.DoNotUse_Unlock_16() { }

        public Rt_EDMS.IEDMS_PairNamedInterface GetPair(int argi) => Get(argi) as Rt_EDMS.IEDMS_PairNamedInterface;

        public bool TryGetValue(string argName, out Rt_EDMS.IEDMS_InterfaceContainer argValue)
        {
            argValue = Enumerable.Range(0, GetCount()).Select(i => Get(i) as Pair).FirstOrDefault(p => p != null && p.Name == argName)?.Value;
            return argValue != null;
        }

        public Rt_EDMS.IEDMS_PairNamedInterface NewPair(string argName, Rt_EDMS.IEDMS_InterfaceContainer argValue, out int argIndex)
        {
            var pair = new Pair(argName, argValue);
            argIndex = Add(pair);
            return pair;
        }
    }
}

namespace VaultExplorer.Common.Utils
{
    public static class VaultTagExtensions
    {
        /// <summary>
        /// The vault's component types (tags of the component type family), GUID to name. Not
        /// recursive: only the family's top-level types.
        /// </summary>
        public static Dictionary<string, string> GetTags(this IEDMS_Vault vault, bool recursive)
        {
            var result = vault.GetTagsForTagFamily(EDMS_ConstantGUIDs.Consts.cTagFamilyGUID_ComponentType, new Rt_EDMS.TEDMS_VaultFlags(), null, null);
            result.WaitUntilDone(-1);
            var tags = new Dictionary<string, string>();
            var list = result.GetTags();
            for (int i = 0, count = list?.GetCount() ?? 0; i < count; i++)
            {
                if (list.Get(i) is Rt_EDMS.IULB_Tag tag && (recursive || string.IsNullOrEmpty(tag.GetParentTagGUID())))
                {
                    tags[tag.GetGUID()] = tag.GetHRID();
                }
            }
            return tags;
        }

        public static Task<Dictionary<string, string>> GetTagsAsync(this IEDMS_Vault vault, bool recursive)
        {
            return Task.Run(() => vault.GetTags(recursive));
        }
    }
}

namespace VaultExplorer.Common.Utils
{
    public static class UserInteractionServiceExtensions
    {
        public static void ShowErrorMessage(this VaultExplorer.Common.Interfaces.Services.IUserInteractionService service, string format, params object[] args)
        {
            service.ShowErrorMessage(string.Format(format, args));
        }
    }
}
