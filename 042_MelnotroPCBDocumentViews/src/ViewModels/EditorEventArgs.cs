/*
 * Event data carrying a show flag and the name of a property, with no logic of its own.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.PCB.BoardRenderModel;
using Melnotro.PCB.DocumentViews.Migrator;
using Melnotro.PCB.DocumentViews.Properties;
using Melnotro.PCB.DrcEngine;
using Melnotro.PCB.DrcRule.Rules;
using Melnotro.PcbKernel.DrcRule;
using Melnotro.PcbKernel.DrcRule.Violation;
using DevExpress.Data.Async;
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using Pcb;
using RT_ClientServerInterface;
using RT_DXP_DXP_ServerOperationsInterface;
using RT_Document;
using RT_EDIFU_EDIFU_ServerOperationsInterface;
using RT_MSO_CDB_ITEMS;
using RT_PCB_ObjectModelInterface;
using RT_PCBInterface;
using RT_PCBRuleAndConstraintEditorInterface;
using RT_PCBRuleAndConstraintsEditorInterface;
using RT_PCBRules_And_Violations_Panel_ServerInterface;
using RT_ServerPanelInterface;
using RT_ServerSCHEngineInterface;
using System;
using System.Collections.Concurrent;
using System.Windows;

namespace Melnotro.PCB.DocumentViews.ViewModels {
    /// <summary>
    /// IsShow defaults to false and PropertyName to null until the code raising the event sets
    /// them.
    /// </summary>
    internal class EditorEventArgs : EventArgs {
        public bool IsShow { get; set; }
        public string PropertyName { get; set; }
    }
}
