using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melnotro.Controls.Wpf;

namespace Melnotro.PCB.DocumentViews.ViewModels
{
    /// <summary>The panel's set-up and the rule list (the rest of the class is in PCBRulesAndViolationsPanelViewModel.cs).</summary>
    public partial class PCBRulesAndViolationsPanelViewModel
    {
        private const string SettingsSectionName = "PCBRulesAndViolationsPanel";

        /// <summary>Rule kinds scoped by two object queries (between two sets of objects).</summary>
        private static readonly RT_PCB.TRuleKind[] BinaryRuleKinds =
        {
            RT_PCB.TRuleKind.eRule_Clearance, RT_PCB.TRuleKind.eRule_ShortCircuit, RT_PCB.TRuleKind.eRule_ComponentClearance,
            RT_PCB.TRuleKind.eRule_HoleToHoleClearance, RT_PCB.TRuleKind.eRule_SilkToSolderMaskClearance,
            RT_PCB.TRuleKind.eRule_SilkToSilkClearance, RT_PCB.TRuleKind.eRule_Creepage,
        };

        public PCBRulesAndViolationsPanelViewModel(DXP.ServerDocumentReference documentReference)
        {
            pcbDocumentReference = documentReference;
            pcbBoard = (documentReference.Document as PCBInterfaces.IPCBDocumentInterface)?.GetIBoard();
            workspace = EDP.GlobalVars.EDPWorkspace;
            pcbSettingsSectionName = SettingsSectionName;
            // Every kind the nine bytes of the set can hold.
            allRules = new RT_PCB.TRuleSet(Enum.GetValues(typeof(RT_PCB.TRuleKind)).Cast<RT_PCB.TRuleKind>().Where(k => (int)k < 72).Distinct().ToArray());
            binaryRuleSet = BinaryRuleKinds;

            RuleKindList = new ObservableCollection<Models.RuleClass>();
            RuleList = new ObservableItemsCollection<Models.Rule>();
            ViolationList = new ObservableCollectionEx<Models.Violation>();
            WaivedViolationList = new ObservableCollectionEx<Models.Violation>();
            SelectedRuleClasses = new ObservableCollection<Models.RuleClass>();
            SelectedRules = new ObservableItemsCollection<Models.Rule>();
            SelectedViolations = new ObservableCollection<Models.Violation>();
            SelectedWaivedViolations = new ObservableCollection<Models.Violation>();
            MaskKinds = Enum.GetValues(typeof(xPCBTypes.TNormalMaskDimKind)).Cast<xPCBTypes.TNormalMaskDimKind>().Distinct().ToList();

            InitCommands();
            SetVisibilityMenuItems();
            Import_FromIni();
        }

        /// <summary>
        /// Lists the rules of the selected rule classes (all classes for the board row or when none
        /// is selected). Kept rows are updated in place unless clearList; rules that are gone are removed.
        /// </summary>
        void FillRuleList(bool clearList)
        {
            using (RuleList.DeclareSuppressChangeEventsBlock())
            {
                if (clearList)
                    RuleList.Clear();

                var classes = SelectedRuleClasses.Count == 0 || SelectedRuleClasses.Any(c => !c.RuleKind.HasValue)
                    ? RuleKindList.Where(c => c.RuleKind.HasValue)
                    : SelectedRuleClasses.Where(c => c.RuleKind.HasValue);

                var activeRules = new List<RT_PCB.IPCB_Rule>();
                foreach (var ruleClass in classes)
                {
                    var rules = ruleClass.Data as rt_basic.IInterfaceList;
                    for (int i = 0; i < (rules?.GetCount() ?? 0); i++)
                    {
                        if (rules.Get(i) is RT_PCB.IPCB_Rule rule)
                        {
                            AddOrUpdateRule(rule);
                            activeRules.Add(rule);
                        }
                    }
                }

                RuleList.Where(r => !activeRules.Contains(r.Data)).ToList().ForEach(r => RuleList.Remove(r));
                SetListTitle(RuleList);
            }
        }

        /// <summary>The row now listed for the violation's native object, or null when it is no longer listed.</summary>
        Models.Violation GetActualizedViolation(Models.Violation violation)
        {
            if (violation == null)
                return null;
            return ViolationList.Concat(WaivedViolationList).FirstOrDefault(v => v.Data == violation.Data);
        }
    }
}
