/*
 * Adapts a drawing document's unit settings for the interactive property UI: measurement system,
 * four precision settings and the decimal separator. Each setter wraps the change in a property
 * command from IPropertyCommandService and runs it through the document's command context. A null
 * value makes no change and only sends a DrawingPrimitiveChangedMessage. Precision options are
 * KeyValuePair items: the key is the number of digits and the value is text from
 * GetPrecisionDescription, which uses the document's current decimal separator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rt_SystemDesign;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Interfaces;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Document
{
    public class DrawingDocumentUnitsAdapter : IDrawingDocumentUnits
    {
        private readonly IPropertyCommandService propertyCommandService;

        private readonly DrawingDocumentOptions documentOptions;
        private readonly DrawingDocument document;

        /// <summary>
        /// Maps each separator string stored in the options to the id used in the UI.
        /// GetDecimalSeparator indexes this map, so a stored separator other than "." or "," throws
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, int> separators = new Dictionary<string, int>
        {
            { ".", 1 },
            { ",", 2 }
        };

        private const int MaxPrecision = 10;

        public DrawingDocumentUnitsAdapter(DrawingDocument document, IPropertyCommandService propertyCommandService)
        {
            this.propertyCommandService = propertyCommandService;
            this.document = document;
            // Options are read once here, so document must not be null.
            this.documentOptions = document.DocumentOptions;
            this.DocumentContext = document.Context;
        }

        private IDocumentContext DocumentContext { get; }

        private ICommandContext CommandContext => this.DocumentContext.CommandContext;

        public MeasurementSystem GetMeasurementSystem()
        {
            // Converts between the two MeasurementSystem enums by their numeric value.
            return (MeasurementSystem)this.document.MeasurementSystem;
        }

        public void SetMeasurementSystem(MeasurementSystem measurementSystem)
        {
            // Imperial maps to 1 and every other value to 0. The command runs only when the value
            // differs, so choosing the current system creates no command.
            var value = (Interfaces.Units.MeasurementSystem) (measurementSystem == MeasurementSystem.Imperial ? 1 : 0);
            if (value != this.document.MeasurementSystem)
            {
                this.CommandContext.Execute(this.propertyCommandService.GetCommand(this.document, value, x => x.MeasurementSystem));
            }
        }

        public object GetPrimaryNominalPrecision()
        {
            return new KeyValuePair
            {
                Key = this.documentOptions.PrimaryNominalPrecision,
                Value = this.GetPrecisionDescription(this.documentOptions.PrimaryNominalPrecision)
            };
        }

        public void SetPrimaryNominalPrecision(object value)
        {
            // A null selection changes nothing and only sends a change message for this adapter.
            if (value == null)
            {
                this.DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
            }
            else
            {
                // The pair's key, the digit count, is what gets stored.
                var pair = (KeyValuePair) value;
                this.CommandContext.Execute(this.propertyCommandService.GetCommand(this.documentOptions,
                    pair.Key, x => x.PrimaryNominalPrecision));
            }
        }

        public object GetPrimaryTolerancePrecision()
        {
            return new KeyValuePair
            {
                Key = this.documentOptions.PrimaryTolerancePrecision,
                Value = this.GetPrecisionDescription(this.documentOptions.PrimaryTolerancePrecision)
            };
        }

        public void SetPrimaryTolerancePrecision(object value)
        {
            if (value == null)
            {
                this.DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
            }
            else
            {
                // Same pattern as the primary nominal setter; only the target option differs.
                var pair = (KeyValuePair) value;
                this.CommandContext.Execute(this.propertyCommandService.GetCommand(this.documentOptions,
                    pair.Key, x => x.PrimaryTolerancePrecision));
            }
        }

        public object GetDualNominalPrecision()
        {
            return new KeyValuePair
            {
                Key = this.documentOptions.DualNominalPrecision,
                Value = this.GetPrecisionDescription(this.documentOptions.DualNominalPrecision)
            };
        }

        public void SetDualNominalPrecision(object value)
        {
            if (value == null)
            {
                this.DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
            }
            else
            {
                var pair = (KeyValuePair) value;
                this.CommandContext.Execute(this.propertyCommandService.GetCommand(this.documentOptions,
                    pair.Key, x => x.DualNominalPrecision));
            }
        }

        public object GetDualTolerancePrecision()
        {
            return new KeyValuePair
            {
                Key = this.documentOptions.DualTolerancePrecision,
                Value = this.GetPrecisionDescription(this.documentOptions.DualTolerancePrecision)
            };
        }

        public void SetDualTolerancePrecision(object value)
        {
            if (value == null)
            {
                this.DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
            }
            else
            {
                var pair = (KeyValuePair) value;
                this.CommandContext.Execute(this.propertyCommandService.GetCommand(this.documentOptions,
                    pair.Key, x => x.DualTolerancePrecision));
            }
        }

        /// <summary>
        /// Offers precisions 0 through MaxPrecision, which is 11 options.
        /// </summary>
        public KeyValuePair[] GetAvailablePrecision()
        {
            var precisions = new List<int>();
            for (var i = 0; i <= MaxPrecision; i++)
            {
                precisions.Add(i);
            }

            return precisions.Select(i => new KeyValuePair
            {
                Key = i,
                Value = this.GetPrecisionDescription(i)
            }).ToArray();
        }

        private string GetPrecisionDescription(int precision)
        {
            // Above 19 digits, 10 to that power would overflow the ulong multiplier (10^19 still
            // fits), so those values are rejected; int.MaxValue is allowed because it means "Max".
            if (precision > 19 && precision != int.MaxValue)
            {
                throw new ArgumentException();
            }

            string description;
            // The space group separator formats 1000 as "1 000" in the denominator.
            var numberFormat = new NumberFormatInfo
            {
                NumberGroupSeparator = " ",
                NumberDecimalSeparator = this.documentOptions.DecimalSeparator
            };
            switch (precision)
            {
                // -1 throws here. Any other negative value falls through to default, where setting
                // a negative NumberDecimalDigits throws.
                case -1:
                    throw new Exception();
                case int.MaxValue:
                    description = "Max";
                    break;
                default:
                    // For precision 3 with separator ".", the multiplier becomes 1000 and the
                    // description is "Document : 0.001 (1/1 000)". For precision 0 it is "Document
                    // : 1 (1/1)".
                    ulong multiplier = 1;
                    for (var i = 0; i < precision; i++)
                    {
                        multiplier *= 10;
                    }

                    numberFormat.NumberDecimalDigits = precision;
                    var firstPart = (1d/multiplier).ToString("F", numberFormat);
                    // Reset to zero so the denominator prints as a whole number.
                    numberFormat.NumberDecimalDigits = 0;
                    var secondPart = "1/" + multiplier.ToString("N", numberFormat);
                    description = "Document : " + firstPart + " (" + secondPart + ")";
                    break;
            }

            return description;
        }

        public object GetDecimalSeparator()
        {
            return new KeyValuePair
            {
                Key = this.separators[this.documentOptions.DecimalSeparator],
                Value = this.documentOptions.DecimalSeparator
            };
        }

        public void SetDecimalSeparator(object value)
        {
            if (value == null)
            {
                this.DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
            }
            else
            {
                var pair = (KeyValuePair) value;
                // Stores the pair's Value, the separator string, not its numeric key.
                this.CommandContext.Execute(
                    this.propertyCommandService.GetCommand(this.documentOptions, pair.Value, x => x.DecimalSeparator));

                // Unlike the precision setters, this one also sends a message after the command,
                // and the precision descriptions include the separator.
                this.DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
            }
        }

        public KeyValuePair[] GetAvailableDecimalSeparators()
        {
            // Swaps the map's keys and values so the UI gets id keys and separator text.
            return this.separators.Select(p => new KeyValuePair
                {
                    Key = p.Value,
                    Value = p.Key
                })
                .ToArray();
        }
    }
}
