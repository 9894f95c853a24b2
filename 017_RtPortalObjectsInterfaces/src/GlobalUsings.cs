// Types the generated files use from a sibling namespace without a using directive.
global using TProgressEventMethod = OblaVia.TProgressEventMethod;
global using TExporterProcessGridDataSourceHandlerMethod = OblaVia.TExporterProcessGridDataSourceHandlerMethod;
global using IEDMS_WideStringsList = Rt_EDMS.IEDMS_WideStringsList;
