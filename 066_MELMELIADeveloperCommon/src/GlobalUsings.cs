// Files of this part name core types from the namespaces they had before commoncs moved them
// (MELMELIA.Common, MELMELIA.IO, MELMELIA.Errors, ...); these imports join the two.
global using MELMELIA;
global using MELMELIA.Common;
global using MELMELIA.IO;
global using MELMELIA.DI;
global using MELMELIA.Errors;
global using MELMELIA.Settings;
global using MELMELIA.Common.Container;
global using MELMELIA.Controls;
global using System;
global using System.Collections.Generic;
global using System.Linq;
// RegexPatternHelper stands in both 055 (MELMELIA.AppsCommon) and commoncs (MELMELIA.Common), which files here import together.
global using RegexPatternHelper = MELMELIA.Common.RegexPatternHelper;
// The passive suggester names the built-in filter types through their namespace's last part.
global using Categories = MELMELIA.AppsCommon.Categories;
// The configure-connect-device controller imports a classification namespace of the project classes that holds
// no type it uses.
namespace MELMELIA.ProjectClasses.Classification { }
