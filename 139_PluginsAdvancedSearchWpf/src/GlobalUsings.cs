// The parameter view models name the explorer's utilities namespace as "Utils".
global using Utils = VaultExplorer.Common.Utils;
global using Validate = VaultExplorer.Common.Utils.Validate;
// The search engine names the plug-ins manager and aspect infos of the explorer's framework namespace.
global using VaultExplorer.Common.Framework;
