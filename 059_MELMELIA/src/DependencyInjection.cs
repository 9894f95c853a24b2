using System;

namespace MELMELIA
{
    /// <summary>How long a component made by the DI container lives (see <see cref="LifetimeAttribute"/>).</summary>
    public enum Lifetime
    {
        /// <summary>One instance for the whole container.</summary>
        SingleInstance,
        /// <summary>One instance per lifetime scope, optionally per tagged scope.</summary>
        Scope,
        /// <summary>A new instance for every dependency.</summary>
        InstancePerDependency,
        /// <summary>Left out of assembly registration; the type is made by its own factory.</summary>
        NotRegistered,

        // Names other parts use for the values above
        Singleton = SingleInstance,
        Shared = SingleInstance,
        Instance = Scope,
        PerLifetimeScope = Scope,
        InstancePerLifetimeScope = Scope,
        Dynamic = InstancePerDependency,
        Standalone = InstancePerDependency,
        Transient = InstancePerDependency,
        LifetimeScope = Scope,
        PerDependency = InstancePerDependency,
        SingletonInstancePerLifetimeScope = Scope,
        MatchingScope = Scope,
        DependencyScope = Scope,
        InstancePerMatchingLifetimeScope = Scope,
        // The help viewer's (160) names.
        PerMatchingScope = Scope,
        PerControllerProperty = Scope,
        // The schematic viewer's (149) names.
        SchematicViewerSingleton = SingleInstance,
        StaticInstancePerLifetimeScope = Scope,
        // The layout viewer's (129) names.
        ExternallyOwned = SingleInstance,
        ContainerSingletonLifetime = SingleInstance,
        MatchingLifetimeScope = Scope,
        ViewerInstance = Scope,
        Scoped = Scope,
        PerResolve = InstancePerDependency,
        // The Lordalia plug-in's (164) names: one instance in its tagged session scope, one per scope.
        Global = Scope,
        InstancePerScope = Scope,
        // The Developer part's (066) names.
        Isolated = InstancePerDependency,
        FactoryScoped = InstancePerDependency,
        ProjectScope = Scope,
        // The application framework's (055) names.
        ApplicationSingleton = SingleInstance,
        ProjectInstance = Scope,
        MultipleInstance = InstancePerDependency,
        PerScope = Scope,
        InstancePerMatchingScope = Scope,
        IndependentSingleton = Scope,
        PerSortingContainer = Scope,
        // The options pages' lifetimes: one per session (process) and per execution environment.
        Session = SingleInstance,
        ExecutionEnvironment = SingleInstance,
        // The controls' (161) names.
        Dependent = Scope,
        // The Melnotro extension's (162) names.
        PerService = Scope,
    }

    /// <summary>Tags of the nested lifetime scopes of the applications.</summary>
    public enum LifetimeScope
    {
        None,
        Application,
        MainForm,
        RunnerUser,
        Project,
        Screen,
        Plugin,
        Form,
        Explicit,
        // The designer plug-ins' scopes (065): one per open design session, one per netlist board (the designer
        // project's only board, so its scope is the project's).
        SessionLifetime,
        NcBoardLifetime = Project,
        NextAfterSessionLifetime = SessionLifetime,
        // The help viewer's (160) scopes: the application, one help session, its window.
        Main,
        Help,
        HelpViewer,
        AppWindow,
        SchematicViewer,
        // The layout viewer's (129) scopes: its root is the application's scope; a board window's is the collection
        // controller's Form scope (under the project's), with the Board scope inside it, where the board controller
        // and the board's layers live.
        RootContainer = Application,
        RootScope = RootContainer,
        MatchingScope = Form,
        InstancePerMatchingLifetimeScope = MatchingScope,
        Child = MatchingScope,
        InstancePerLifetimeScope = MatchingScope,
        ProjectInstance = Project,
        LayoutViewer = Form,
        FormWindow = Form,
        LayoutFormController = Board,
        DependencyScoped = Form,
        Layout = Form,
        Engine = Form,
        ReportingProgress = Form,
        Board = SchematicViewer + 1,
        All = Board,
        // The Lordalia plug-in's (164) session scope.
        SwIntegration,
        // The Developer application's (066) container scope.
        DependencyInjection,
        // The application framework's (055) scopes: a running test list, a save-as, a live query session,
        // the workspace (project and its viewers) and the separate instances of a service.
        App = Application,
        ProjectScope = Project,
        ProjectRoot = Project,
        Runtime,
        TestRun,
        SaveAs,
        Session,
        Workspace,
        Global,
        SeparateInstances,
        // The scope a component is resolved in.
        Local = None,
        // The application framework's (055) device filters' scope: the open project's, whose devices they match (where
        // no project is open, the no-project filters stand in).
        GlobalScope = Project,
        // The Melnotro plug-in's (162) scopes: its root scope and one per open project; its assistant form resolves
        // the ShortLived net-colouring types in the project scope.
        Singleton = Application,
        Document = Project,
        ShortLived = Project,
        // The application framework's (055) application scopes: the runtime controls and the boundary-scan
        // applications.
        RuntimeControlsApp = Application,
        BoundaryscanApp = Application,
        // A running test list, under the board initialisation's name.
        Testing = TestRun,
        // The whole process, as the options pages name the application's scope.
        Process = Application,
        // The project's scope, as the archive file providers name it.
        Assembly = Project,
        // The application's session, as the recent-files list names it.
        TestSession = Application,
        // The controls' (161) scope of the licence dialog factory: the application's, as its older copy
        // (src/LicenceDialogFactory.cs) has it.
        File = Application,
    }
}

namespace MELMELIA.DI
{
    /// <summary>Marks a property that the autowirer fills from the container.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public sealed class AutowireAttribute : Attribute
    {
    }
}
