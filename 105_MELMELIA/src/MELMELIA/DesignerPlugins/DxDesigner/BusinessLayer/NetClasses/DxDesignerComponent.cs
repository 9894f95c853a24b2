/*
 * Wraps one ViewDraw component whose reference designator is not blank. Its attributes are copied
 * into a name-to-value cache at construction and again after each categorisation change.
 * Description, Value and CategorisationString read that cache, while Pins queries the live
 * connections on every enumeration. SetCategorisationString either adds an invisible attribute or
 * edits the existing one, then rebuilds the cache and checks the result.
 */
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MELMELIA.DesignerPlugins.Common.Properties;

namespace MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer.NetClasses
{
    public class DxDesignerComponent : IDesignerComponent
    {
        #region Private data

        /// <summary>
        /// A categorisation equal to this value is treated as missing, so SetCategorisationString
        /// adds a new attribute instead of editing the existing one.
        /// </summary>
        private const string DeletedAttributeValue = "None";

        /// <summary>
        /// Cache mapping attribute name to value. The first value seen for a name is the one kept.
        /// </summary>
        private Dictionary<string, string> m_attributes = new Dictionary<string, string>();
        private readonly ViewDraw.IVdComp m_cmp;

        /// <summary>
        /// Tried in order, and the first non-empty value becomes the description.
        /// </summary>
        private static readonly IReadOnlyCollection<string> DescriptionAttributes = new ReadOnlyCollection<string>(new[]
        {
            "Description",
            "DEVICE",
            "Part Number",
            "Comment"
        });

        /// <summary>
        /// Comment appears in both lists, so a component whose only text attribute is Comment
        /// returns it as both Description and Value.
        /// </summary>
        private static readonly IReadOnlyCollection<string> ValueAttributes = new ReadOnlyCollection<string>(new[]
        {
            "Value",
            "VALUE",
            "Comment"
        });

        #endregion

        #region Constructor

        public DxDesignerComponent(ViewDraw.IVdComp cmp)
        {
            // Rejected here so that Reference is never blank. The importer filters these
            // components out before construction.
            if (string.IsNullOrWhiteSpace(cmp.Refdes))
            {
                throw new ArgumentException("Cannot create a component from this object.");
            }
            m_cmp = cmp;
            FindAttributes();
        }

        #endregion

        #region IDesignerComponent

        public string Reference { get { return m_cmp.Refdes; } }

        /// <summary>
        /// Returns the same Refdes as Reference.
        /// </summary>
        public string LogicalReference { get { return m_cmp.Refdes; } }


        public string Description
        {
            get { return GetAttributeValue(DescriptionAttributes); }
        }

        public string Value { get { return GetAttributeValue(ValueAttributes); } }

        public string CategorisationString
        {
            get { return GetAttributeValue(Resources.Melmelia_Parameter); }
        }

		/// <summary>
		/// Each enumeration asks COM for the connections again, walking 1-based indices.
		/// Connections with no component pin or a blank pin number are skipped.
		/// </summary>
		public IEnumerable<MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses.IDesignerPin> Pins
		{
			get
			{
				ViewDraw.IVdObjs connections = m_cmp.GetConnections();
				for (int i = 1; i <= connections.Count; i++)
				{
					ViewDraw.IVdConnection c = connections.Item(i) as ViewDraw.IVdConnection;
                    if (!string.IsNullOrWhiteSpace(c.CompPin?.Number))
				    {
				        yield return new DxDesignerPin(c);
				    }
				}
			}
		}

        public MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses.IDesignerPin GetPin(string pinNumber)
        {
            // Does a linear scan over a fresh enumeration. Returns the first pin with that number,
            // or null when none matches.
            return Pins.FirstOrDefault(p => p.Number == pinNumber);
        }

        /// <summary>
        /// Returns true only if the rebuilt cache then holds exactly the requested value. For
        /// example, with no categorisation attribute and a categorisation of X, the code adds the
        /// text parameter-name=X with the invisible flag at position 0,0. It then checks the
        /// returned attribute's name and value before rereading the attributes.
        /// </summary>
        public bool SetCategorisationString(string categorisation)
        {
            if (CategorisationString == null || CategorisationString == DeletedAttributeValue)
            {
                string attributeString = Resources.Melmelia_Parameter + "=" + categorisation;
                ViewDraw.IVdAttr a = m_cmp.AddAttribute(attributeString, 0, 0, ViewDraw.VdVisibilityFlag.VDINVISIBLE);
                if (a?.Name != Resources.Melmelia_Parameter || a.EitherValue != categorisation)
                {
                    return false;
                }
            }
            else
            {
                // The cache holds a value, so the live attribute is looked up. Returns false if
                // the component no longer has it.
                ViewDraw.IVdAttr a = m_cmp.FindAttribute(Resources.Melmelia_Parameter);
                if(a == null)
                {
                    return false;
                }
                a.EitherValue = categorisation;
            }

            // The cache is stale after the change, so it must be rebuilt before the final
            // comparison.
            FindAttributes();
            return CategorisationString == categorisation;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Instance attributes are read before symbol-block attributes. An attribute set on the
        /// component therefore overrides one with the same name on its symbol.
        /// </summary>
        private void FindAttributes()
        {
            m_attributes.Clear();
            ViewDraw.IVdObjs cmpAttributes = m_cmp.Attributes;
            for (int i = 1; i <= cmpAttributes.Count; i++)
            {
                ViewDraw.IVdAttr a = cmpAttributes.Item(i) as ViewDraw.IVdAttr;
                if (!m_attributes.ContainsKey(a.Name))
                {
                    m_attributes.Add(a.Name, a.EitherValue);
                }
            }
            ViewDraw.IVdObjs blkAttributes = m_cmp.SymbolBlock.Attributes;
            for (int i = 1; i <= blkAttributes.Count; i++)
            {
                ViewDraw.IVdAttr a = blkAttributes.Item(i) as ViewDraw.IVdAttr;
                if (!m_attributes.ContainsKey(a.Name))
                {
                    m_attributes.Add(a.Name, a.EitherValue);
                }
            }
        }

        private string GetAttributeValue(IEnumerable<string> attributeNames)
        {
            // Returns null when no name in the list has a non-empty value.
            return attributeNames.Select(n => GetAttributeValue(n)).FirstOrDefault(a => !string.IsNullOrEmpty(a));
        }

        private string GetAttributeValue(string attributeName)
        {
            string value;
            return m_attributes.TryGetValue(attributeName, out value) ? value : null;
        }

        #endregion
    }
}
