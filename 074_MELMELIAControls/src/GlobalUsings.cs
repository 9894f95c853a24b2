// Files of this part name PathUtils and BaseIoContext, which commoncs keeps in MELMELIA.IO.
global using MELMELIA.IO;
