// The parameter view models name the explorer's utilities namespace as "Utils".
global using Utils = VaultExplorer.Common.Utils;
global using Validate = VaultExplorer.Common.Utils.Validate;
