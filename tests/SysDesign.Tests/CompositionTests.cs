using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Cecil;
using Xunit;

namespace SysDesign.Tests
{
    // The module's MEF catalog holds WPF types, which do not load under Mono: its parts are read from the
    // assemblies' metadata, as the catalog reads them.
    public class CompositionTests
    {
        // Starting the module: SystemDesignServerModule composes its catalog (this assembly, the UI, Common,
        // Composition and Infrastructure assemblies) and fills its imports; every required import of it, of the catalog's parts
        // and of a document page (which the document control composes from the catalog) needs exactly one export, or
        // composition rejects the part.
        [Fact]
        public void ModuleCatalog_MeetsEveryRequiredImportOnce()
        {
            var resolver = new DefaultAssemblyResolver();
            resolver.AddSearchDirectory(AppDomain.CurrentDomain.BaseDirectory);
            var types = new[] { "Melnotro.Designer.SystemDesign", "Melnotro.Designer.SystemDesign.UI", "Melnotro.Designer.SystemDesign.Common", "Melnotro.Infrastructure.Composition", "Melnotro.Infrastructure" }
                .SelectMany(name => AssemblyDefinition.ReadAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".dll"),
                    new ReaderParameters { AssemblyResolver = resolver }).MainModule.GetTypes())
                .ToList();
            var exports = types.SelectMany(type => type.CustomAttributes.Where(a => a.AttributeType.Name == "ExportAttribute")
                    .Select(a => a.ConstructorArguments.Count == 0 ? type.FullName : ((TypeReference)a.ConstructorArguments[0].Value).FullName))
                .Concat(new[] { "System.ComponentModel.Composition.Hosting.ExportProvider", "System.ComponentModel.Composition.Hosting.CompositionContainer" })
                .ToLookup(contract => contract);

            var unmet = types.Where(type => type.Name == "SystemDesignServerModule" || type.Name == "DocumentPageControl" || type.CustomAttributes.Any(a => a.AttributeType.Name == "ExportAttribute"))
                .SelectMany(type => Imports(type).Select(contract => type.Name + " imports " + contract + " (" + exports[contract].Count() + " exports)"))
                .Where(import => !import.EndsWith("(1 exports)"))
                .ToList();

            Assert.Empty(unmet);
        }

        private static IEnumerable<string> Imports(TypeDefinition type)
        {
            for (; type != null; type = BaseOf(type))
            {
                foreach (var field in type.Fields.Where(f => IsRequiredImport(f.CustomAttributes)))
                    yield return field.FieldType.FullName;
                foreach (var property in type.Properties.Where(p => IsRequiredImport(p.CustomAttributes)))
                    yield return property.PropertyType.FullName;
                foreach (var constructor in type.Methods.Where(m => m.IsConstructor && m.CustomAttributes.Any(a => a.AttributeType.Name == "ImportingConstructorAttribute")))
                    foreach (var parameter in constructor.Parameters)
                        yield return parameter.ParameterType.FullName;
            }
        }

        // A base outside the catalog (a WPF control's) that is not installed here holds none of its imports.
        private static TypeDefinition BaseOf(TypeDefinition type)
        {
            try
            {
                return type.BaseType?.Resolve();
            }
            catch (AssemblyResolutionException)
            {
                return null;
            }
        }

        private static bool IsRequiredImport(IEnumerable<CustomAttribute> attributes)
        {
            return attributes.Any(a => a.AttributeType.Name == "ImportAttribute" && !a.Properties.Any(p => p.Name == "AllowDefault" && (bool)p.Argument.Value));
        }
    }
}
