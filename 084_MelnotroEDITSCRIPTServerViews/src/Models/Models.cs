using Melnotro.Controls.Wpf;
using RT_ScriptingSystem;

namespace Melnotro.EDITSCRIPT.ServerViews.Models
{
    /// <summary>
    /// A row of the breakpoints panel: the scripting system's breakpoint, re-read on Update.
    /// </summary>
    public class BreakPoint : NotifyPropertyChangedBase
    {
        public BreakPoint(IBreakPoint nativeBreakPoint)
        {
            NativeBreakPoint = nativeBreakPoint;
            Update();
        }

        public IBreakPoint NativeBreakPoint { get; }

        public string ModuleName { get; private set; }
        public int Line { get; private set; }
        public string Condition { get; private set; }
        public bool Enabled { get; private set; }

        public void Update()
        {
            ModuleName = NativeBreakPoint.GetModuleName();
            Line = NativeBreakPoint.GetLine();
            Condition = NativeBreakPoint.GetCondition();
            Enabled = NativeBreakPoint.GetEnabled();
            RaisePropertiesChanged(nameof(ModuleName), nameof(Line), nameof(Condition), nameof(Enabled));
        }
    }

    /// <summary>A frame of the paused script's call stack.</summary>
    public class CallStackItem
    {
        public string ProjectName { get; set; }
        public string ModuleName { get; set; }
        public string CallName { get; set; }
        public int Line { get; set; } = -1;
    }
}
