using RT_ProductFeatureInterfaces;

namespace Melnotro.Sch.DataModel.Utils
{
    /// <summary>
    /// Wrapper class for ISchematicFeatures
    /// </summary>
    public class SchematicFeatures : ISchematicFeatures
    {
        //Private data members.
        private int schLibSheetSizeX;
        /// <summary>
        /// The fields are copied once in the constructor, so later changes to the product features
        /// are not seen by this instance.
        /// </summary>
        private int schLibSheetSizeY;
        private bool dialogsInInteractiveProcesses;
        private bool pauseInteractiveProcesses;
        private bool useNewRouter;

        /// <summary>
        /// Construnctor
        /// </summary>
        public SchematicFeatures()
        {

            // Construction throws when no schematic features are available, so an instance always
            // holds values read from the product.
            this.Init();
        }

        /// <summary>
        /// Initialize SchematicFeatures properties
        /// </summary>
        private void Init()
        {
            // ProductFeatures may be null; that case and a null GetSchematicFeatures result both
            // lead to the exception below.
            ISchematicFeatures schematicFeatures = EDP.GlobalVars.ProductFeatures?.GetSchematicFeatures();
            if (schematicFeatures != null)
            {
                schLibSheetSizeX = schematicFeatures.SchLibSheetSizeX();
                schLibSheetSizeY = schematicFeatures.SchLibSheetSizeY();
                dialogsInInteractiveProcesses = schematicFeatures.DialogsInInteractiveProcesses();
                pauseInteractiveProcesses = schematicFeatures.PauseInteractiveProcesses();
                useNewRouter = schematicFeatures.UseNewRouter();
            }
            else
            {
                // An AccessViolationException is thrown with the SystemFeatures message, so
                // callers catching that type see both wrappers fail the same way.
                throw new System.AccessViolationException("SystemFeatures initialization failed");
            }
        }

        /// <summary>
        /// Wrapper for ISchematicFeatures.SchLibSheetSizeX
        /// </summary>
        /// <returns>SchLibSheetSizeX equivalent in internal units</returns>
        public int SchLibSheetSizeX()
        {
            return (schLibSheetSizeX);
        }

        /// <summary>
        /// Wrapper for ISchematicFeatures.SchLibSheetSizeY
        /// </summary>
        /// <returns>SchLibSheetSizeY equivalent in internal units</returns>
        public int SchLibSheetSizeY()
        {
            return (schLibSheetSizeY);
        }

        /// <summary>
        /// Wrapper for ISchematicFeatures.DialogsInInteractiveProcesses
        /// </summary>
        /// <returns>The use dialog box in schematic mouse and keyboard event handling option.</returns>
        public bool DialogsInInteractiveProcesses()
        {
            return (dialogsInInteractiveProcesses);
        }

        /// <summary>
        /// Wrapper for ISchematicFeatures.PauseInteractiveProcesses
        /// </summary>
        /// <returns>whether to pause interactive processes when the background interaction event is triggered</returns>
        public bool PauseInteractiveProcesses()
        {
            return (pauseInteractiveProcesses);
        }

        /// <summary>
        /// Wrapper for ISchematicFeatures.UseNewRouter
        /// </summary>
        /// <returns>whether to use the new router supporting electrical grid constrained wire routing</returns>
        public bool UseNewRouter()
        {
            return (useNewRouter);
        }
    }
}
