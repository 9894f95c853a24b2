// Files of this part use the collection extensions (StringJoin) and MelmeliaFileType from the namespaces commoncs keeps them in.
global using MELMELIA.Collections;
global using MelmeliaFileType = MELMELIA.Common.MelmeliaFileType;
