/*
 * Builds the list of built-in stackup templates once, at construction, from an XML index embedded
 * as a manifest resource in this assembly, and hands that list out on request. Each Template
 * element in the index becomes one template record whose URI points at another embedded resource
 * named by the element's FileName.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using Melnotro.Infrastructure.IO;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation
{
    class DefaultStackupTemplateProvider : IStackupTemplateProvider
    {
        private List<StackupTemplate> Templates { get; } = new List<StackupTemplate>();

        public DefaultStackupTemplateProvider()
        {
            LoadPresets();
        }

        public IEnumerable<IStackupTemplate> GetStackupTemplates()
        {
            // Returns the live list itself, not a copy.
            return Templates;
        }

        private void LoadPresets()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            using (Stream templateStream = assembly.GetManifestResourceStream("Melnotro.LayerStackManager.Templates.Templates.xml"))
            {
                var document = new XmlDocument();
                document.Load(templateStream);
                Templates.Clear();
                // FileName and Name child elements are required and Category is optional, null
                // when absent. IsDefault is true only when the attribute text, lower-cased, is
                // "true", and IsPrinted only when Kind is "printed", so a missing attribute gives
                // false.
                foreach (XmlElement template in document.SelectNodes("//Template"))
                {
                    Templates.Add(new StackupTemplate { Uri = ResourceUriHelper.CreateAltPackResourceUri(assembly, $"Melnotro.LayerStackManager.Templates.{template.SelectSingleNode("FileName").InnerText}"), Category = template.SelectSingleNode("Category")?.InnerText, DisplayName = template.SelectSingleNode("Name").InnerText, IsDefault = template.GetAttribute("IsDefault")?.ToLower() == "true", IsPrinted = template.GetAttribute("Kind")?.ToLower() == "printed" });
                }
            }
        }

        private class StackupTemplate : IStackupTemplate
        {
            public Uri Uri { get; set; }

            public string Category { get; set; }

            public string DisplayName { get; set; }

            public bool IsDefault { get; set; }

            public bool IsPrinted { get; set; }
        }
    }
}
