using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using VaultExplorer.Common.EventArguments;

namespace VaultExplorer.Common.Entities.SDK
{
    /// <summary>Name/value pairs handed to the host (a grid's columns and whether each is shown).</summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class DictionaryWideString : IEDMS_DictionaryWideString
    {
        private readonly List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();

        public IList<KeyValuePair<string, string>> Pairs => pairs;

        public void NewPair(string argName, string argValue, out int argN)
        {
            pairs.Add(new KeyValuePair<string, string>(argName, argValue));
            argN = pairs.Count - 1;
        }

        public void Add(object argItem)
        {
            if (argItem is KeyValuePair<string, string> pair)
            {
                pairs.Add(pair);
            }
        }

        public void Clear() => pairs.Clear();

        public int GetCount() => pairs.Count;

        public object GetItem(int argIndex) => pairs[argIndex];
    }

    /// <summary>
    /// The data of an explorer grid for the host's exporter: the grid's columns (name, shown) and its rows,
    /// which the grid's view model produces on request (OnGetData) for the shown columns.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class GridViewDataProvider : IEDMS_GridDataProvider, Rt_EDMS.IEDMS_InterfaceContainer
    {
        private IEDMS_DictionaryWideString columns = new DictionaryWideString();
        private IEDMS_DictionaryWideString parameters = new DictionaryWideString();

        public event Action<List<string>, EventHandler<DataSourceEventArgs>> OnGetData;

        public IEDMS_DictionaryWideString GetColumns() => columns;
        public void SetColumns(IEDMS_DictionaryWideString argValue) => columns = argValue;
        public IEDMS_DictionaryWideString GetParameters() => parameters;
        public void SetParameters(IEDMS_DictionaryWideString argValue) => parameters = argValue;

        /// <summary>The shown columns' names.</summary>
        public List<string> VisibleColumns()
        {
            var result = new List<string>();
            for (int index = 0; index < columns.GetCount(); index++)
            {
                if (columns.GetItem(index) is KeyValuePair<string, string> pair && bool.TryParse(pair.Value, out var visible) && visible)
                {
                    result.Add(pair.Key);
                }
            }
            return result;
        }

        /// <summary>Asks the grid for its rows; each row goes to the handler as it is produced.</summary>
        public void LoadData(EventHandler<DataSourceEventArgs> processRow)
        {
            OnGetData?.Invoke(VisibleColumns(), processRow);
        }

        public void DoExport(Rt_EDMS.IEDMS_WideStringsList argDataSource)
        {
            LoadData((sender, row) => argDataSource.Add(string.Join("\t", row.Values)));
        }

        public bool LoadAndProcessData(Rt_EDMS.IEDMS_GridDataExporter argDataProcessor)
        {
            if (OnGetData == null)
            {
                return false;
            }
            var rows = new Classes.InterfaceListDxp();
            LoadData((sender, row) => rows.Add(string.Join("\t", row.Values)));
            argDataProcessor.ExportData(rows);
            return true;
        }
    }
}

namespace VaultExplorer.Common.Classes
{
    using System.Threading;

    /// <summary>Marks a stretch of work as busy; blocks nest.</summary>
    public class BusyMonitor
    {
        private int count;

        public bool IsBusy => Volatile.Read(ref count) > 0;

        public IDisposable DeclareBusyBlock()
        {
            Interlocked.Increment(ref count);
            return new Block(this);
        }

        private sealed class Block : IDisposable
        {
            private BusyMonitor monitor;

            public Block(BusyMonitor monitor)
            {
                this.monitor = monitor;
            }

            public void Dispose()
            {
                var owner = Interlocked.Exchange(ref monitor, null);
                if (owner != null)
                {
                    Interlocked.Decrement(ref owner.count);
                }
            }
        }
    }

    /// <summary>The vault requests a view waits for; a new request cancels the pending ones.</summary>
    public class AsyncResultList
    {
        private readonly List<IEDM_AsyncResult> results = new List<IEDM_AsyncResult>();

        public void Add(IEDM_AsyncResult result)
        {
            if (result == null)
            {
                return;
            }
            lock (results)
            {
                if (!result.IsDone())
                {
                    results.Add(result);
                }
            }
        }

        public void Remove(IEDM_AsyncResult result)
        {
            lock (results)
            {
                results.Remove(result);
            }
        }

        public void CancelAndClearAll()
        {
            IEDM_AsyncResult[] pending;
            lock (results)
            {
                pending = results.ToArray();
                results.Clear();
            }
            foreach (var result in pending.Where(r => !r.IsDone()))
            {
                result.CancelCallback();
            }
        }
    }
}
