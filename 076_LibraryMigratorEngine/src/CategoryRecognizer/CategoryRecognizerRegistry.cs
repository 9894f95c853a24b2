/*
 * Holds an ordered list of category recognizers and uses it to pick a category name for a
 * component, or a component type for a category. Recognizers are tried in registration order, and
 * the first one that accepts wins, so that order is the priority. Recognition makes two passes
 * over the same list: first on the designator, then, only if nothing matched, on the component
 * name through the extended check. All recognizers share the one server data provider given to the
 * constructor.
 */
using System.Collections.Generic;
using System.Linq;
using LibraryMigrator.Contracts;
using LibraryMigrator.Engine.Interfaces;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
    public class CategoryRecognizerRegistry
    {
        /// <summary>
        /// Filled only in the constructor, because the register method is private and called
        /// nowhere else. Its order decides which recognizer wins when several would accept the same
        /// component.
        /// </summary>
        private readonly List<CategoryRecognizerBase> recognizerList = new List<CategoryRecognizerBase>();

        public CategoryRecognizerRegistry(IServerDataProvider serverDataProvider)
        {
            // First try priority recognizer
            RegisterCategoryRecognizer(new CategoryRecognizerResistor(serverDataProvider));

            // Resistor, registered above, also accepts a component with a null or empty designator
            // when its description-like parameters look like a resistor. Such parts are therefore
            // claimed before any recognizer registered from here on is asked.
            RegisterCategoryRecognizer(new CategoryRecognizerCapacitor(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerAmplifier(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerInductor(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerTransformer(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerTransistor(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerIC(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerPCBModule(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerLED(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerDiode(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerCrystalAndOscilator(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerConnector(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerSwitch(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerSocket(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerRelay(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerMetalScreeningBox(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerHeatSink(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerFuse(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerFastener(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerBattery(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerFilter(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerTestPoint(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerMemory(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerPowerSupply(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerCable(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerMechanical(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerDataConverter(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerProcessor(serverDataProvider));
            RegisterCategoryRecognizer(new CategoryRecognizerLogic(serverDataProvider));
            
            // KEEP THIS LAST
            RegisterCategoryRecognizer(new CategoryRecognizerInterface(serverDataProvider));
        }

        /// <summary>
        /// Example: a part whose designator matches no pattern but whose name is "DIP Switch 4"
        /// falls through to the second pass. There the switch recognizer accepts it, unless an
        /// earlier-registered recognizer's extended check claims it first. With no match in either
        /// pass, the result is the fixed text "Uncategorized".
        /// </summary>
        public string Recognize(ComponentData component)
        {
            foreach (CategoryRecognizerBase recognizer in recognizerList)
            {
                if (recognizer.TryRecognize(component.Designator, component.Parameters))
                    return recognizer.Category();
            }

            foreach (CategoryRecognizerBase recognizerExt in recognizerList)
            {
                if (recognizerExt.TryRecognizeExt(component.Name, component.Parameters))
                    return recognizerExt.Category();
            }

            return "Uncategorized";
        }

        public string TryRecognizeComponentType(string category)
        {
            // Returns the component type of the first recognizer whose category Utils.IsSameText
            // treats as equal to the given one. The result is null when no recognizer matches, or
            // when that recognizer's own lookups all return null.
            return recognizerList.FirstOrDefault(i => Utils.IsSameText(i.Category(), category))?.FindComponentType();
        }

        private void RegisterCategoryRecognizer(CategoryRecognizerBase recognizer)
        {
            recognizerList.Add(recognizer);
        }
    }
}
