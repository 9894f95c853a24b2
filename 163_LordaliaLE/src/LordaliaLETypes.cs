// Interfaces of the Lordalia library editor type library that the imported declarations name but do not declare.
using System.Runtime.InteropServices;

namespace Lordalia.LE
{
    /// <summary>The symbol editor application object, as the editor hands it out, with its events.</summary>
    [CoClass(typeof(ZDG_SymbolEditorClass))]
    public interface ZDG_SymbolEditor : IZDG_LibApplication, _ZDG_LibAppEvents_Event { }

    /// <summary>The library editor application object, with its events.</summary>
    [CoClass(typeof(ZDG_LibraryEditorClass))]
    public interface ZDG_LibraryEditor : IZDG_LibApplication, _ZDG_LibAppEvents_Event { }

    [CoClass(typeof(ZDG_LibSessionClass))]
    public interface ZDG_LibSession : IZDG_LibLauncher { }

    [CoClass(typeof(ZDG_SEGraphicsClass))]
    public interface ZDG_SEGraphics : IZDG_SEGraphics { }

    /// <summary>Event side of the library applications; its add_/remove_ members are implemented by the event provider.</summary>
    [ComVisible(false)]
    public interface _ZDG_LibAppEvents_Event { }

    public interface IZDG_LibAppObject { }
    public interface ZDG_LibParam { }
    public interface IZDG_LcdbProperty { }
    public interface IZDG_LcdbSymbol { }
    public interface IZDG_LcdbStrings : System.Collections.IEnumerable { int Count { get; } }
    public interface IZDG_LcdbSymbGenRsc { }
    public interface IZDG_LcdbSaveParam { }
    public interface IZDG_LECompEditor : IZDG_Editor { }
    public interface IZDG_LECompListEditor : IZDG_Editor { }
    public interface IZDG_Customize { }
}
