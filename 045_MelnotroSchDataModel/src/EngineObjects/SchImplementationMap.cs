/*
 * Keeps a set of map definers at this container's own level, one per interface designator compared
 * case-insensitively, and converts the set to and from a text form such as "(1:A),(2:B)". Parsing
 * splits the text into one string per definer, builds a temporary definer from each and merges it
 * by interface designator: non-trivial entries overwrite or add, trivial entries remove a matching
 * definer. Output walks the owning component's pins for the current mode and writes each pin's
 * mapped designators, or the pin's own designator when no definer matches.
 */
using System;
using System.Linq;
using System.Text;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchImplementationMap : SchBasicContainer
    {
        public SchDataImplementationMap DataObject
        {
            get { return GetDataObject() as SchDataImplementationMap; }
        }
        public SchImplementation Implementation { get; internal set; }

        protected SchImplementationMap(SchDataImplementationMap dataObject) : base(dataObject)
        {
        }

        public static SchImplementationMap Create(SchDataImplementationMap dataObject)
        {
            var mapObject = new SchImplementationMap(dataObject);
            mapObject.Init();
            return mapObject;
        }

        public void SetState_MapFromString(string mapString)
        {
            // Clearing first makes this a full replace, whereas Update_MapFromString alone only
            // merges into the definers already held.
            FreeAllContainedObjects();
            Update_MapFromString(mapString);
        }

        public string MapAsString()
        {
            var stringBuilder = new StringBuilder();
            // When the implementation's container is not a component, no pins are walked and an
            // empty string is returned.
            if (Implementation.Container is SchComponent component)
            {
                var pinsCount = component.GetState_PinsForAllParts_ForCurrentMode_Count();
                for (int i = 0; i < pinsCount; i++)
                {
                    string interfaceDesignator = component.GetState_Pins_Pin(i).GetState_Designator();

                    stringBuilder.Append('(');
                    stringBuilder.Append(interfaceDesignator);
                    stringBuilder.Append(':');

                    // Example: pins "1" and "2", with only "2" mapped to "B", give "(1:1),(2:B)".
                    var mapDefiner = GetState_DefinerByInterfaceDesignator(interfaceDesignator);
                    if (mapDefiner != null)
                    {
                        stringBuilder.Append(mapDefiner.GetState_Designators_Implementation_AsString());
                    }
                    else
                    {
                        stringBuilder.Append(interfaceDesignator);
                    }

                    stringBuilder.Append(')');
                    // Commas go only between entries, so there is no trailing separator.
                    if (i != pinsCount - 1)
                    {
                        stringBuilder.Append(',');
                    }
                }
            }
            return stringBuilder.ToString();
        }

        public SchMapDefiner GetState_DefinerByInterfaceDesignator(string interfaceDesignator)
        {
            // Searches only direct children and returns the first case-insensitive match, or null
            // when none exists.
            return SchIterator.GetObjects<SchMapDefiner>(DataObject, TLookupDepth.This, TObjectId.eMapDefiner)
                .FirstOrDefault(mapDefiner => string.Equals(interfaceDesignator,
                    mapDefiner.GetState_Designator_Interface(), StringComparison.OrdinalIgnoreCase));
        }

        public void Update_MapFromString(string mapString)
        {
            if (!string.IsNullOrEmpty(mapString))
            {
                // Splitting "(1:A),(2:B)" on ")," gives "(1:A" and "(2:B)"; TrimStart then yields
                // "1:A" and "2:B)", and the last piece keeps its closing parenthesis.
                var stringSplitOptions = new[] {"),"};
                var mapDefineStrings = mapString.Split(stringSplitOptions, StringSplitOptions.RemoveEmptyEntries);
                foreach (var mapDefinerString in mapDefineStrings)
                {
                    string mapDefinerWithoutParenthesis = mapDefinerString.TrimStart(' ', ',', '(');
                    UpdateOrAddMapDefinerFromString(mapDefinerWithoutParenthesis);
                }
            }
        }

        private void UpdateOrAddMapDefinerFromString(string mapDefinerString)
        {
            // The definer is built with no data object, only so the string can be parsed; it is
            // destroyed on every path except a successful add.
            var newMapDefiner = SchMapDefiner.Create(null);
            newMapDefiner.SetState_AllFromString(mapDefinerString);
            var existingMapDefiner =
                GetState_DefinerByInterfaceDesignator(newMapDefiner.DataObject.GetDesignatorInterface());

            if (existingMapDefiner != null)
            {
                // Copying onto the existing definer keeps the object already held in the container
                // rather than swapping instances.
                if (!newMapDefiner.GetState_IsTrivial())
                {
                    newMapDefiner.I_CopyTo_ForgetOriginal(existingMapDefiner);
                    newMapDefiner.DestroyObject();
                }
                else
                {
                    // A trivial entry clears any existing definer for that designator instead of
                    // being stored.
                    if (RemoveMapDefinerIfPossible(existingMapDefiner))
                    {
                        existingMapDefiner.DestroyObject();
                    }
                    newMapDefiner.DestroyObject();
                }
            }
            else
            {
                // A trivial definer with no existing match is dropped rather than added.
                if (newMapDefiner.GetState_IsTrivial() || !AddMapDefinerIfPossible(newMapDefiner))
                {
                    newMapDefiner.DestroyObject();
                }
            }
        }

        public void RemoveTrivialDefiners()
        {
            // Only definers directly in this container are checked.
            var trivialMapDefiners = SchIterator.GetObjects<SchMapDefiner>(DataObject, TLookupDepth.This, TObjectId.eMapDefiner)
                .Where(mapDefiner => mapDefiner.GetState_IsTrivial());

            foreach (var trivialMapDefiner in trivialMapDefiners)
            {
                if (RemoveMapDefinerIfPossible(trivialMapDefiner))
                {
                    trivialMapDefiner.DestroyObject();
                }
            }
        }

        public bool AddMapDefinerIfPossible(SchMapDefiner mapDefiner)
        {
            // Refusing a second definer with the same interface designator keeps lookups by
            // designator unambiguous.
            if (GetState_DefinerByInterfaceDesignator(mapDefiner.DataObject.GetDesignatorInterface()) == null)
            {
                AddContainedObject(mapDefiner);
                return true;
            }
            return false;
        }

        public bool RemoveMapDefinerIfPossible(SchMapDefiner mapDefiner)
        {
            // The check matches by designator, not identity, but the object actually passed in is
            // the one removed.
            if (GetState_DefinerByInterfaceDesignator(mapDefiner.DataObject.GetDesignatorInterface()) != null)
            {
                RemoveContainedObject(mapDefiner);
                return true;
            }
            return false;
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eImplementationMap;
        }

        public override string GetState_IdentifierString()
        {
            if (Implementation == null)
            {
                return string.Empty;
            }

            // For example, an implementation whose text is "X" gives "Map for X".
            var prefix = "Map for ";
            return prefix + Implementation.GetState_Text();
        }

        public override bool Import_FromUser()
        {
            // The map offers no user import and always reports false.
            return false;
        }

        public override void ExportToDebug()
        {
            // Debug output is delegated to each definer held directly in this container.
            foreach (var mapDefiner in SchIterator.GetObjects<SchMapDefiner>(DataObject, TLookupDepth.This, TObjectId.eMapDefiner))
            {
                mapDefiner.ExportToDebug();
            }
        }
    }
}
