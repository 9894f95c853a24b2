using System;
using System.Runtime.InteropServices;

// Host types of OblaVia that the parts refer to; members are those the code calls.
namespace OblaVia
{
    public delegate void TAFSManagerConnectionEvent(bool AConnected);

    public delegate void TExporterProcessGridDataSourceHandler(Rt_EDMS.IEDMS_WideStringsList ADataSource);

    public delegate void TProgressEvent();

}
