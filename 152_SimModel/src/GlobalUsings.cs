// The host's virtual file system lookup is declared once, in 028.
global using VfsImports = Melnotro.Edp.Search.Common.X2.SimModelSupport.VfsImports;
// Names the files use that more than one imported namespace declares.
global using Consts = RT_Workspace.Consts;
global using TULB_ReleasedFileType = Rt_EDMS.TULB_ReleasedFileType;
global using CheckBox = System.Windows.Controls.CheckBox;
global using Hyperlink = System.Windows.Documents.Hyperlink;
