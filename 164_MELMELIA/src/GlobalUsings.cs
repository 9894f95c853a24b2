// The sheet editor interfaces of the Lordalia design editor are declared in namespace Lordalia.LE; the I/O context contract is built in MELMELIA.IO (059).
global using IZDG_DEShtEditor = Lordalia.LE.IZDG_DEShtEditor;
global using IIoContext = MELMELIA.IO.IIoContext;
