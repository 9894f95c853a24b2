using System.Runtime.CompilerServices;

// The XJEase compiler sets and reads the compiled state of test-list items (TestListCompilationState,
// TestFunctionArgument.Id).
[assembly: InternalsVisibleTo("xjease")]
