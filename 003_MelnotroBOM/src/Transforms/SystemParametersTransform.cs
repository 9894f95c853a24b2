/*
 * Adds system parameters to every component: its id, its catalog id and its parent's id, or an
 * empty parent id when it is not an alternate. Non-alternate components also get a running row
 * number. The schema is changed in place and returned.
 */
using Melnotro.BOM.Schema;


namespace Melnotro.BOM.Transforms
{
    public sealed class SystemParametersTransform : IBomSchemaTransform
    {
        #region Static
        public static IBomSchemaTransform Default
        { get { return new SystemParametersTransform(); } }
        #endregion

        #region Ctor
        private SystemParametersTransform() { }
        #endregion

        #region IBomDataTransform
        public IBomSchema TransformSchema(IBomSchema schema)
        {
            AddSystemParameters(schema);
            return schema;
        }
        #endregion

        #region Implementation
        private void AddSystemParameters(IBomSchema schema)
        {
            // The count rises only for non-alternates, so for components A, an alternate of A, and
            // B, A gets 1 and B gets 2.
            int index = 0;
            foreach (var component in schema.Components)
            {
                component.Parameters.AddSystem("%ID%", component.Id.ToString());
                component.Parameters.AddSystem("%CATALOGID%", component.CatalogId.ToString());

                if (component.IsAlternate())
                {
                    // Alternates read Parent.Id, so they need Parent set; BomAlternativeComponent
                    // sets it in its constructor.
                    component.Parameters.AddSystem("%PARENTID%", component.Parent.Id.ToString());
                }
                else
                {
                    component.Parameters.AddSystem("%PARENTID%", "");
                    component.Parameters.AddSystem("#", index += 1);
                }


            }
        }
        #endregion
    }
}
