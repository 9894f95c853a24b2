// Names the code uses without importing them (the original projects brought them in
// through imports that are not in the code base).
global using ClipboardAttribute = Melnotro.Controls.Wpf.ClipboardAttribute;
// The view model imports both rt_basic and BasicTypes; the chart's scale mode is BasicTypes'.
global using TScaleMode = BasicTypes.TScaleMode;
