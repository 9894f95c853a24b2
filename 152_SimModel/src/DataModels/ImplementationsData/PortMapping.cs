/*
 * Holds the pairing between schematic pin designators and model pin names as two parallel lists,
 * where entry i of one belongs with entry i of the other. The constructor parses a map string of
 * the form "(sch:model),(sch:model)". It then maps any schematic pin missing from the string to a
 * model pin of the same name. Lookups work in either direction, CheckPortMap validates the mapping
 * against a netlist template, SetMap edits existing pairs, and GetPortMapAsString writes the lists
 * back out in the same format. SchPin is the pin record the constructor's pin list is made of.
 */
using System.Collections.Generic;
using SimModel.Infrastructure;
using SimModel.Properties;

namespace SimModel.DataModels.ImplementationsData
{
    public class PortMapping
    {
        /// <summary>
        /// Model pin text meaning not connected. Such pins are ignored when CheckPortMap counts,
        /// and GetPortMapAsString puts this tag in place of the localized resource text.
        /// </summary>
        private const string PinNotConnectedTagKey = "NC";
        /// <summary>
        /// Parallel to schematicPinList; every add in this class adds to both lists, so their
        /// lengths stay equal.
        /// </summary>
        private readonly List<string> modelPinList;
        private readonly List<string> schematicPinList;

        public PortMapping(string portMapStr, List<string> modelPinNames, IList<SchPin> schPinList)
        {
            var schPin = string.Empty;
            var modelPin = string.Empty;
            modelPinList = new List<string>();
            schematicPinList = new List<string>();
            var mapStr = portMapStr;
            var colonPos = 1;
            // StringUtils positions are 1-based, with 0 meaning not found. Trace for
            // "(1:A),(2:B)": the colon is at 3, "(" at 1 and ")" at 5, which gives pin "1" mapped
            // to "A". Deleting 5 characters from position 1 leaves ",(2:B)", the leading comma is
            // removed, and the next pass reads "2" to "B". The loop ends once no colon remains.
            while (colonPos > 0)
            {
                colonPos = StringUtils.Pos(":", mapStr);
                if (colonPos > 0)
                {
                    var leftBracketPos = StringUtils.Pos("(", mapStr);
                    if (leftBracketPos > 0)
                    {
                        schPin = StringUtils.Copy(mapStr, leftBracketPos + 1, colonPos - leftBracketPos - 1);
                    }
                    var rightBracketPos = StringUtils.Pos(")", mapStr);
                    if (rightBracketPos > 0)
                    {
                        modelPin = StringUtils.Copy(mapStr, colonPos + 1, rightBracketPos - colonPos - 1);
                    }
                    // A schematic pin seen a second time is not added again, so the first mapping
                    // for it wins.
                    if (schematicPinList.IndexOf(schPin) < 0)
                    {
                        schematicPinList.Add(schPin);
                        modelPinList.Add(modelPin);
                    }
                    StringUtils.Delete(ref mapStr, leftBracketPos, rightBracketPos - leftBracketPos + 1);
                    if (StringUtils.Pos(",", mapStr) == 1)
                    {
                        StringUtils.Delete(ref mapStr, 1, 1);
                    }
                }
            }

            // Runs after parsing so that pins already mapped keep their mapping; a null pin list
            // adds nothing.
            CheckSchPinNames(schPinList);
        }

        public bool CheckPortMap(string netlistTemplate, int partCount, ref string errorMsg)
        {
            // Scans the template for % followed by digits and reports whether any such number
            // equals modelPin. "%%" is skipped as an escaped percent, and a % with no digits after
            // it matches nothing. For template "R%1 %2" and modelPin "2" it returns true.
            bool ModelPinUsedInNetlistTemplate(string modelPin)
            {
                var i = 1;
                while (i < netlistTemplate.Length)
                {
                    if (netlistTemplate[i] == '%')
                    {
                        i++;
                        if (i >= netlistTemplate.Length)
                        {
                            break;
                        }
                        var pinNumberStr = string.Empty;
                        if (netlistTemplate[i] == '%')
                        {
                            i++;
                        }
                        else
                        {
                            while (i < netlistTemplate.Length)
                            {
                                if (!char.IsDigit((netlistTemplate[i])))
                                {
                                    break;
                                }
                                pinNumberStr += netlistTemplate[i];
                                i++;
                            }
                        }
                        if (pinNumberStr != string.Empty && StringUtils.StringsEqualIgnoreCase(modelPin, pinNumberStr))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        i++;
                    }
                }

                return false;
            }

            // Counts how many schematic pins map to each model pin. A model pin may be shared up
            // to partCount times, and the first use beyond that fails only if the template
            // references that pin. Example: with partCount 2 and three schematic pins mapped to
            // "1" in a template containing "%1", the third pin sets errorMsg to "model pin mapped
            // twice (1)" and the method returns false. Pins mapped to NC, in any letter case, are
            // never counted.
            var mapCount = new Dictionary<string, int>();
            for (var i = 0; i <= schematicPinList.Count - 1; i++)
            {
                var schPin = schematicPinList[i];
                var modelPin = GetModelPin(schPin);
                if (!StringUtils.StringsEqualIgnoreCase(modelPin, PinNotConnectedTagKey))
                {
                    if (mapCount.ContainsKey(modelPin))
                    {
                        mapCount[modelPin]++;
                        if (mapCount[modelPin] > partCount && ModelPinUsedInNetlistTemplate(modelPin))
                        {
                            errorMsg = "model pin mapped twice (" + modelPin + ")";
                            return false;
                        }
                    }
                    else
                    {
                        mapCount[modelPin] = 1;
                    }
                }
            }
            return true;
        }

        public string GetModelPin(string schematicPin)
        {
            var index = schematicPinList.IndexOf(schematicPin);
            // Schematic pins are matched case-sensitively; an unknown pin gives an empty string.
            return index < 0 || index >= modelPinList.Count ? string.Empty : modelPinList[index];
        }

        public int GetModelPinId(string schematicPin)
        {
            // Converts the model pin to a zero-based index, so "3" gives 2. Text that Val does not
            // parse cleanly (code 0) to a positive integer gives -1, and so does "0".
            var id = 0;
            var code = 0;
            StringUtils.Val(GetModelPin(schematicPin), ref id, ref code);
            return code == 0 && id > 0 ? id - 1 : -1;
        }

        public string GetSchPin(string modelPin)
        {
            // Exact match that returns only the first schematic pin for the model pin;
            // GetSchPinList below returns all of them and ignores case.
            var index = modelPinList.IndexOf(modelPin);
            return index < 0 || index >= schematicPinList.Count ? string.Empty : schematicPinList[index];
        }

        public List<string> GetSchPinList(string modelPin)
        {
            var listOfPins = new List<string>();
            for (var index = 0; index <= modelPinList.Count - 1; index++)
            {
                if (StringUtils.StringsEqualIgnoreCase(modelPin, modelPinList[index]) 
                    && index >= 0 && index < schematicPinList.Count)
                {
                    listOfPins.Add(schematicPinList[index]);
                }
            }

            return listOfPins;
        }

        public string GetPortMapAsString()
        {
            var mapAsString = string.Empty;
            for (var i = 0; i <= schematicPinList.Count - 1; i++)
            {
                // Indexes modelPinList by the schematic list's count, relying on the two lists
                // having equal length. Each entry gets a leading comma, and the comma before the
                // first entry is trimmed afterwards.
                mapAsString += ",(" + schematicPinList[i] + ":" + modelPinList[i] + ")";
            }

            mapAsString = mapAsString.TrimStart(',');
            // The localized not-connected text is stored as the NC tag, which CheckPortMap
            // recognizes.
            mapAsString = mapAsString.Replace(Resources.Model_PinNotConnected, PinNotConnectedTagKey);
            return mapAsString;
        }

        public void SetMap(string schematicPin, string modelPin)
        {
            var index = schematicPinList.IndexOf(schematicPin);
            // Unknown schematic pins are ignored; SetMap never adds a new pair.
            if (index >= 0 && index < modelPinList.Count)
            {
                modelPinList[index] = modelPin;
            }
        }

        private void CheckSchPinNames(IList<SchPin> schPinList)
        {
            if (schPinList == null)
            {
                return;
            }
            for (var i = 0; i <= schPinList.Count - 1; i++)
            {
                var schPin = schPinList[i].Designator;
                // Each designator not yet in the map is mapped to a model pin with the same text,
                // so pin "4" becomes "(4:4)".
                if (schematicPinList.IndexOf(schPin) < 0)
                {
                    modelPinList.Add(schPin);
                    schematicPinList.Add(schPin);
                }
            }
        }
    }

    public class SchPin
    {
        /// <summary>
        /// Keeps the source pin object so that callers can reach the schematic pin later.
        /// </summary>
        public SchPin(Rt_Schematic.ISch_Pin pin)
        {
            OwnerPartId = pin.GetState_OwnerPartId();
            Designator = pin.GetState_Designator();
            Name = pin.GetState_Name();
            SourcePin = pin;
        }

        /// <summary>
        /// Builds a pin from plain values; SourcePin stays null, so users of SourcePin must allow
        /// for that.
        /// </summary>
        public SchPin(int ownerPartId, string designator, string name)
        {
            OwnerPartId = ownerPartId;
            Designator = designator;
            Name = name;
            SourcePin = null;
        }

        public int OwnerPartId { get; }

        public string Designator { get; }

        public string Name { get; }

        public Rt_Schematic.ISch_Pin SourcePin { get; }
    }
}
