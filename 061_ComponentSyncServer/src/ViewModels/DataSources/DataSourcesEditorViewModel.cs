/*
 * Shows a synchronization configuration's data sources as a tree of view-model nodes (a databases
 * folder, then one node per database source, then one per table) and keeps that tree in step with
 * the configuration. The constructor builds the tree from the existing sources and then subscribes
 * to the configuration's add and remove events, so later changes reach the tree through those
 * handlers. Commands add sources from a connection-string prompt, a DbLib file, Access or Excel
 * files, a CSV folder or dropped files. Each file path ends in a shared helper and then the
 * mapper, framed by the AddingDataSourcesStarted and AddingDataSourcesFinished events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.FileDialogs;
using ComponentSync.Core.Configuration;
using ComponentSync.Core.Data;
using ComponentSync.Core.Editing;
using ComponentSync.Server.Mapping;
using ComponentSync.Server.Resources;
using ComponentSync.Server.Utility;
using Microsoft.Win32;
using RT_LoggerInterfaces;

namespace ComponentSync.Server.ViewModels.DataSources
{
    public class DataSourcesEditorViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Delay in milliseconds passed to the DelayedOperation that raises SelectionChanged.
        /// </summary>
        const int SELECTED_NODES_CHANGED_UPDATE_DELAY = 300;

        readonly ILogger log = LoggerManager.GetLogger();

        public DataSourcesEditorViewModel(SynchronizationConfiguration configuration, IDataMapper componentMapper)
        {
            // Both dependencies are required: the configuration is read and subscribed to here,
            // and the mapper is used after every file-based add.
            Configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
            this.componentMapper = componentMapper ?? throw new ArgumentNullException(nameof(componentMapper));

            Nodes = new ObservableCollection<DataSourcesEditorNodeViewModel>();
            SelectedNodes = new ObservableCollection<DataSourcesEditorNodeViewModel>();

            AddDataSourceFromConnectionStringCommand = new AsyncCommand<object>(AddDatabaseDataSourceCommandExecute);
            AddDataSourceForDbLibsCommand = new AsyncCommand<object>(AddDataSourceFromDbLibsCommandExecute);
            AddDataSourceForAccessFilesCommand = new AsyncCommand<object>(AddDataSourceFromAccessFilesCommandExecute);
            AddDataSourceForExcelFilesCommand = new AsyncCommand<object>(AddDataSourceForExcelFilesCommandExecute);
            AddDataSourceForCsvFilesCommand = new AsyncCommand<object>(AddDataSourceForCsvFilesCommandExecute);
            RemoveSelectedDataSourcesCommand = new RelayCommand<object>(RemoveDataSourceCommandExecute, RemoveDataSourceCommandCanExecute);
            DragCommand = new RelayCommand<DragEventArgs>(DragCommandExecute);
            DropCommand = new AsyncCommand<DragEventArgs>(DropCommandExecute);

            // The tree for sources already in the configuration is built before the event
            // subscriptions below. Sources added from here on arrive only through DataSourceAdded.
            foreach (DataSource source in Configuration.DataSources)
            {
                DataSourcesEditorNodeViewModel node = AddNodeForDataSource(source);
                foreach (DataSourceTable table in source.Tables)
                {
                    AddNodeForDataSourceTable(node, table);
                }
            }
            Configuration.DataSourceAdded += DataSourceAdded;
            Configuration.DataSourceRemoved += DataSourceRemoved;
            Configuration.DataSourceTableAdded += OnDataSourceTableAdded;
            Configuration.DataSourceTableRemoved += OnDataSourceTableRemoved;

            // Changes to SelectedNodes do not raise SelectionChanged directly. Each one schedules
            // this delayed operation with the 300 ms delay.
            DelayedOperation raiseSelectionChanged = new DelayedOperation(() => SelectionChanged?.Invoke(this, EventArgs.Empty), SELECTED_NODES_CHANGED_UPDATE_DELAY);
            SelectedNodes.CollectionChanged += (sender, args) => raiseSelectionChanged.Schedule();
            // IsEmpty is computed, so it must be announced whenever the root collection changes,
            // for example when the databases folder is inserted or removed.
            Nodes.CollectionChanged += (sender, args) => RaisePropertyChanged("IsEmpty");
        }


        /// <summary>
        /// Only the databases folder is ever inserted into Nodes, so this stays true until the
        /// first database node creates that folder.
        /// </summary>
        public bool IsEmpty => Nodes.Count == 0;


        #region Adding Data Sources and Tables
        
        public ICommand AddDataSourceFromConnectionStringCommand { get; }
        async Task AddDatabaseDataSourceCommandExecute(object arg)
        {
            // Prompt user to enter connection string.
            Type oleDbDataLinksType = Type.GetTypeFromCLSID(new Guid("2206CDB2-19C1-11D1-89E0-00C04FD7A829"));
            // The object created from the class id is cast to MSDASC.DataLinks and used only for
            // its PromptEdit dialog.
            MSDASC.DataLinks dataLinks = (MSDASC.DataLinks)Activator.CreateInstance(oleDbDataLinksType);

            ADODB.Connection connection = new ADODB.Connection();
            // PromptEdit takes the connection by ref as object, so the ADODB connection is boxed
            // into this variable. The dialog fills in the ConnectionString of the same connection
            // instance.
            object connectionAsObject = connection;
            
            bool connectionEstablished = dataLinks.PromptEdit(ref connectionAsObject);
            // PromptEdit returns false when no connection was confirmed, and nothing is added in
            // that case.
            if (!connectionEstablished)
                return;

            string connectionString = connection.ConnectionString;
            // Duplicates are rejected before any connection attempt, so adding an
            // already-configured connection string never reaches TryConnect.
            if (Configuration.DataSources.HasDatabaseDataSource(connectionString))
            {
                Melnotro.Controls.Wpf.MessageBox.ShowError(LocalizedStrings.DataSourcesEditor_Error_DataSourceIsAlreadyAddedInConfiguration, LocalizedStrings.DataSourcesEditor_Caption_CannotAddDataSource);
                return;
            }

            Exception connectionException = null;
            // The connection test runs on a thread-pool thread so the UI stays responsive. The
            // lambda captures the local connectionException, so the exception written through ref
            // is visible here after the await.
            bool connected = await Task.Run(() => OleDbConnectionStringBuilderHelper.TryConnect(connectionString, ref connectionException));
            // Only a successful test adds the source. The configuration's DataSourceAdded event
            // then builds the tree nodes through DataSourceAdded.
            if (connected)
                Configuration.DataSources.AddDatabaseDataSource(connectionString);
            else
            {
                string errorText = string.Format(LocalizedStrings.DataSourcesEditor_ErrorWhileAddingDataSourceFromConnectionString0, connectionException.Message);
                log.Warn($"{errorText}:\n{connectionException}");
                Melnotro.Controls.Wpf.MessageBox.ShowError(errorText, "Error");
            }
        }


        public bool SupportsDbLibs => FileBasedDataSourcesEditorHelper.SupportsDbLibs(Configuration);
        public ICommand AddDataSourceForDbLibsCommand { get; }
        async Task AddDataSourceFromDbLibsCommandExecute(object arg)
        {
            // Exactly one path is taken, and CheckFileExists is off, so a DbLib path that does not
            // exist yet can be chosen.
            OpenFileDialog dialog = new OpenFileDialog
            {
                Multiselect = false,
                CheckFileExists = false,
                Filter = LocalizedStrings.OpenFileDialog_Filter_DbLib
            };
            bool? dialogResult = dialog.ShowDialog();
            if (dialogResult != true)
                return;

            string path = dialog.FileName;
            log.Info($"Adding data source from DbLib '{path}'");

            // Started is raised before the async work, and the finally below guarantees Finished
            // even if the helper or mapper throws.
            AddingDataSourcesStarted?.Invoke(this, EventArgs.Empty);
            try
            {
                // The callback runs once for each path the helper reports as failing. It logs the
                // path's file name with the error text and shows it to the user, while other paths
                // still proceed.
                var dataSources = await FileBasedDataSourcesEditorHelper.AddDataSourcesAndTablesAsync(Configuration, new [] { path }, (p, errorText, exception) =>
                {
                    string text = string.Format(LocalizedStrings.DataSourcesEditor_ErrorWhileAddingDataSource01, Path.GetFileName(p), errorText);
                    log.Warn($"{text}:\n{exception}");
                    Melnotro.Controls.Wpf.MessageBox.ShowError(text, "Error");
                });
                // Every table the helper returns is fixed against its existing mapping with the
                // DbLib options. Each table is awaited in turn, so mapping runs one table at a
                // time.
                foreach (DataSourceTable table in dataSources.Tables)
                {
                    await componentMapper.InitializeForExistingMappingAndFixIssuesAsync(table, DataSourceTableMapperFixOptions.ForDbLib);
                }
            }
            finally
            {
                AddingDataSourcesFinished?.Invoke(this, EventArgs.Empty);
            }
        }


        public ICommand AddDataSourceForAccessFilesCommand { get; }
        async Task AddDataSourceFromAccessFilesCommandExecute(object obj)
        {
            // SelectFilesWithDialog returns false on cancel, and then no helper call or
            // Started/Finished events happen.
            if (!SelectFilesWithDialog(LocalizedStrings.OpenFileDialog_Filter_Access, out string[] filePaths))
                return;

            await AddDataSourcesFromFiles(filePaths);
        }


        public ICommand AddDataSourceForExcelFilesCommand { get; }
        async Task AddDataSourceForExcelFilesCommandExecute(object obj)
        {
            if (!SelectFilesWithDialog(LocalizedStrings.OpenFileDialog_Filter_Excel, out string[] filePaths))
                return;

            await AddDataSourcesFromFiles(filePaths);
        }


        public ICommand AddDataSourceForCsvFilesCommand { get; }
        async Task AddDataSourceForCsvFilesCommandExecute(object obj)
        {
            string folderPath;
            // The chooser starts in the process's current directory. The chosen folder, not
            // individual CSV files, is passed on as a single entry.
            bool confirm = FolderChooserDialog.Show(LocalizedStrings.DatabaseConnectionWindow_Message_PleaseSelectFolderWithCsvFiles, Directory.GetCurrentDirectory(), out folderPath);
            if (confirm)
                await AddDataSourcesFromFiles(new[] { folderPath });
        }

        #endregion

        #region Remove

        public RelayCommand<object> RemoveSelectedDataSourcesCommand { get; }

        bool RemoveDataSourceCommandCanExecute(object arg)
        {
            // Enabled whenever anything is selected, including the databases folder, whose removal
            // is expanded to its children in the execute method.
            return SelectedNodes.Any();
        }

        void RemoveDataSourceCommandExecute(object arg)
        {
            // The list is materialized with ToList before anything is removed, because removing
            // nodes can change SelectedNodes while it is being enumerated. Selected database and
            // table nodes are taken directly.
            List<DataSourcesEditorNodeViewModel> nodesToRemove = SelectedNodes.Where(n => n.NodeType == DataSourcesEditorNodeType.Database || n.NodeType == DataSourcesEditorNodeType.DataSourceTable).ToList();
            // A selected databases folder stands for all its database children, which are added to
            // the removal list in place of the folder itself.
            nodesToRemove.AddRange(
                SelectedNodes
                .Where(n => n.NodeType == DataSourcesEditorNodeType.DatabaseFolder)
                .SelectMany(n => n.Nodes)
                );

            // The folder is looked up before removal so it can be dropped afterwards if the loop
            // emptied it.
            DataSourcesEditorNodeViewModel dbFolder = Nodes.FirstOrDefault(n => n.NodeType == DataSourcesEditorNodeType.DatabaseFolder);

            foreach (DataSourcesEditorNodeViewModel node in nodesToRemove)
            {
                // The tree node is detached first, then the model object it wraps is removed from
                // the configuration according to its type.
                node.Remove();
                if (node.Context is DatabaseDataSource ds)
                {
                    ds.Remove();
                }
                else if (node.Context is DataSourceTable table)
                {
                    table.Remove();
                }
            }

            // An empty databases folder is not kept. Removing it empties Nodes, which makes
            // IsEmpty true again.
            if (dbFolder != null && !dbFolder.Nodes.Any())
            {
                dbFolder.Remove();
            }
        }

        #endregion

        #region Drag & Drop

        public ICommand DragCommand { get; }
        void DragCommandExecute(DragEventArgs args)
        {
            // Only a DataObject payload is inspected. For any other payload the handler returns
            // without changing Effects.
            if (!(args.Data is DataObject dataObject))
                return;

            // The default effect is None, so a drag with no supported file is shown as not
            // droppable.
            args.Effects = DragDropEffects.None;

            if (!dataObject.ContainsFileDropList()) return;
            foreach (string path in dataObject.GetFileDropList())
            {
                // One supported path is enough to allow a Copy drop. The loop stops at the first
                // match, and unsupported paths in the same drag are filtered out later on drop.
                if (FileBasedDataSourcesEditorHelper.IsSupportedFileType(path))
                {
                    args.Effects = DragDropEffects.Copy;
                    args.Handled = true;
                    return;
                }
            }
        }


        public ICommand DropCommand { get; }
        async Task DropCommandExecute(DragEventArgs args)
        {
            // Handled stays false on every early return, so unsupported drops are left for other
            // handlers.
            args.Handled = false;

            if (!(args.Data is DataObject dataObject))
                return;
            if (!dataObject.ContainsFileDropList())
                return;

            // Only paths the helper accepts are kept. For example, a drop of two files where one
            // type is unsupported passes a single-element array on.
            string[] paths = dataObject.GetFileDropList()
                .Cast<string>()
                .Where(FileBasedDataSourcesEditorHelper.IsSupportedFileType)
                .ToArray();
            if (!paths.Any())
                return;

            args.Handled = true;
            await AddDataSourcesFromFiles(paths);
        }

        #endregion

        #region Data Sources Nodes

        public ObservableCollection<DataSourcesEditorNodeViewModel> Nodes { get; }
        public ObservableCollection<DataSourcesEditorNodeViewModel> SelectedNodes { get; }
        public event EventHandler SelectionChanged;
        /// <summary>
        /// The folder node is created with a null Context, so this filter yields only database
        /// sources and tables, never the folder.
        /// </summary>
        public object[] SelectedDataSourceItems => SelectedNodes.Select(n => n.Context).Where(i => i is DatabaseDataSource || i is DataSourceTable).ToArray();
        public DataSourceTable[] GetDataSourceTablesInSelection()
        {
            // An empty selection returns an empty array, never null.
            if (SelectedNodes.Count == 0)
                return new DataSourceTable[0];

            List<DataSourceTable> tables = new List<DataSourceTable>();
            foreach (DataSourcesEditorNodeViewModel node in SelectedNodes)
            {
                // A table node contributes itself and a database node contributes its child table
                // nodes. A folder contributes the Tables of every database under it, read from the
                // model rather than from the tree.
                switch (node.NodeType)
                {
                    case DataSourcesEditorNodeType.DataSourceTable:
                        tables.Add((DataSourceTable)node.Context);
                        break;
                    case DataSourcesEditorNodeType.Database:
                        tables.AddRange(node.Nodes.Select(n => (DataSourceTable)n.Context));
                        break;
                    case DataSourcesEditorNodeType.DatabaseFolder:
                        tables.AddRange(node.Nodes.Select(n => (DataSource)n.Context).SelectMany(ds => ds.Tables));
                        break;
                }
            }
            // Overlapping selections are collapsed. Selecting a database with tables A and B plus
            // table A itself collects [A, B, A] and returns [A, B].
            return tables.Distinct().ToArray();
        }

        /// <summary>
        /// If the table has no node in the tree, for example because its source is not a database
        /// source, the error text is silently dropped.
        /// </summary>
        public void SetError(DataSourceTable dataSourceTable, string errorText)
        {
            DataSourcesEditorNodeViewModel node = FindTableNode(dataSourceTable);
            if (node != null)
            {
                node.ErrorText = errorText;
            }
        }

        #endregion

        public event EventHandler AddingDataSourcesStarted;
        public event EventHandler AddingDataSourcesFinished;

        readonly IDataMapper componentMapper;
        /// <summary>
        /// Set once in the constructor. The event subscriptions made there hold this view model for
        /// as long as the configuration raises events.
        /// </summary>
        SynchronizationConfiguration Configuration { get; }

        DataSourcesEditorNodeViewModel FindDataSourceNode(DataSource dataSource)
        {
            // Only database sources have nodes, so other source types always return null here.
            if (!(dataSource is DatabaseDataSource))
                return null;

            DataSourcesEditorNodeViewModel dbFolder = Nodes.FirstOrDefault(n => n.NodeType == DataSourcesEditorNodeType.DatabaseFolder);
            if (dbFolder == null)
                return null;

            // Database nodes are matched by comparing their Context with the given source.
            return dbFolder.Nodes.FirstOrDefault(n => n.Context == dataSource);
        }

        DataSourcesEditorNodeViewModel FindTableNode(DataSourceTable dataSourceTable)
        {
            // Two-level lookup: the table's owning source node first, then the child whose Context
            // is this table.
            DataSourcesEditorNodeViewModel dataSourceNode = FindDataSourceNode(dataSourceTable.DataSource);
            if (dataSourceNode == null)
                return null;
            return dataSourceNode.Nodes.FirstOrDefault(n => n.Context == dataSourceTable);
        }

        void DataSourceAdded(object sender, DataSourceEventArgs e)
        {
            // Mirrors the constructor's initial build: the source node is created, then one child
            // per table it already has.
            DataSourcesEditorNodeViewModel node = AddNodeForDataSource(e.DataSource);
            foreach (DataSourceTable table in e.DataSource.Tables)
            {
                AddNodeForDataSourceTable(node, table);
            }
        }

        void DataSourceRemoved(object sender, DataSourceEventArgs e)
        {
            DataSourcesEditorNodeViewModel node = FindDataSourceNode(e.DataSource);
            // A source with no node, such as a non-database source, is ignored.
            node?.Remove();
        }

        void OnDataSourceTableAdded(object sender, DataSourceTableEventArgs e)
        {
            DataSourcesEditorNodeViewModel dataSourceNode = FindDataSourceNode(e.DataSource);
            // The new table is added under its source's node. The source node and its folder are
            // then expanded so the table becomes visible.
            AddNodeForDataSourceTable(dataSourceNode, e.Table);

            dataSourceNode.IsExpanded = true;
            dataSourceNode.ParentNode.IsExpanded = true;
        }

        void OnDataSourceTableRemoved(object sender, DataSourceTableEventArgs e)
        {
            DataSourcesEditorNodeViewModel dataSourceNode = FindDataSourceNode(e.DataSource);
            // Either lookup may fail, and the null-conditional operators make a missing node a
            // no-op.
            DataSourcesEditorNodeViewModel dataSourceTableNode = dataSourceNode?.Nodes.FirstOrDefault(n => n.Context == e.Table);
            dataSourceTableNode?.Remove();
        }

        DataSourcesEditorNodeViewModel AddNodeForDataSource(DataSource dataSource)
        {
            // Only database sources can be shown. Any other DataSource type throws
            // NotSupportedException, from the constructor as well as from DataSourceAdded.
            if (!(dataSource is DatabaseDataSource))
                throw new NotSupportedException();

            DataSourcesEditorNodeViewModel dbFolderNode = Nodes.FirstOrDefault(n => n.NodeType == DataSourcesEditorNodeType.DatabaseFolder);
            // The databases folder is created lazily on the first database and inserted at index
            // 0, which raises the IsEmpty change.
            if (dbFolderNode == null)
            {
                dbFolderNode = new DataSourcesEditorNodeViewModel(this, null, LocalizedStrings.DataSourcesEditor_DatabasesFolderDefaultName, null, DataSourcesEditorNodeType.DatabaseFolder);
                Nodes.Insert(0, dbFolderNode);
            }

            dbFolderNode.IsExpanded = true;
            // Each newly added source node is marked selected as it is created.
            DataSourcesEditorNodeViewModel node = new DataSourcesEditorNodeViewModel(this, dbFolderNode, dataSource.Name, dataSource, DataSourcesEditorNodeType.Database) { IsSelected = true };
            dbFolderNode.Nodes.Add(node);
            return node;
        }

        DataSourcesEditorNodeViewModel AddNodeForDataSourceTable(DataSourcesEditorNodeViewModel dataSourceNode, DataSourceTable dataSourceTable)
        {
            // The table node's parent is the given source node, and that parent is expanded so the
            // table is visible.
            DataSourcesEditorNodeViewModel tableNode = new DataSourcesEditorNodeViewModel(this, dataSourceNode, dataSourceTable.Name, dataSourceTable, DataSourcesEditorNodeType.DataSourceTable);
            dataSourceNode.Nodes.Add(tableNode);
            dataSourceNode.IsExpanded = true;
            return tableNode;
        }

        bool SelectFilesWithDialog(string filterForDialog, out string[] filePaths)
        {
            // The out array is set before the dialog opens, so callers get an empty, non-null
            // array when the user cancels.
            filePaths = new string[0];
            OpenFileDialog dialog = new OpenFileDialog
            {
                Multiselect = true,
                CheckFileExists = true,
                Filter = filterForDialog
            };
            bool? dialogResult = dialog.ShowDialog();
            if (dialogResult == true)
            {
                filePaths = dialog.FileNames;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shared by the Access, Excel, CSV-folder and drop paths. It accepts files and folders
        /// alike and leaves telling them apart to the helper.
        /// </summary>
        async Task AddDataSourcesFromFiles(string[] filesAndFolders)
        {
            log.Debug("Adding data sources from files:\n " + string.Join("\n", filesAndFolders));            
            
            AddingDataSourcesStarted?.Invoke(this, EventArgs.Empty);
            try
            {
                 // Failures are reported per path through the callback, logged and shown by file
                 // name, while successful paths still return their tables.
                 var dataSourceTables = await FileBasedDataSourcesEditorHelper.AddDataSourcesAndTablesAsync(Configuration, filesAndFolders, (p, errorText, exception) =>
                {
                    string text = string.Format(LocalizedStrings.DataSourcesEditor_ErrorWhileAddingDataSource01, Path.GetFileName(p), errorText);
                    log.Warn($"{text}:\n{exception}");
                    Melnotro.Controls.Wpf.MessageBox.ShowError(text, "Error");
                });
                
                foreach (DataSourceTable table in dataSourceTables.Tables)
                {
                    // A table that already has parameter mappings is repaired against them with
                    // the DbLib options. A table without mappings is auto-mapped from scratch
                    // instead.
                    if (table.ParameterMappings.Any())
                    {
                        await componentMapper.InitializeForExistingMappingAndFixIssuesAsync(table, DataSourceTableMapperFixOptions.ForDbLib);
                    }
                    else
                    {
                        await componentMapper.AutoMapTableAsync(table);
                    }
                }
            }
            finally
            {
                // Runs whether mapping succeeded or threw, so every Started raised above is
                // matched by a Finished.
                AddingDataSourcesFinished?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
