// Files of this part name the IO context from MELMELIA.Common, the namespace it had before commoncs moved it to MELMELIA.IO.
global using IIoContext = MELMELIA.IO.IIoContext;
