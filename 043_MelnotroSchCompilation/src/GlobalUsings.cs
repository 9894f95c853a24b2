// The files with file-scoped namespaces take these from the project's implicit usings.
global using System.Collections.Generic;
global using System.Linq;
global using System;
// Two host interfaces share this name; the compiler implements and uses the DM object interaction one.
global using IDMObjectHelper = DMObjectInteraction.Interfaces.IDMObjectHelper;
