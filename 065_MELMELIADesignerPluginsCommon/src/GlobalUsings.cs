// Files of this part use the collection extensions (StringJoin) and MelmeliaFileType from the namespaces commoncs keeps them in.
global using MELMELIA.Collections;
global using MelmeliaFileType = MELMELIA.Common.MelmeliaFileType;
// The chain checks name the pin compliance check, whose file (162's, built here) keeps the Melnotro namespace.
global using ComplianceCheck = MELMELIA.Melnotro.BusinessLayer.ComplianceCheck;
