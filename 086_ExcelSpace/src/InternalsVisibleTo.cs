// The report classes (Reports.*) show errors in a WPF message box and so do not run under Mono;
// the tests drive the writers behind them directly.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Gost.Tests")]
