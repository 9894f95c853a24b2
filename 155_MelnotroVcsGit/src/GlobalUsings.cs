// The authentication settings of the Git contracts, as the credential handling names them.
global using AuthSettings = Melnotro.Vcs.Git.Contracts.Models.AuthSettings;
global using AuthMethod = Melnotro.Vcs.Git.Contracts.AuthMethod;
// The host SDK's helpers (EDP.Utils is named in full where it is meant).
global using Utils = DXP.Utils;
