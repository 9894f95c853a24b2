// Stand-in: names the parts use without importing them (the original projects brought them in
// through imports this slice does not have).
global using ClipboardAttribute = Melnotro.Controls.Wpf.ClipboardAttribute;
// The view model imports both rt_basic and BasicTypes; the chart's scale mode is BasicTypes'.
global using TScaleMode = BasicTypes.TScaleMode;
