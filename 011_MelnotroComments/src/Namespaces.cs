// The portal of DXP.Classes is the host's portal (DXP.GlobalVars.Portal).
global using IPortal = RT_ClientServerInterface.IDXPMelnotroPortal;

// Namespaces the files import (using) but take no type from; declared here so the imports resolve.
namespace DXP.Classes { }
