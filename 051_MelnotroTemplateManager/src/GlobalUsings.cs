// The code's Consts is its own (Melnotro.TemplateManager.Common); the host namespaces it imports have classes of that name too.
global using Consts = Melnotro.TemplateManager.Common.Consts;
