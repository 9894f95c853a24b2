using System.Collections.Generic;

namespace DXP
{
    /// <summary>
    /// The SDK's helpers over the host's task service (part requests): they take the SDK's task
    /// enums and hand the host its own (both enums keep the same order).
    /// </summary>
    public static class IEDMS_TaskServiceHelper
    {
        public static Rt_EDMS.IEDMS_TaskBase CreateTaskBase(Rt_EDMS.IEDMS_TaskService service) => service?.CreateTaskBase();

        public static Rt_EDMS.IEDMS_TaskSearchParams CreateSearchParams(Rt_EDMS.IEDMS_TaskService service) => service?.CreateSearchParams();

        public static bool GetPartRequestTasks(Rt_EDMS.IEDMS_TaskService service, out rt_basic.IInterfaceList tasks, out string errorMessage, ref Rt_EDMS.IEDMS_TaskSearchParams searchParams)
        {
            return service.GetPartRequestTasks(out tasks, out errorMessage, ref searchParams);
        }
    }

    public static class TaskServiceExtensions
    {
        public static bool GetAllowedAssigns(this Rt_EDMS.IEDMS_TaskService service, string taskGuid, TTaskType taskType, out Rt_EDMS.IEDMS_TaskAllowedAssigns allowedAssigns, out string errorMessage)
        {
            return service.GetAllowedAssigns(taskGuid, (Rt_EDMS.TTaskType)(int)taskType, out allowedAssigns, out errorMessage);
        }
    }

    public static class IEDMS_TaskBaseHelper
    {
        public static void SetTaskType(Rt_EDMS.IEDMS_TaskBase task, TTaskType taskType) => task.SetTaskType((Rt_EDMS.TTaskType)(int)taskType);

        public static void SetTaskState(Rt_EDMS.IEDMS_TaskBase task, TTaskStateType state) => task.SetTaskState((Rt_EDMS.TTaskStateType)(int)state);

        public static Rt_EDMS.IEDMS_TaskAttributeList GetSystemParameters(Rt_EDMS.IEDMS_TaskBase task) => task?.GetSystemParameters();

        public static Rt_EDMS.IEDMS_TaskAttributeList GetParameters(Rt_EDMS.IEDMS_TaskBase task) => task?.GetParameters();
    }

    public static class IEDMS_TaskSearchParamsHelper
    {
        public static void SetTaskType(Rt_EDMS.IEDMS_TaskSearchParams searchParams, TTaskType taskType) => searchParams.SetTaskType((Rt_EDMS.TTaskType)(int)taskType);

        public static Rt_EDMS.IEDMS_TaskAttributeList GetConditions(Rt_EDMS.IEDMS_TaskSearchParams searchParams) => searchParams?.GetConditions();
    }

    public static class IEDMS_TaskAttributeListHelper
    {
        public static Rt_EDMS.IEDMS_TaskAttribute NewAttribute(Rt_EDMS.IEDMS_TaskAttributeList list, string name, string value, out int index)
        {
            return list.NewAttribute(name, value, out index);
        }

        public static Rt_EDMS.IEDMS_TaskAttribute GetAttribute(Rt_EDMS.IEDMS_TaskAttributeList list, int index) => list.GetAttribute(index);

        public static Rt_EDMS.IEDMS_TaskAttribute FindAttribute(Rt_EDMS.IEDMS_TaskAttributeList list, string guid, out int index)
        {
            return list.FindAttribute(guid, out index);
        }
    }

    public static class IEDMS_TaskStateListHelper
    {
        public static Rt_EDMS.IEDMS_TaskState GetTaskState(Rt_EDMS.IEDMS_TaskStateList list, int index) => list.GetTaskState(index);
    }

    public static class IEDMS_TaskStreamItemHelper
    {
        public static Rt_EDMS.IEDMS_TaskStreamItemChangeList GetChanges(Rt_EDMS.IEDMS_TaskStreamItem item) => item?.GetChanges();
    }

    public static class IEDMS_TaskStreamItemChangeListHelper
    {
        public static Rt_EDMS.IEDMS_TaskStreamItemChange GetStreamItemChange(Rt_EDMS.IEDMS_TaskStreamItemChangeList list, int index) => list.GetStreamItemChange(index);
    }

    public static class IEDMS_TaskAllowedAssignsHelper
    {
        public static Rt_EDMS.IEDMS_DictionaryWideString GetUsers(Rt_EDMS.IEDMS_TaskAllowedAssigns assigns) => assigns?.GetUsers();
    }

    /// <summary>A name and value pair of a wide string dictionary.</summary>
    public sealed class DictionaryWideStringPair
    {
        private readonly string key;
        private readonly string value;

        public DictionaryWideStringPair(string key, string value)
        {
            this.key = key;
            this.value = value;
        }

        public string GetKey() => key;

        public string GetValue() => value;
    }

    public static class IEDMS_DictionaryWideStringHelper
    {
        /// <summary>Adds the name and value as the dictionary's next pair; index is where it went.</summary>
        public static void NewPair(Rt_EDMS.IEDMS_DictionaryWideString dictionary, string name, string value, out int index)
        {
            dictionary.NewPair(name, value, out index);
        }

        /// <summary>The pair at the index; null when the entry is not a name and value pair.</summary>
        public static DictionaryWideStringPair GetPair(Rt_EDMS.IEDMS_DictionaryWideString dictionary, int index)
        {
            return dictionary.GetItem(index) is KeyValuePair<string, string> pair ? new DictionaryWideStringPair(pair.Key, pair.Value) : null;
        }
    }

    public static class IEDMS_NamedInterfaceListHelper
    {
        public static Rt_EDMS.IEDMS_PairNamedInterface NewPair(Rt_EDMS.IEDMS_NamedInterfaceList list, string name, object value, out int index)
        {
            return list.NewPair(name, value as Rt_EDMS.IEDMS_InterfaceContainer, out index);
        }
    }

    public static class IGUIManagerHelper
    {
        /// <summary>The actions of a host menu tree (by its resource name); null when the host has none.</summary>
        public static RT_ClientServerInterface.IExternalActionItemList GetActionListFromTree(RT_ClientServerInterface.IGUIManager manager, string treeName)
        {
            return manager?.GetActionListFromTree(treeName);
        }
    }
}
