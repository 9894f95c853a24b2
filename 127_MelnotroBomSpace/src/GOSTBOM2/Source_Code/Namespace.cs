// Keeps GOSTBOM2.Source_Code (imported by Config/Configuration.cs) declared while ReportProgressBar.cs is left out for the missing DXP host API; remove then.
namespace GOSTBOM2.Source_Code { internal class NsPlaceholder { } }
