/*
 * Supplies the common shape of a connection default. A subclass picks the connection type and
 * designator source and provides the line style and preset members. Nets, net groups, entries,
 * parameters and sources read as empty arrays, empty strings or zero, and the add, remove and set
 * calls on them do nothing. The line color and preset id members are virtual, with neutral
 * defaults for subclasses that do not override them.
 */
using System;
using Melnotro.Designer.SdDrawing.Modules.Drawing;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Nets;
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using RT_ClientServerInterface;
using RT_SystemDesign.ECO;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults
{
    public abstract class PrimitiveDefaultsConnectionBaseAdapter : PrimitiveDefaultsAdapter<DocumentDefault>,
        IConnectionDrawingObject, ILineStyleHolder
    {
        /// <summary>
        /// Fixed at construction by the subclass. SetConnectionType ignores its argument, so
        /// GetConnectionType always returns this value.
        /// </summary>
        private readonly TSdConnectionType connectionType;

        public PrimitiveDefaultsConnectionBaseAdapter(DocumentDefault documentDefault,
            IDefaultPrimitivesOptionsPageParams optionsPageParams,
            TSdConnectionType connectionType)
            : base(documentDefault, optionsPageParams)
        {
            this.connectionType = connectionType;
        }

        /// <summary>
        /// Returned as is by GetDesignator; the direct connection subclass builds it once in its
        /// constructor.
        /// </summary>
        protected abstract ILinkedPropertySource DesignatorSource { get; }

        public int GetIdentity()
        {
            return 0;
        }

        public ObjectType GetPrimitiveType()
        {
            return ObjectType.Connection;
        }

        public IDrawingDocument GetGraphicalDocument()
        {
            return null;
        }

        public bool GetSelectedState()
        {
            return false;
        }

        public ILinkedPropertySource GetDesignator()
        {
            return DesignatorSource;
        }

        public void AddParameter(string name, string value)
        {

        }

        public void RemoveParameter(string parameterName)
        {

        }

        public IDrawingObjectParameter[] GetParameters()
        {
            return CollectionHelper.Empty<IDrawingObjectParameter>();
        }

        public string GetSource()
        {
            return String.Empty;
        }

        public void SetSource(string value)
        {

        }

        public string[] GetSources()
        {
            return CollectionHelper.Empty<string>();
        }

        public TSdConnectionType GetConnectionType()
        {
            return connectionType;
        }

        public void SetConnectionType(TSdConnectionType connectionType)
        {

        }

        public IDrawingObjectConnectionNet[] GetConnectionNets()
        {
            return CollectionHelper.Empty<IDrawingObjectConnectionNet>();
        }

        public IDrawingObjectConnectionEntry[] GetConnectionEntries()
        {
            return CollectionHelper.Empty<IDrawingObjectConnectionEntry>();
        }

        public int GetNumberOfConnections()
        {
            return 0;
        }

        public string GetSourceRelativePath(string fileName)
        {
            return String.Empty;
        }

        public void AddWire()
        {

        }

        public void RemoveWire(int key)
        {

        }

        public void SetSelectedEntry(IDrawingObjectConnectionEntry selectedEntry)
        {

        }

        public void AddPartToEntry()
        {

        }

        public void RemovePartFromEntry(int key)
        {

        }

        public IDrawingObjectConnectionNetGroup[] GetConnectionNetGroups()
        {
            // Unlike the sibling getters, this allocates a new empty array on each call instead of
            // using CollectionHelper.Empty.
            return new IDrawingObjectConnectionNetGroup[] { };
        }
        public void AddNet(int key)
        {

        }

        public void AddNetGroup()
        {

        }

        public void RemoveNet(int key)
        {

        }

        public void RemoveNetGroup(int key)
        {

        }

        /// <summary>
        /// Always false, consistent with AddWire doing nothing.
        /// </summary>
        public bool CanAddWire()
        {
            return false;
        }

        /// <summary>
        /// Returns 0, and the matching setter ignores its value, unless a subclass overrides both.
        /// </summary>
        public virtual uint GetLineColor()
        {
            return 0;
        }

        public virtual void SetLineColor(uint value)
        {
            
        }

        /// <summary>
        /// Returns 0 boxed as uint, so callers that unbox must expect uint here; the direct
        /// connection subclass returns its stored id instead.
        /// </summary>
        public virtual object GetThicknessPresetId()
        {
            return 0u;
        }

        public virtual void SetThicknessPresetId(object value)
        {

        }

        public virtual object GetDashPatternPresetId()
        {
            return 0u;
        }

        public virtual void SetDashPatternPresetId(object value)
        {

        }

        /// <summary>
        /// Subclasses bind these members to their own stored line style and preset lists.
        /// </summary>
        public abstract LineStyle GetLineStyle();
        public abstract void SetLineStyle(LineStyle lineStyle);

        public abstract LineThicknessPreset[] GetLineThicknessPresets();

        public abstract LineStyleSettings GetLineStyleSettings();
    }
}
