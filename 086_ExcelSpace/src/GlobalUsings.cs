// Types that NPOI's namespaces (NPOI, NPOI.HPSF) also declare, imported side by side where the
// workbooks are filled: the code means these.
global using HorizontalAlignment = NPOI.SS.UserModel.HorizontalAlignment;
global using Array = System.Array;
global using Constants = ConstantSpace.Constants;
global using CustomProperties = NPOI.HPSF.CustomProperties;
global using Variant = SpisokSpace.Variant;
