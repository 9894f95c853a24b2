/*
 * Applies engineering change orders from an external design project to a system design drawing and
 * its logical document. Each public DM_ method runs a private dispatcher inside a data-model read
 * lock. The dispatcher routes by object type or modification kind to a trio of handlers chosen by
 * TECO_Mode: Check reports whether that kind of operation is supported at all, Validation whether
 * this particular change can apply, and Perform turns it into commands executed through the
 * drawing's command context, often inside one transaction. Logical objects are matched to external
 * ones by comparing the logical full id with the external unique id. Any exception raised during
 * dispatch is shown in a message box and reported as false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.Commands.LogicalCommands;
using Melnotro.Designer.SystemDesign.Eco.ConflictManage;
using Melnotro.Designer.SystemDesign.External.Dxp;
using Melnotro.Designer.SystemDesign.External.Edp;
using Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators.Edp;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Types;
using Melnotro.Infrastructure.Composition;
using RT_ClientServerInterface;
using RT_SystemDesign.ECO;
using RT_Workspace;
using MessageBox = Melnotro.Controls.Wpf.MessageBox;

namespace Melnotro.Designer.SystemDesign.Eco.Implementation
{
    /// <summary>
    /// Implements IECO for one DrawingDocument. Apart from the two imported services, the drawing
    /// is its only state; the logical document and command context are read through the drawing on
    /// each use.
    /// </summary>
    internal class EcoImplementer: IECO
    {
        #region Imports

        /// <summary>
        /// Set only by composition, since the constructor does not assign it. Any Perform path that
        /// places a component needs it filled before the call.
        /// </summary>
        [Import]
        private IComponentCompositionService componentCompositionService;

        /// <summary>
        /// Builds and runs the property-change commands used by every Perform handler and editor
        /// here. Its bool results are OR-ed into the handler results to report whether anything
        /// changed.
        /// </summary>
        [Import]
        private Melnotro.Infrastructure.Commands.Interfaces.IPropertyCommandService propertyCommandService;

        #endregion
        
        #region Private

        /// <summary>
        /// A logical block matches an external object when its full id equals the external unique
        /// id under ordinal, case-sensitive string.Equals; two null ids also count as equal.
        /// </summary>
        private bool BlocksEquals(FunctionalBlock block, IDM_SystemDesignObject edpBlock)
        {
            return string.Equals(block.GetIdFull(), edpBlock.DM_UniqueId());
        }

        private FunctionalBlock GetFunctionalBlockByEdpBlock(IDM_SystemDesignObject edpBlock, IEnumerable<FunctionalBlock> blocks)
        {
            // First throws InvalidOperationException when no block matches, and picks the earliest
            // in enumeration order when several do. Inside a public DM_ call, that exception ends
            // in the error message box and a false result.
            return blocks.Where(b => BlocksEquals(b, edpBlock)).First();
        }

        private FunctionalBlock GetFunctionalBlockByEdpBlock(IDM_SystemDesignObject edpBlock, LogicalDocument document)
        {
            // Searches every FunctionalBlock among the document objects, not only those inside one
            // module.
            return GetFunctionalBlockByEdpBlock(edpBlock, document.DocumentObjects.OfType<FunctionalBlock>());
        }

        private FunctionalBlock GetFunctionalBlockByEdpBlock(IDM_SystemDesignObject edpBlock, Module module)
        {
            // Restricts the search to the blocks already held by the given module.
            return GetFunctionalBlockByEdpBlock(edpBlock, module.FunctionalBlocks);
        }

        /// <summary>
        /// Creates a new logical block from the external member, passing the document's id
        /// generator for its new id. A null block means the member could not be converted, so
        /// nothing runs and false is returned.
        /// </summary>
        private bool PerformAddFunctionalBlockToModule(IDMObject referenceMember, IDMObject referenceParent, Module module)
        {
            var block = FunctionalBlockCreator.CreateBlock(referenceMember, LogicalDocument.GenObjectId);
            if (block == null)
                return false;

            // Adds the block to the module as one command. The string names the module collection
            // the command edits, so it must stay in step with the Module property name.
            CommandContext.Execute(new AddOrRemoveLogicalObjectCommand<FunctionalBlock>(module, block,
                AddOrRemoveOperation.Add, "FunctionalBlocks"));

            return true;
        }

        /// <summary>
        /// Finds the block among the module's own blocks and removes it with a single command. A
        /// block that is missing makes First throw, so reaching the end always means a removal
        /// command ran.
        /// </summary>
        private bool PerformRemoveFunctionalBlockFromModule(IDM_SystemDesignObject memberObject, Module module)
        {
            var block = GetFunctionalBlockByEdpBlock(memberObject, module);

            CommandContext.Execute(new AddOrRemoveLogicalObjectCommand<FunctionalBlock>(module, block,
                AddOrRemoveOperation.Remove, "FunctionalBlocks"));

            return true;
        }

        /// <summary>
        /// Only a designator change does anything: the target block takes both Designator and Title
        /// from the reference block. The result is true when at least one of the two properties was
        /// changed.
        /// </summary>
        private bool PerformChangeFunctionalBlock(TModificationKind kind, FunctionalBlock blockToChange,
            FunctionalBlock referenceBlock, IUpdateParameterOptions updateParameterOptions)
        {
            var result = false;

            if (kind == TModificationKind.Functional_Block_Designator)
            {
                // The SetProperty call is placed before "|| result" so it is always evaluated.
                // Written the other way round, short-circuiting would skip the Title update once
                // the Designator update had returned true.
                result = propertyCommandService.SetProperty(blockToChange, referenceBlock.Designator,
                    b => b.Designator, CommandContext) || result;

                result = propertyCommandService.SetProperty(blockToChange, referenceBlock.Title,
                    b => b.Title, CommandContext) || result;
            }

            return result;
        }

        /// <summary>
        /// Builds a throwaway reference block from the external object with no id generator; here
        /// it is only a source of new values. The block to change is then looked up document-wide
        /// by its external id.
        /// </summary>
        private bool PerformChangeFunctionalBlock(TModificationKind kind, IDM_SystemDesignObject objectToChange,
            IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            var referenceBlock = FunctionalBlockCreator.CreateBlock(referenceObject, null);
            if (referenceBlock == null)
                return false;

            var blockToChange = GetFunctionalBlockByEdpBlock(objectToChange, LogicalDocument);

            var result = false;

            // The Designator and Title changes share one transaction, so either both commit or
            // both roll back. The exception is rethrown so the outer handler still reports it.
            CommandContext.BeginTransaction();

            try
            {
                result = PerformChangeFunctionalBlock(kind, blockToChange, referenceBlock, updateParameterOptions);
                CommandContext.CommitTransaction();
            }
            catch
            {
                CommandContext.RollbackTransaction();
                throw;
            }

            return result;
        }

        /// <summary>
        /// A designator change is accepted only when the reference is a component or a sheet
        /// symbol, the two kinds handled by the block path.
        /// </summary>
        private bool ValidateChangeFunctionalBlock(TModificationKind kind, IDM_SystemDesignObject blockToChange,
            IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            if (kind != TModificationKind.Functional_Block_Designator)
                return false;

            if (!(referenceObject is IComponent || referenceObject is ISheetSymbol))
                return false;

            // There are not validations

            return true;
        }

        /// <summary>
        /// Support depends only on the modification kind: only a designator change is supported,
        /// whatever the objects.
        /// </summary>
        private bool CheckSupportChangeFunctionalBlock(TModificationKind kind, IDM_SystemDesignObject blockToChange,
            IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            return kind.InSet(
                    TModificationKind.Functional_Block_Designator
                );
        }

        /// <summary>
        /// Every operation dispatcher in this class follows this shape: Check, Validation and
        /// Perform each go to their own handler. An unknown mode throws
        /// ArgumentOutOfRangeException, which the public wrapper turns into a message box and
        /// false.
        /// </summary>
        private bool ChangeFunctionalBlock(TECO_Mode mode, TModificationKind kind, IDM_SystemDesignObject blockToChange,
            IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            switch (mode)
            {
                case TECO_Mode.Check:
                    return CheckSupportChangeFunctionalBlock(kind, blockToChange, referenceObject, updateParameterOptions);
                case TECO_Mode.Validation:
                    return ValidateChangeFunctionalBlock(kind, blockToChange, referenceObject, updateParameterOptions);
                case TECO_Mode.Perform:
                    return PerformChangeFunctionalBlock(kind, blockToChange, referenceObject, updateParameterOptions);
                default:
                    throw new ArgumentOutOfRangeException("mode");
            }
        }

        /// <summary>
        /// Uses the same id rule as blocks and components: the logical full id must equal the
        /// external unique id.
        /// </summary>
        private bool ModulesEquals(Module module, IDM_SystemDesignModule edpModule)
        {
            return string.Equals(module.GetIdFull(), edpModule.DM_UniqueId());
        }

        private Module GetDocumentModuleByEdpModule(IDM_SystemDesignModule edpModule)
        {
            // Only top-level document modules are searched. First throws when no module matches,
            // which is why ValidateRemoveModule checks for a match first.
            return LogicalDocument.Modules.Where(m => ModulesEquals(m, edpModule)).First();
        }

        private ModuleDocumentItem GetGraphicalModuleByLogicalModule(Module module)
        {
            // Flattens the items of all pages and picks the module item whose logical object is
            // this exact instance, compared by reference rather than by id. It throws when the
            // module is not drawn on any page.
            return DrawingDocument.Pages.SelectMany(page => page.Items).OfType<ModuleDocumentItem>().Where(m => ReferenceEquals(m.LogicalObject, module))
                .First();
        }

        /// <summary>
        /// Removal does not delete the logical module. It clears the module's BoardFileName and
        /// SourceProject in one transaction, detaching it from its external source, and returns
        /// true when either value actually changed.
        /// </summary>
        private bool PerformRemoveModule(IDM_SystemDesignModule edpModule)
        {
            var module = GetDocumentModuleByEdpModule(edpModule);

            var result = false;

            CommandContext.BeginTransaction();

            try
            {
                // The "null as string" gives the null a static type, so the generic SetProperty
                // call sees a string value.
                result = propertyCommandService.SetProperty(module, null as string, m => m.Source.BoardFileName, CommandContext) || result;
                result = propertyCommandService.SetProperty(module, null as string, m => m.Source.SourceProject, CommandContext) || result;

                CommandContext.CommitTransaction();
            }
            catch
            {
                CommandContext.RollbackTransaction();
                throw;
            }

            return result;
        }

        /// <summary>
        /// True only when some document module has a full id equal to the external unique id. The
        /// lookup used by PerformRemoveModule therefore cannot fail after a successful validation.
        /// </summary>
        private bool ValidateRemoveModule(IDM_SystemDesignModule moduleToRemove)
        {
            var moduleToRemoveUniqueId = moduleToRemove.DM_UniqueId();
            return LogicalDocument.Modules.Any(m => string.Equals(m.GetIdFull(), moduleToRemoveUniqueId));
        }

        private bool CheckSupportRemoveModule(IDM_SystemDesignModule moduleToRemove)
        {
            return true;
        }

        private bool RemoveModule(TECO_Mode mode, IDM_SystemDesignModule moduleToRemove)
        {
            switch (mode)
            {
                case TECO_Mode.Check:
                    return CheckSupportRemoveModule(moduleToRemove);
                case TECO_Mode.Validation:
                    return ValidateRemoveModule(moduleToRemove);
                case TECO_Mode.Perform:
                    return PerformRemoveModule(moduleToRemove);
                default:
                    throw new ArgumentOutOfRangeException("mode");
            }
        }

        /// <summary>
        /// A null board clears the stored name. Otherwise the board's full path is stored relative
        /// to the drawing file's path, as computed by PathHelper.
        /// </summary>
        private bool SetModuleBoard(Module module, IDocument board)
        {
            var boardFileName = board == null
                ? null
                : PathHelper.GetRelativePath(DrawingDocument.FileName, board.DM_FullPath());

            return propertyCommandService.SetProperty(module, boardFileName, m => m.Source.BoardFileName, CommandContext);
        }

        private bool SetModuleBoardByDefault(Module module, IProject edpProject)
        {
            // FirstOrDefault yields null for a project without boards, so in that case the
            // module's board name is cleared rather than set.
            var board = edpProject.GetBoards().FirstOrDefault();

            return SetModuleBoard(module, board);
        }

        private bool IsModuleBoardInProject(Module module, IProject edpProject)
        {
            // The stored name is relative, so it is first resolved against the drawing file's path
            // before it is compared with each board's full path using SameText.
            var moduleBoardFileNameAbsolute = PathHelper.GetAbsolutePath(DrawingDocument.FileName, module.Source.BoardFileName);

            return edpProject.GetBoards().Any(b => moduleBoardFileNameAbsolute.SameText(b.DM_FullPath()));
        }

        /// <summary>
        /// Acts only when the reference object is a project. If the module already names a board
        /// that belongs to that project, it is left alone and false is returned. Otherwise the
        /// module is pointed at the project's first board, or cleared if the project has none.
        /// </summary>
        private bool PerformChangeModuleFileName(IDM_SystemDesignModule edpModule, 
            IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            var project = referenceObject as IProject;

            if (project == null)
                return false;

            var module = GetDocumentModuleByEdpModule(edpModule);

            // The empty check comes first so an empty or null board name never reaches
            // GetAbsolutePath. For example, a module with an empty name always gets the project's
            // first board, while one whose board is listed in the project stays unchanged.
            if (!string.IsNullOrEmpty(module.Source.BoardFileName) && IsModuleBoardInProject(module, project))
                return false;

            return SetModuleBoardByDefault(module, project);
        }

        private bool PerformChangeModule(TModificationKind kind, IDM_SystemDesignModule moduleToChange,
            IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            // Short-circuit evaluation means any other modification kind returns false without
            // looking up the module.
            return kind == TModificationKind.Document_Modification_Module_Project
                && PerformChangeModuleFileName(moduleToChange, referenceObject, updateParameterOptions);
        }

        /// <summary>
        /// Accepts only a project-change modification whose reference object is a project; all
        /// other combinations are rejected.
        /// </summary>
        private bool ValidateChangeModule(TModificationKind kind, IDM_SystemDesignModule moduleToChange,
            IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            if (kind != TModificationKind.Document_Modification_Module_Project)
                return false;

            var refProject = referenceObject as IProject;

            if (refProject == null)
                return false;

            // There are not validations

            return true;
        }

        /// <summary>
        /// Support is decided by kind alone: only the module project modification is supported.
        /// </summary>
        private bool CheckSupportChangeModule(TModificationKind kind, IDM_SystemDesignModule moduleToChange,
            IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            return kind.InSet(
                    TModificationKind.Document_Modification_Module_Project
                );
        }

        private bool ChangeModule(TECO_Mode mode, TModificationKind kind, IDM_SystemDesignModule moduleToChange, IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            switch (mode)
            {
                case TECO_Mode.Check:
                    return CheckSupportChangeModule(kind, moduleToChange, referenceObject, updateParameterOptions);
                case TECO_Mode.Validation:
                    return ValidateChangeModule(kind, moduleToChange, referenceObject, updateParameterOptions);
                case TECO_Mode.Perform:
                    return PerformChangeModule(kind, moduleToChange, referenceObject, updateParameterOptions);
                default:
                    throw new ArgumentOutOfRangeException("mode");
            }
        }

        /// <summary>
        /// The functional-block test comes before the component test, so an object passing both is
        /// added as a block. Members of any other type add nothing and give false.
        /// </summary>
        private bool PerformAddMemberToModule(IDMObject referenceMember, IDMObject referenceParent, IDM_SystemDesignModule targetModule)
        {
            var module = GetDocumentModuleByEdpModule(targetModule);

            if (referenceMember.IsFunctionalBlock())
                return PerformAddFunctionalBlockToModule(referenceMember, referenceParent, module);

            if (referenceMember is IComponent)
                return PerformAddComponentToModule(referenceMember as IComponent, referenceParent, module);

            return false;
        }

        /// <summary>
        /// Accepts components and sheet symbols as members to add; any other member type is
        /// rejected.
        /// </summary>
        private bool ValidateAddMemberToModule(IDMObject referenceMember, IDMObject referenceParent, IDM_SystemDesignModule targetModule)
        {
            // There are not validations

            return referenceMember is IComponent || referenceMember is ISheetSymbol;
        }

        private bool CheckSupportAddMemberToModule(IDMObject referenceMember, IDMObject referenceParent, IDM_SystemDesignModule targetModule)
        {
            return true;
        }

        private bool AddMemberToModule(TECO_Mode mode, IDMObject referenceMember, IDMObject referenceParent, IDM_SystemDesignModule targetModule)
        {
            switch (mode)
            {
                case TECO_Mode.Check:
                    return CheckSupportAddMemberToModule(referenceMember, referenceParent, targetModule);
                case TECO_Mode.Validation:
                    return ValidateAddMemberToModule(referenceMember, referenceParent, targetModule);
                case TECO_Mode.Perform:
                    return PerformAddMemberToModule(referenceMember, referenceParent, targetModule);
                default:
                    throw new ArgumentOutOfRangeException("mode");
            }
        }

        /// <summary>
        /// Adding a component to a non-module, non-component parent is reported as supported only
        /// when that parent is a project. Both Validation and Perform return false for it.
        /// </summary>
        private bool AddComponent(TECO_Mode mode, IComponent referenceComponent, IDMObject referenceParent, IDMObject targetParent)
        {
            switch (mode)
            {
                case TECO_Mode.Check:
                    return targetParent is IProject;

                case TECO_Mode.Validation:
                    return false;

                case TECO_Mode.Perform:
                    return false;

                default:
                    throw new ArgumentOutOfRangeException("mode");
            }
        }

        /// <summary>
        /// The component test comes before the system-design-object test, so an object of both
        /// types is removed as a component. Other types remove nothing and give false.
        /// </summary>
        private bool PerformRemoveMemberFromModule(IDMObject memberObject, IDM_SystemDesignModule parentModule)
        {
            var module = GetDocumentModuleByEdpModule(parentModule);

            if (memberObject is IComponent)
                return PerformRemoveComponentFromModule(memberObject as IComponent, module);

            if (memberObject is IDM_SystemDesignObject)
                return PerformRemoveFunctionalBlockFromModule(memberObject as IDM_SystemDesignObject, module);

            return false;
        }

        /// <summary>
        /// Accepts system design objects and components, the two kinds the Perform path can route.
        /// </summary>
        private bool ValidateRemoveMemberFromModule(IDMObject memberObject, IDM_SystemDesignModule parentModule)
        {
            // There are not validations


            return memberObject is IDM_SystemDesignObject || memberObject is IComponent;
        }

        private bool CheckSupportRemoveMemberFromModule(IDMObject memberObject, IDM_SystemDesignModule parentModule)
        {
            return true;
        }

        private bool RemoveMemberFromModule(TECO_Mode mode, IDMObject memberObject, IDM_SystemDesignModule parentModule)
        {
            switch (mode)
            {
                case TECO_Mode.Check:
                    return CheckSupportRemoveMemberFromModule(memberObject, parentModule);
                case TECO_Mode.Validation:
                    return ValidateRemoveMemberFromModule(memberObject, parentModule);
                case TECO_Mode.Perform:
                    return PerformRemoveMemberFromModule(memberObject, parentModule);
                default:
                    throw new ArgumentOutOfRangeException("mode");
            }
        }

        /// <summary>
        /// Uses the same rule as blocks and modules: the logical full id must equal the external
        /// unique id.
        /// </summary>
        private bool ComponentsEquals(Component component, IComponent edpComponent)
        {
            return string.Equals(component.GetIdFull(), edpComponent.DM_UniqueId());
        }

        private Component GetComponentByEdpComponent(IComponent edpComponent, IEnumerable<Component> components)
        {
            // First throws when nothing matches, and picks the earliest match when ids repeat.
            return components.Where(c => ComponentsEquals(c, edpComponent)).First();
        }

        private Component GetComponentByEdpComponent(IComponent edpComponent, LogicalDocument document)
        {
            // Searches every Component among the document objects, across all modules.
            return GetComponentByEdpComponent(edpComponent, document.DocumentObjects.OfType<Component>());
        }

        private Component GetComponentByEdpComponent(IComponent edpComponent, Module module)
        {
            // Restricts the search to the components held by the given module.
            return GetComponentByEdpComponent(edpComponent, module.Components);
        }

        /// <summary>
        /// Single throws when no entry, or more than one entry, of the module has this full id.
        /// This is stricter than the First lookups used elsewhere.
        /// </summary>
        private BaseEntry GetEntryByFullPath(string path, Module module)
        {
            return module.Entries.Single(e => string.Equals(e.GetIdFull(), path));
        }

        /// <summary>
        /// The graphical module is found first, so a module without a drawn item fails before
        /// anything is created. A new logical component then gets its id from the document
        /// generator. An EcoObjectCreator places it into the drawn module, recording its commands
        /// in a builder, and those commands run in one transaction.
        /// </summary>
        private bool PerformAddComponentToModule(IComponent referenceComponent, IDMObject referenceParent,
            Module module)
        {
            var graphicalModule = GetGraphicalModuleByLogicalModule(module);

            var component = ComponentCreator.CreateComponent(referenceComponent, LogicalDocument.GenObjectId);

            var objectCreator = new EcoObjectCreator(DrawingDocument);

            // The creator is made with new rather than by the container, so its imports must be
            // satisfied here before PutComponentToModule uses them.
            componentCompositionService.SatisfyImportsOnce(objectCreator);

            var builder = new LogicalCommandBuilder(propertyCommandService, null);

            CommandContext.BeginTransaction();

            try
            {
                objectCreator.PutComponentToModule(component, graphicalModule, builder);
                // All commands recorded by the builder run inside the open transaction, so a
                // failure in any of them rolls back the whole placement before the exception is
                // rethrown.
                CommandContext.Execute(builder.Commands);
                CommandContext.CommitTransaction();
            }
            catch
            {
                CommandContext.RollbackTransaction();
                throw;
            }

            return true;
        }

        /// <summary>
        /// When the external component stands for a system entry, the out path is that entry's full
        /// id, and every part of the entry is removed. Otherwise only the single component with the
        /// matching id is removed. All removals are collected by one editor and executed as one
        /// multi-command.
        /// </summary>
        private bool PerformRemoveComponentFromModule(IComponent edpComponent, Module module)
        {
            Component[] components = null;

            string path;
            if (edpComponent.IsSystemEntryComponent(out path))
                components = GetEntryByFullPath(path, module).GetParts().ToArray();
            else
                components = new[] { GetComponentByEdpComponent(edpComponent, module) };

            // Only the entry branch can yield an empty array, when the entry has no parts. The
            // other branch either finds exactly one component or throws from First.
            if (components.IsNullOrEmpty())
                return false;

            var editor = new ComponentContainerEditor(propertyCommandService, null);
            foreach (var component in components)
            {
                editor.RemoveComponent(component);
            }

            CommandContext.Execute(editor.GetMultiCommand());

            return true;
        }

        /// <summary>
        /// A null command from GetCommand means no designator change was produced, so nothing runs
        /// and false is returned. Otherwise the designator change is executed together with, for
        /// each entry of the component, an entry designator regeneration and a visual invalidation.
        /// For example, a component with two entries gives five commands in one Execute call.
        /// </summary>
        private bool PerformChangeComponentDesignator(Component component, string newDesignator, IUpdateParameterOptions updateParameterOptions)
        {
            var changeDesignatorCommand = propertyCommandService.GetCommand(
                component, newDesignator, c => c.Designator, true, null);

            if (changeDesignatorCommand == null)
                return false;

            var changeDesignatorCommands = new List<ICommand>();

            changeDesignatorCommands.Add(changeDesignatorCommand);

            // The entry commands are appended after the designator change, so they follow it
            // within the same list.
            foreach (var entry in component.GetEntries())
            {
                changeDesignatorCommands.Add(GenEntryDesignatorCommand.Create(entry));
                changeDesignatorCommands.Add(new InvalidateVisualCommand(DrawingDocument, entry));
            }

            CommandContext.Execute(changeDesignatorCommands);

            return true;
        }

        /// <summary>
        /// The new designator is read from the reference through GetDesignator. A reference that is
        /// not a component changes nothing.
        /// </summary>
        private bool PerformChangeComponentDesignator(Component component, IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            var referenceComponent = referenceObject as IComponent;

            if (referenceComponent == null)
                return false;

            var designator = referenceComponent.GetDesignator();

            return PerformChangeComponentDesignator(component, designator, updateParameterOptions);
        }

        /// <summary>
        /// Copies the reference component's DM_Comment into the logical component's Comment.
        /// SetProperty decides whether a change occurred.
        /// </summary>
        private bool PerformChangeComponentComment(Component component, IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            var referenceComponent = referenceObject as IComponent;

            if (referenceComponent == null)
                return false;

            var comment = referenceComponent.DM_Comment();

            return propertyCommandService.SetProperty(component, comment, c => c.Comment, CommandContext);
        }

        /// <summary>
        /// Only comment and designator changes are handled; any other kind returns false without
        /// touching the component.
        /// </summary>
        private bool PerformChangeComponent(TModificationKind kind, Component component, IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            switch (kind)
            {
                case TModificationKind.Schematic_Modification_Component_Comment:
                    return PerformChangeComponentComment(component, referenceObject, updateParameterOptions);

                case TModificationKind.Schematic_Modification_Component_Designator:                    
                    return PerformChangeComponentDesignator(component, referenceObject, updateParameterOptions);

                default:
                    return false;
            }
        }

        /// <summary>
        /// The target is looked up document-wide by its external id before the transaction opens. A
        /// missing component therefore throws before any command is issued.
        /// </summary>
        private bool PerformChangeComponent(TModificationKind kind, IComponent edpComponent,
            IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            var component = GetComponentByEdpComponent(edpComponent, LogicalDocument);

            var result = false;

            CommandContext.BeginTransaction();
            
            try
            {
                result = PerformChangeComponent(kind, component, referenceObject, updateParameterOptions);
                CommandContext.CommitTransaction();
            }
            catch
            {
                CommandContext.RollbackTransaction();
                throw;
            }

            return result;
        }

        /// <summary>
        /// Accepts only comment or designator changes whose reference object is a component.
        /// </summary>
        private bool ValidateChangeComponent(TModificationKind kind, IComponent componentToChange,
            IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            if (!kind.InSet(
                    TModificationKind.Schematic_Modification_Component_Comment,
                    TModificationKind.Schematic_Modification_Component_Designator
                ))
                return false;

            if (!(referenceObject is IComponent))
                return false;

            // There are not validations

            return true;
        }

        /// <summary>
        /// Support depends on kind alone: comment and designator changes are supported.
        /// </summary>
        private bool CheckSupportChangeComponent(TModificationKind kind, IComponent componentToChange,
            IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            return kind.InSet(
                TModificationKind.Schematic_Modification_Component_Designator,
                TModificationKind.Schematic_Modification_Component_Comment
                );
        }

        private bool ChangeComponent(TECO_Mode mode, TModificationKind kind, IComponent componentToChange,
            IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            switch (mode)
            {
                case TECO_Mode.Check:
                    return CheckSupportChangeComponent(kind, componentToChange, referenceObject, updateParameterOptions);
                case TECO_Mode.Validation:
                    return ValidateChangeComponent(kind, componentToChange, referenceObject, updateParameterOptions);
                case TECO_Mode.Perform:
                    return PerformChangeComponent(kind, componentToChange, referenceObject, updateParameterOptions);
                default:
                    throw new ArgumentOutOfRangeException("mode");
            }
        }

        /// <summary>
        /// Finds the target component document-wide and builds a new pin from the external net
        /// item, using the component's source id and its id generator. CanAddPin may refuse the
        /// pin, giving false with no commands. Otherwise a ComponentEditor records the addition and
        /// runs it as one multi-command.
        /// </summary>
        private bool PerformAddMemberToComponent(IDMObject referenceMember, IDMObject referenceParent, IComponent targetComponent)
        {
            var component = GetComponentByEdpComponent(targetComponent, LogicalDocument);

            // The cast assumes the member is a net item, as Validation checks. Any other type
            // throws InvalidCastException, which the public wrapper reports as an error and false.
            var pin = PinCreator.CreatePin((INetItem)referenceMember, component.GetSourceId(),
                component.GenIdFunc());

            if (!ExternalData.SdObjectCreators.ComponentHelper.CanAddPin(component, pin, true))
                return false;

            var editor = new ComponentEditor(propertyCommandService, null);

            editor.AddPin(pin, component);

            CommandContext.Execute(editor.GetMultiCommand());

            return true;
        }

        /// <summary>
        /// Accepts only a net item that is a pin, matching the cast in the Perform path.
        /// </summary>
        private bool ValidateAddMemberToComponent(IDMObject referenceMember, IDMObject referenceParent, IComponent targetComponent)
        {
            var referenceNetItem = referenceMember as INetItem;

            if (referenceNetItem == null)
                return false;

            if (!referenceNetItem.IsPin())
                return false;

            // There are not validations

            return true;
        }

        private bool CheckSupportAddMemberToComponent(IDMObject referenceMember, IDMObject referenceParent, IComponent targetComponent)
        {
            return true;
        }

        private bool AddMemberToComponent(TECO_Mode mode, IDMObject referenceMember, IDMObject referenceParent, IComponent targetComponent)
        {
            switch (mode)
            {
                case TECO_Mode.Check:
                    return CheckSupportAddMemberToComponent(referenceMember, referenceParent, targetComponent);
                case TECO_Mode.Validation:
                    return ValidateAddMemberToComponent(referenceMember, referenceParent, targetComponent);
                case TECO_Mode.Perform:
                    return PerformAddMemberToComponent(referenceMember, referenceParent, targetComponent);
                default:
                    throw new ArgumentOutOfRangeException("mode");
            }
        }

        /// <summary>
        /// The member is cast directly to a net item and resolved to a logical pin by PinsEquals. A
        /// wrong type or a pin that is not found throws, and the error reaches the public wrapper.
        /// </summary>
        private bool PerformRemoveMemberFromComponent(IDMObject memberObject, IComponent edpComponent)
        {
            var component = GetComponentByEdpComponent(edpComponent, LogicalDocument);

            var referenceNetItem = (INetItem)memberObject;

            var pin = GetPinByEdpPin(referenceNetItem, component);

            var editor = new ComponentEditor(propertyCommandService, null);

            editor.RemovePin(pin);

            CommandContext.Execute(editor.GetMultiCommand());

            return true;
        }

        /// <summary>
        /// Accepts only a net item that is a pin, as the Perform path's cast requires.
        /// </summary>
        private bool ValidateRemoveMemberFromComponent(IDMObject memberObject, IComponent edpComponent)
        {
            var referenceNetItem = memberObject as INetItem;

            if (referenceNetItem == null)
                return false;

            if (!referenceNetItem.IsPin())
                return false;

            // There are not validations

            return true;
        }

        private bool CheckSupportRemoveMemberFromComponent(IDMObject memberObject, IComponent edpComponent)
        {
            return true;
        }

        private bool RemoveMemberFromComponent(TECO_Mode mode, IDMObject memberObject, IComponent parentComponent)
        {
            switch (mode)
            {
                case TECO_Mode.Check:
                    return CheckSupportRemoveMemberFromComponent(memberObject, parentComponent);
                case TECO_Mode.Validation:
                    return ValidateRemoveMemberFromComponent(memberObject, parentComponent);
                case TECO_Mode.Perform:
                    return PerformRemoveMemberFromComponent(memberObject, parentComponent);
                default:
                    throw new ArgumentOutOfRangeException("mode");
            }
        }

        #endregion

        #region Internal

        /// <summary>
        /// Stores only the drawing; the imported service fields are filled separately by
        /// composition.
        /// </summary>
        internal EcoImplementer(DrawingDocument drawingDocument)
        {
            DrawingDocument = drawingDocument;
        }

        #endregion

        #region Private Properties

        private DrawingDocument DrawingDocument { get; }

        /// <summary>
        /// Read through the drawing on each access rather than cached, so it always reflects the
        /// drawing's current logical document.
        /// </summary>
        private LogicalDocument LogicalDocument
        {
            get
            {
                return DrawingDocument.LogicalDocument;
            }
        }

        /// <summary>
        /// Every command and transaction in this class goes through this context, so they share the
        /// drawing's own command history.
        /// </summary>
        private ICommandContext CommandContext
        {
            get
            {
                return DrawingDocument.CommandContext;
            }
        }

        /// <summary>
        /// Names the logical document's file. It is used to find the external project and as the
        /// document shown with messages, while board paths are resolved against
        /// DrawingDocument.FileName.
        /// </summary>
        private string DocumentFileName => LogicalDocument.FileName;

        #endregion

        #region Private Methods

        /// <summary>
        /// Begin and End bracket a batch of ECO calls with BeginUpdate and EndUpdate on the command
        /// context. DM_Begin and DM_End should be called as a pair around the batch.
        /// </summary>
        private void Begin()
        {
            CommandContext.BeginUpdate();
        }

        private void End()
        {
            CommandContext.EndUpdate();
        }

        private bool AddObject(TECO_Mode mode, IDMObject referenceObject)
        {  
            throw new NotImplementedException();  
        }

        /// <summary>
        /// Routes module removals to the module handler.
        /// </summary>
        private bool RemoveObject(TECO_Mode mode, IDMObject objectToRemove)
        {
            if (objectToRemove is IDM_SystemDesignModule)
                return RemoveModule(mode, (IDM_SystemDesignModule)objectToRemove);

            throw new NotImplementedException();
        }

        /// <summary>
        /// The parent's type is tested first, for modules and then components. Only when the parent
        /// is neither is the member itself tested, so a component added to a project goes to
        /// AddComponent.
        /// </summary>
        private bool AddMemberToObject(TECO_Mode mode, IDMObject referenceMember, IDMObject referenceParent, IDMObject targetParent)
        {
            if (targetParent is IDM_SystemDesignModule)
                return AddMemberToModule(mode, referenceMember, referenceParent, (IDM_SystemDesignModule)targetParent);

            if (targetParent is IComponent)
                return AddMemberToComponent(mode, referenceMember, referenceParent, (IComponent)targetParent);

            if (referenceMember is IComponent)
                return AddComponent(mode, (IComponent)referenceMember, referenceParent, targetParent);

            throw new NotImplementedException();
        }

        /// <summary>
        /// The parent's type picks the route: module members and component members each go to their
        /// own handler.
        /// </summary>
        private bool RemoveMemberFromObject(TECO_Mode mode, IDMObject memberObject, IDMObject parentObject)
        {
            if (parentObject is IDM_SystemDesignModule)
                return RemoveMemberFromModule(mode, memberObject, (IDM_SystemDesignModule)parentObject);

            if (parentObject is IComponent)
                return RemoveMemberFromComponent(mode, memberObject, (IComponent)parentObject);

            throw new NotImplementedException();
        }

        /// <summary>
        /// Modification kinds are tested before object types, so a block designator change or any
        /// net kind goes to its handler regardless of the object's type. Only the remaining kinds
        /// are routed by whether the object is a module or a component. The block cast is direct
        /// and throws for other object types.
        /// </summary>
        private bool ChangeObject(TECO_Mode mode, TModificationKind kind, IDMObject objectToChange, IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            if (kind == TModificationKind.Functional_Block_Designator)
                return ChangeFunctionalBlock(mode, kind, (IDM_SystemDesignObject)objectToChange,
                    referenceObject, updateParameterOptions);

            if (kind.InSet(TModificationKind.Net_AddPinToNet, TModificationKind.Net_RemovePinFromNet))
                return AddOrRemovePinToOrFromNet(mode, kind, objectToChange, referenceObject, updateParameterOptions);

            if (kind == TModificationKind.Net_ChangeNetName)
                return ChangePinNetName(mode, objectToChange, referenceObject, updateParameterOptions);

            if (kind == TModificationKind.Net_SwapPins)
                return SwapPins(mode, objectToChange, referenceObject, updateParameterOptions);

            if (kind == TModificationKind.Net_ReplacePin)
                return ChangePin(mode, objectToChange, referenceObject, updateParameterOptions);

            if (objectToChange is IDM_SystemDesignModule)
                return ChangeModule(mode, kind, (IDM_SystemDesignModule)objectToChange, referenceObject, updateParameterOptions);

            if (objectToChange is IComponent)
                return ChangeComponent(mode, kind, (IComponent)objectToChange, referenceObject, updateParameterOptions);

            throw new NotImplementedException();
        }

        #endregion

        #region Messages

        /// <summary>
        /// The workspace and its messages manager are both optional. When either is missing, the
        /// message is dropped silently rather than raising an error. Each message is tagged with
        /// the source "SystemDesigner" and the logical document's file name.
        /// </summary>
        private void Message(string messageClass, string messageText, int imageIndex)
        {
            var messagesManager = DxpHelper.Workspace?.DM_MessagesManager();

            if (messagesManager == null)
                return;

            messagesManager.AddMessage(messageClass, messageText, "SystemDesigner", DocumentFileName,
                string.Empty, string.Empty, imageIndex, false, string.Empty, string.Empty);
        }
        
        /// <summary>
        /// Every error message from this class goes through here with the same fixed image index.
        /// </summary>
        private void MessageError(string messageClass, string messageText)
        {
            Message(messageClass, messageText, 8);
        }

        #endregion

        #region Comunication with EDP defined models

        /// <summary>
        /// The external project is located by the logical document's file name. Failing to find it
        /// throws, and the wrapper below turns that into an error message box.
        /// </summary>
        private Rt_UnifiedDataModel.IUnifiedDataModel GetDataModel()
        {
            var project = EdpHelper.GetProjectByDocumentFileName(DocumentFileName);

            if (project == null)
                throw new Exception($"Can't to get the project for document file name '{DocumentFileName}'.");

            return project.DM_DataModel();
        }

        /// <summary>
        /// Runs one dispatch inside BeginRead and EndRead on the project's data model. Every
        /// exception, whether from the project lookup, the lock or the handler, is caught and
        /// shown, and false is returned.
        /// </summary>
        private bool PerformWithBeginEndReadModel(Func<bool> func)
        {
            try
            {
                var dataModel = GetDataModel();

                // BeginRead sits outside the inner try so EndRead runs only after a successful
                // BeginRead. The finally block then releases the read lock even when the handler
                // throws.
                dataModel.BeginRead();

                try
                {
                    return func();
                }
                finally
                {
                    dataModel.EndRead();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show($"ECO error: {exception}", "Error", MessageBoxButton.OK, MessageBoxImage.Error);

                return false;
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// DM_Begin and DM_End are not wrapped, so they take no read lock and an exception from the
        /// command context reaches the caller.
        /// </summary>
        public void DM_Begin()
        {
            Begin();
        }

        public void DM_End()
        {
            End();
        }

        public bool DM_AddObject(TECO_Mode argMode, IDMObject argReferenceObject)
        {
            return PerformWithBeginEndReadModel(() => AddObject(argMode, argReferenceObject));
        }

        /// <summary>
        /// Each DM_ method from here on defers to its private dispatcher inside the read-lock
        /// wrapper. The arguments are captured by the lambda, and the mode meaning is the same for
        /// all of them.
        /// </summary>
        public bool DM_RemoveObject(TECO_Mode argMode, IDMObject argObjectToRemove)
        {
            return PerformWithBeginEndReadModel(() => RemoveObject(argMode, argObjectToRemove));
        }

        public bool DM_AddMemberToObject(TECO_Mode argMode, IDMObject argReferenceMember, IDMObject argReferenceParent, IDMObject argTargetParent)
        {
            return PerformWithBeginEndReadModel(() => AddMemberToObject(argMode, argReferenceMember, argReferenceParent, argTargetParent));
        }

        public bool DM_RemoveMemberFromObject(TECO_Mode argMode, IDMObject argMemberObject, IDMObject argParentObject)
        {
            return PerformWithBeginEndReadModel(() => RemoveMemberFromObject(argMode, argMemberObject, argParentObject));
        }

        public bool DM_ChangeObject(TECO_Mode argMode, TModificationKind argKind, IDMObject argObjectToChange, IDMObject argReferenceObject, IUpdateParameterOptions argUpdateParameterOptions)
        {
            return PerformWithBeginEndReadModel(() => ChangeObject(argMode, argKind, argObjectToChange, argReferenceObject, argUpdateParameterOptions));
        }
        
        #endregion

        #region Pin Operations

        /// <summary>
        /// The comparison depends on the kind of document that owns the external pin. On a
        /// schematic the pin's source id must equal the external unique id name. On a system design
        /// document the string form of the pin's own Id must match instead. Both comparisons are
        /// ordinal.
        /// </summary>
        private bool PinsEquals(Pin pin, INetItem edpPin)
        {
            var documentKind = edpPin.DM_OwnerDocument().DM_DocumentKind();

            if (documentKind.SameText("SCH"))
                return pin.GetSourceId() == edpPin.DM_UniqueIdName();

            if (documentKind.SameText("SdDoc"))
                return pin.Id.ToString() == edpPin.DM_UniqueIdName();

            throw new NotImplementedException();
        }

        private Pin GetPinByEdpPin(INetItem edpPin, Component component)
        {
            // Only the component's own pins are searched, and First throws when none matches.
            return component.Pins.Where(p => PinsEquals(p, edpPin)).First();
        }

        /// <summary>
        /// The reference must be a net item, and the object must resolve to a logical pin;
        /// otherwise false is returned. The update commands built by PinCreator are executed, and
        /// any exception they raise is swallowed as false, with no message box. The Pin cast sits
        /// outside that try and so still reaches the outer handler.
        /// </summary>
        private bool PerformChangePin(IDMObject objectToChange, IDMObject referenceObject,
            IUpdateParameterOptions updateParameterOptions)
        {
            var referenceNetItem = referenceObject as INetItem;

            if (referenceNetItem == null)
                return false;

            var pin = (Pin)EdpObjectHelper.TryToGetLogicalObjectByEdpObject(LogicalDocument, objectToChange);

            if (pin == null)
                return false;

            try
            {
                return PinCreator.GetCommandsToPinUpdate(referenceNetItem, pin, propertyCommandService).Execute(CommandContext);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Valid only when updating the pin from the reference would produce at least one command.
        /// A reference that already matches the pin is rejected, and so is one that makes command
        /// building throw.
        /// </summary>
        private bool ValidateChangePin(IDMObject objectToChange, IDMObject referenceObject,
            IUpdateParameterOptions updateParameterOptions)
        {
            var referenceNetItem = referenceObject as INetItem;

            if (referenceNetItem == null)
                return false;

            var pin = (Pin)EdpObjectHelper.TryToGetLogicalObjectByEdpObject(LogicalDocument, objectToChange);

            if (pin == null)
                return false;

            try
            {
                return PinCreator.GetCommandsToPinUpdate(referenceNetItem, pin, propertyCommandService).Any();
            }
            catch
            {
                return false;
            }
        }

        private bool CheckSupportChangePin(IDMObject objectToChange, IDMObject referenceObject,
            IUpdateParameterOptions updateParameterOptions)
        {
            return true;
        }

        private bool ChangePin(TECO_Mode mode, IDMObject objectToChange, IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            switch (mode)
            {
                case TECO_Mode.Check:
                    return CheckSupportChangePin(objectToChange, referenceObject, updateParameterOptions);

                case TECO_Mode.Validation:
                    return ValidateChangePin(objectToChange, referenceObject, updateParameterOptions);

                case TECO_Mode.Perform:
                    return PerformChangePin(objectToChange, referenceObject, updateParameterOptions);

                default:
                    throw new ArgumentOutOfRangeException($"{mode}");
            }
        }

        /// <summary>
        /// Adding and removing use the same step: the pin's external net name is set to the
        /// reference item's net name. After a successful validation, a pin with an empty net name
        /// and a reference on net "GND" becomes "GND". For a removal, the reference must have no
        /// net name, so that empty value replaces the pin's net name.
        /// </summary>
        private bool PerformAddOrRemovePinToOrFromNet(TModificationKind kind, IDMObject objectToChange,
            IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            var referenceNetItem = (INetItem)referenceObject;
            var pin = (Pin)EdpObjectHelper.TryToGetLogicalObjectByEdpObject(LogicalDocument, objectToChange);
            
            var editor = new PinEditor(propertyCommandService, null);
            editor.SetExternalNetName(pin, referenceNetItem.GetNetName(), null);

            return editor.GetMultiCommand().Execute(CommandContext);
        }

        /// <summary>
        /// Both the pin and the reference must resolve first. An add needs a pin that is not yet in
        /// a net and a reference that is; a remove needs the opposite. Each refusal also posts an
        /// error message to the workspace messages, while any other kind is rejected silently.
        /// </summary>
        private bool ValidateAddOrRemovePinToOrFromNet(TModificationKind kind, IDMObject objectToChange,
            IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            var referenceNetItem = referenceObject as INetItem;

            if (referenceNetItem == null)
                return false;

            var pin = (Pin)EdpObjectHelper.TryToGetLogicalObjectByEdpObject(LogicalDocument, objectToChange);

            if (pin == null)
                return false;

            switch (kind)
            {
                case TModificationKind.Net_AddPinToNet:
                    if (!string.IsNullOrEmpty(pin.ExternalNetName))
                    {
                        MessageError("Add Pin to Net", "The Pin is already in the Net");
                        return false;
                    }

                    if (string.IsNullOrEmpty(referenceNetItem.GetNetName()))
                    {
                        MessageError("Add Pin to Net", "The Reference Pin is not in the Net");
                        return false;
                    }

                    return true;

                case TModificationKind.Net_RemovePinFromNet:
                    if (string.IsNullOrEmpty(pin.ExternalNetName))
                    {
                        MessageError("Remove Pin from Net", "The Pin is not in the Net");
                        return false;
                    }

                    if (!string.IsNullOrEmpty(referenceNetItem.GetNetName()))
                    {
                        MessageError("Remove Pin from Net", "The Reference Pin is in the Net");
                        return false;
                    }

                    return true;

                default:
                    return false;
            }
        }

        private bool CheckSupportAddOrRemovePinToOrFromNet(TModificationKind kind, IDMObject objectToChange,
            IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            return true;
        }

        private bool AddOrRemovePinToOrFromNet(TECO_Mode mode, TModificationKind kind, IDMObject objectToChange,
            IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            switch (mode)
            {
                case TECO_Mode.Check:
                    return CheckSupportAddOrRemovePinToOrFromNet(kind, objectToChange, referenceObject, updateParameterOptions);

                case TECO_Mode.Validation:
                    return ValidateAddOrRemovePinToOrFromNet(kind, objectToChange, referenceObject, updateParameterOptions);

                case TECO_Mode.Perform:
                    return PerformAddOrRemovePinToOrFromNet(kind, objectToChange, referenceObject, updateParameterOptions);

                default:
                    throw new ArgumentOutOfRangeException($"{mode}");
            }
        }

        /// <summary>
        /// Sets the pin's external net name to the reference's net name as one multi-command. It
        /// relies on Validation having confirmed that the reference is a net item and the pin
        /// resolves.
        /// </summary>
        private bool PerformChangePinNetName(IDMObject objectToChange, IDMObject referenceObject,
            IUpdateParameterOptions updateParameterOptions)
        {
            var netName = ((INetItem)referenceObject).GetNetName();
            var pin = (Pin)EdpObjectHelper.TryToGetLogicalObjectByEdpObject(LogicalDocument, objectToChange);
            
            var editor = new PinEditor(propertyCommandService, null);
            editor.SetExternalNetName(pin, netName, null);

            return editor.GetMultiCommand().Execute(CommandContext);
        }

        /// <summary>
        /// The change is refused when the names are already equal under ordinal string.Equals. For
        /// example, a pin on "VCC" with a reference on "VCC" is refused, while a null name and an
        /// empty name count as different.
        /// </summary>
        private bool ValidateChangePinNetName(IDMObject objectToChange, IDMObject referenceObject,
            IUpdateParameterOptions updateParameterOptions)
        {
            var referenceNetItem = referenceObject as INetItem;

            if (referenceNetItem == null)
                return false;

            var pin = (Pin)EdpObjectHelper.TryToGetLogicalObjectByEdpObject(LogicalDocument, objectToChange);

            if (pin == null)
                return false;

            if (string.Equals(pin.ExternalNetName, referenceNetItem.GetNetName()))
                return false;

            return true;
        }

        private bool CheckSupportChangePinNetName(IDMObject objectToChange, IDMObject referenceObject,
            IUpdateParameterOptions updateParameterOptions)
        {
            return true;
        }

        private bool ChangePinNetName(TECO_Mode mode, IDMObject objectToChange, IDMObject referenceObject,
            IUpdateParameterOptions updateParameterOptions)
        {
            switch (mode)
            {
                case TECO_Mode.Check:
                    return CheckSupportChangePinNetName(objectToChange, referenceObject, updateParameterOptions);

                case TECO_Mode.Validation:
                    return ValidateChangePinNetName(objectToChange, referenceObject, updateParameterOptions);

                case TECO_Mode.Perform:
                    return PerformChangePinNetName(objectToChange, referenceObject, updateParameterOptions);

                default:
                    throw new ArgumentOutOfRangeException($"{mode}");
            }
        }

        /// <summary>
        /// The reference object resolves to the first pin and the changed object to the second.
        /// ConflictManager records the swap commands, which then run as one multi-command.
        /// </summary>
        private bool PerformSwapPins(IDMObject objectToChange, IDMObject referenceObject,
            IUpdateParameterOptions updateParameterOptions)
        {
            var pin1 = (Pin)EdpObjectHelper.TryToGetLogicalObjectByEdpObject(LogicalDocument, referenceObject);
            var pin2 = (Pin)EdpObjectHelper.TryToGetLogicalObjectByEdpObject(LogicalDocument, objectToChange);

            var manager = new ConflictManager(propertyCommandService, null);
            manager.SwapPins(pin1, pin2);

            return manager.GetMultiCommand().Execute(CommandContext);
        }

        /// <summary>
        /// The &amp;&amp; chain short-circuits, so both logical lookups run only when both objects
        /// are pins. The change is valid only when both pins also resolve in the logical document.
        /// </summary>
        private bool ValidateSwapPins(IDMObject objectToChange, IDMObject referenceObject,
            IUpdateParameterOptions updateParameterOptions)
        {
            return objectToChange.IsPin() 
                && referenceObject.IsPin()
                && EdpObjectHelper.TryToGetLogicalObjectByEdpObject(LogicalDocument, referenceObject) != null
                && EdpObjectHelper.TryToGetLogicalObjectByEdpObject(LogicalDocument, objectToChange) != null;
        }

        private bool CheckSupportSwapPins(IDMObject objectToChange, IDMObject referenceObject,
            IUpdateParameterOptions updateParameterOptions)
        {
            return true;
        }

        private bool SwapPins(TECO_Mode mode, IDMObject objectToChange, IDMObject referenceObject, IUpdateParameterOptions updateParameterOptions)
        {
            switch (mode)
            {
                case TECO_Mode.Check:
                    return CheckSupportSwapPins(objectToChange, referenceObject, updateParameterOptions);

                case TECO_Mode.Validation:
                    return ValidateSwapPins(objectToChange, referenceObject, updateParameterOptions);

                case TECO_Mode.Perform:
                    return PerformSwapPins(objectToChange, referenceObject, updateParameterOptions);

                default:
                    throw new ArgumentOutOfRangeException($"{mode}");
            }
        }
        #endregion
    }
}
