/*
 * Converts filter expression trees to and from a hex string that holds a binary criteria tree.
 * Serialize maps each property name to its id, turns operators and functions into DxCriteriaItem
 * and DxCriteriaItemList nodes, and writes them after a length prefix. It then hex-encodes the
 * bytes and wraps them in CriteriaHeader and CriteriaFooter. Deserialize checks the header,
 * decodes the hex, reads the tree with DxCriteriaV1.Read and rebuilds expressions through
 * Evaluator, mapping ids back to names. nameIdMappings is rebuilt at the start of each call and
 * points the other way in each direction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Melnotro.BOM.ExpressionEvaluator;

namespace Melnotro.BOM.Filtering
{
    // This class is used to serialize and deserialize filter strings.
    internal sealed class StringFilterSerializerV1 : AbstractExpressionSerializer<string>
    {
        /// <summary>
        /// Every serialized string starts with this text, and Deserialize accepts no string that
        /// lacks it.
        /// </summary>
        private const string CriteriaHeader = "545046300E5446696C74657257726170706572000D46696C7465722E416374697665090F46696C7465722E43726974657269610A";
        /// <summary>
        /// Appended after the body on write; Deserialize does not check it.
        /// </summary>
        private const string CriteriaFooter = "0000";

        /// <summary>
        /// During Serialize this maps property name to id; during Deserialize it maps id to
        /// property name.
        /// </summary>
        private Dictionary<string, string> nameIdMappings;

        private AbstractExpressionEvaluator Evaluator { get; }
        /// <summary>
        /// Each pair holds an id as Key and a property name as Value, as the two mapping builds use
        /// them.
        /// </summary>
        private List<KeyValuePair<string, string>> PropertyIdNameCollection { get; }

        public StringFilterSerializerV1(AbstractExpressionEvaluator evaluator, List<KeyValuePair<string, string>> propertyIdNameCollection)
        {            
            Evaluator = evaluator;
            // A null collection becomes empty, so no mapping applies and names and ids pass
            // through unchanged.
            PropertyIdNameCollection = propertyIdNameCollection ?? new List<KeyValuePair<string, string>>();           
        }

        public override string Serialize(AbstractExpression expression)
        {
            // A null expression gives an empty string, which Deserialize turns back into null
            // because it lacks the header.
            if (expression == null) return string.Empty;

            // Groups by name and keeps the first pair of each group, so when two ids share a name
            // the earlier one wins and ToDictionary sees no duplicate key.
            nameIdMappings = PropertyIdNameCollection.GroupBy(item => item.Value).Select(group => group.First()).ToDictionary(item => item.Value, item => item.Key);

            using (var memStream = new MemoryStream())
            using (var writer = new BinaryWriter(memStream))
            {
                // Reserves four bytes for the length, which is filled in once the tree has been
                // written.
                writer.Write(0);
                GetCriteriaRoot(expression).Write(writer);

                // Write length first by overwriting empty data.
                writer.Seek(0, SeekOrigin.Begin);
                // The prefix counts only the bytes after itself: if the criteria take 20 bytes,
                // the stream is 24 long and 20 is written.
                writer.Write((int)memStream.Length - 4);

                // Hex digits are produced lowercase and then raised to uppercase, so the whole
                // string is uppercase like the header.
                return CriteriaHeader + ByteArrayToHexString(memStream.ToArray()).ToUpperInvariant() + CriteriaFooter;
            }
        }

        public override AbstractExpression Deserialize(string filterString)
        {
            // Returns null rather than throwing when the header is missing.
            if (!filterString.StartsWith(CriteriaHeader)) return null;

            // Groups by id, so when one id appears twice the first name listed wins.
            nameIdMappings = PropertyIdNameCollection.GroupBy(item => item.Key).Select(group => group.First()).ToDictionary(item => item.Key, item => item.Value);

            // The footer is not stripped, so its characters are decoded along with the body as
            // trailing bytes.
            using (var memStream = new MemoryStream(HexStringToByteArray(filterString.Substring(CriteriaHeader.Length))))
            using (var reader = new BinaryReader(memStream))
            {
                // The length is read only to move past it; its value is not compared with the
                // data.
                reader.ReadInt32(); // Read length first.
                var criteria = DxCriteriaV1.Read(reader);
                return GetExpression(criteria);
            }
        }

        private static string ByteArrayToHexString(byte[] bytes)
        {
            var hex = new StringBuilder(bytes.Length * 2);
            // {0:x2} pads each byte to two digits, so 10 becomes "0a" and the text is twice as
            // long as the array.
            foreach (var b in bytes) { hex.AppendFormat("{0:x2}", b); }
            return hex.ToString();
        }

        private static byte[] HexStringToByteArray(string hex)
        {
            int len = hex.Length;
            byte[] bytes = new byte[len / 2];
            // Reads two characters per byte in base 16; an odd-length string makes the last
            // Substring throw.
            for (int i = 0; i < len; i += 2) { bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16); }
            return bytes;
        }

        private DxCriteriaV1 GetCriteriaRoot(AbstractExpression expression)
        {
            var root = GetCriteria(expression);
            // A root that is a single item is wrapped in a one-item list, because the written tree
            // always starts from a list.
            var itemList = root as DxCriteriaItemList ?? new DxCriteriaItemList { Items = { root } };
            // A top-level Group("OR", …) throws here, while OR groups nested inside an AND root
            // are allowed.
            if (itemList.BoolOperator != DxBoolOperator.And) throw new BomException("Operators other than 'AND' not supported at root level.");

            return new DxCriteriaV1(itemList);
        }

        private DxCustomCriteriaItem GetCriteria(AbstractExpression expression)
        {
            switch (expression)
            {
                case OperatorExpression expr:
                    return GetCriteria(expr);
                case FunctionExpression expr:
                    return GetCriteria(expr);
                default:
                    throw new BomException($"Unknown expression found: {expression.GetType()}.");
            }
        }

        private DxCustomCriteriaItem GetCriteria(OperatorExpression operatorExpression)
        {
            string @operator = operatorExpression.Operator.Name;

            // Unary operations.
            if (operatorExpression.LeftOperand == null)
            {
                // Not flips IsNot on its operand's criteria instead of adding a node, so
                // Not(Not(x)) writes the same as x.
                if (string.Equals(@operator, "Not", StringComparison.OrdinalIgnoreCase))
                {
                    var criteria = GetCriteria(operatorExpression.RightOperand);
                    criteria.IsNot = !criteria.IsNot;
                    return criteria;
                }
                throw new BomException($"Unknown unary operator found: {@operator}.");
            }

            // Binary operators are read as property on the left and constant on the right.
            var propertyExpression = operatorExpression.LeftOperand as PropertyExpression;
            var constantExpression = operatorExpression.RightOperand as ConstantExpression;

            string id = nameIdMappings.TryGetValue(propertyExpression.Name, out var mappedId) ? mappedId : propertyExpression.Name;

            // "!=" has no operator type of its own and is written as Equal with IsNot set.
            if (string.Equals(@operator, "!=", StringComparison.OrdinalIgnoreCase))
            {
                return new DxCriteriaItem(ConvertFrom<object>.ToString(constantExpression.Value), id, DxOperatorType.Equal, constantExpression.Value) { IsNot = true };
            }
            
            // An operator missing from StringToOperatorType makes the indexer throw
            // KeyNotFoundException.
            return new DxCriteriaItem(ConvertFrom<object>.ToString(constantExpression.Value), id, StringToOperatorType[@operator], constantExpression.Value);
        }

        private DxCustomCriteriaItem GetCriteria(FunctionExpression functionExpression)
        {
            string function = functionExpression.Function.Name;
            // Group takes the bool operator as a constant first parameter ("AND" or "OR", any
            // case) and converts every later parameter recursively as a child item.
            if (string.Equals(function, "Group", StringComparison.OrdinalIgnoreCase))
            {
                string boolOperator = ((ConstantExpression)functionExpression.Parameters[0]).Value.ToString();
                var itemList = new DxCriteriaItemList(StringToBoolOperator[boolOperator]);
                itemList.Items.AddRange(functionExpression.Parameters.Skip(1).Select(GetCriteria));

                return itemList;
            }
            if (!FunctionNames.Contains(function)) throw new BomException($"Unknown function found: {function}.");

            var propertyExpression = functionExpression.Parameters[0] as PropertyExpression;
            // IsNull takes only the property; Contains and Like also take a constant as their
            // second parameter.
            var constantExpression = string.Equals(function, "IsNull", StringComparison.OrdinalIgnoreCase) ? null : functionExpression.Parameters[1] as ConstantExpression;

            string id = nameIdMappings.TryGetValue(propertyExpression.Name, out var mappedId) ? mappedId : propertyExpression.Name;

            return new DxCriteriaItem(ConvertFrom<object>.ToString(constantExpression?.Value), id, StringToOperatorType[function], constantExpression?.Value);
        }

        private AbstractExpression GetExpression(DxCriteriaV1 criteria)
        {
            return GetExpression(criteria.Root);
        }

        private AbstractExpression GetExpression(DxCustomCriteriaItem criteriaItem)
        {
            AbstractExpression expression;
            switch (criteriaItem)
            {
                case DxCriteriaItemList item:
                    expression = GetExpression(item);
                    break;
                case DxCriteriaItem item:
                    expression = GetExpression(item);
                    break;
                default:
                    throw new BomException($"Unknown criteria item found: {criteriaItem.GetType()}.");
            }

            // IsNot is applied last, so a negated list or item comes back as Not wrapped around
            // the rebuilt expression.
            return criteriaItem.IsNot ? GetNotExpression(expression) : expression;
        }

        private AbstractExpression GetNotExpression(AbstractExpression expr)
        {
            return Evaluator.FindOperator("Not").GetExpression(expr);
        }

        private AbstractExpression GetExpression(DxCriteriaItemList itemList)
        {
            // An empty list yields null, and a one-item list yields its item without a Group, so a
            // bare root item wrapped on write comes back bare.
            if (itemList.Items.Count == 0) return null;
            if (itemList.Items.Count == 1) return GetExpression(itemList.Items[0]);

            var function = Evaluator.FindFunction("Group");

            // The first Group parameter is "AND" or "OR", as the serializing side expects, so
            // Group("AND", a, b) round-trips unchanged.
            var parameters = new List<AbstractExpression> { Evaluator.GetConstantExpression(BoolOperatorToString[itemList.BoolOperator]) };
            parameters.AddRange(itemList.Items.Select(GetExpression));

            return function.GetExpression(parameters);
        }

        private AbstractExpression GetExpression(DxCriteriaItem item)
        {
            // IsNull, Contains and Like come back as functions and the rest as operators, so "!="
            // returns as Not applied to "=".
            return FunctionOperatorTypes.Contains(item.Operator) ? GetFunctionExpression(item) : GetOperatorExpression(item);
        }

        private AbstractExpression GetFunctionExpression(DxCriteriaItem item)
        {
            // Maps the stored id back to a property name, falling back to the id itself when the
            // id is unknown.
            var column = Evaluator.GetPropertyExpression(nameIdMappings.TryGetValue(item.Id, out var mappedName) ? mappedName : item.Id);

            if (item.Operator == DxOperatorType.IsNull)
            {
                // The arity passed to FindFunction picks the overload: one parameter for IsNull,
                // two for Contains and Like.
                return Evaluator.FindFunction(OperatorTypeToString[item.Operator], 1).GetExpression(column);
            }

            return Evaluator.FindFunction(OperatorTypeToString[item.Operator], 2).GetExpression(column, Evaluator.GetConstantExpression(item.Value));
        }

        private AbstractExpression GetOperatorExpression(DxCriteriaItem item)
        {
            // The operator is found by its symbol, for example Greater by ">".
            var @operator = Evaluator.FindOperator(OperatorTypeToString[item.Operator]);
            var column = Evaluator.GetPropertyExpression(nameIdMappings.TryGetValue(item.Id, out var mappedName) ? mappedName : item.Id);
            return @operator.GetExpression(column, Evaluator.GetConstantExpression(item.Value));
        }

        /// <summary>
        /// Matching is case-insensitive, so "and" and "And" both read as And.
        /// </summary>
        private static readonly Dictionary<string, DxBoolOperator> StringToBoolOperator = new Dictionary<string, DxBoolOperator>(StringComparer.OrdinalIgnoreCase)
        {
            ["AND"] = DxBoolOperator.And,
            ["OR"] = DxBoolOperator.Or
        };

        /// <summary>
        /// Bool operators are always written back in uppercase.
        /// </summary>
        private static readonly Dictionary<DxBoolOperator, string> BoolOperatorToString = new Dictionary<DxBoolOperator, string>
        {
            [DxBoolOperator.And] = "AND",
            [DxBoolOperator.Or] = "OR"
        };

        private static readonly Dictionary<string, DxOperatorType> StringToOperatorType = new Dictionary<string, DxOperatorType>(StringComparer.OrdinalIgnoreCase)
        {
            ["IsNull"] = DxOperatorType.IsNull,
            ["="] = DxOperatorType.Equal,
            ["Contains"] = DxOperatorType.Contains,
            [">"] = DxOperatorType.Greater,
            ["<"] = DxOperatorType.Less,
            [">="] = DxOperatorType.GreaterEqual,
            ["<="] = DxOperatorType.LessEqual,
            ["Like"] = DxOperatorType.Like
        };

        private static readonly Dictionary<DxOperatorType, string> OperatorTypeToString = new Dictionary<DxOperatorType, string>
        {
            [DxOperatorType.IsNull] = "IsNull",
            [DxOperatorType.Equal] = "=",
            [DxOperatorType.Contains] = "Contains",
            [DxOperatorType.Greater] = ">",
            [DxOperatorType.Less] = "<",
            [DxOperatorType.GreaterEqual] = ">=",
            [DxOperatorType.LessEqual] = "<=",
            [DxOperatorType.Like] = "Like"
        };

        /// <summary>
        /// Built from OperatorTypeToString, so these names stay the same as the ones used when
        /// rebuilding functions.
        /// </summary>
        private static readonly ISet<string> FunctionNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            OperatorTypeToString[DxOperatorType.IsNull],
            OperatorTypeToString[DxOperatorType.Contains],
            OperatorTypeToString[DxOperatorType.Like]
        };

        /// <summary>
        /// The same three operator types as FunctionNames, keyed by enum value for the read
        /// direction.
        /// </summary>
        private static readonly ISet<DxOperatorType> FunctionOperatorTypes = new HashSet<DxOperatorType>
        {
            DxOperatorType.IsNull,
            DxOperatorType.Contains,
            DxOperatorType.Like
        };
    }
}
