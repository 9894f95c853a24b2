/*
 * In strict mode, checks register assemblies after they are assembled into registers, and records
 * each problem in Errors with a message and a reference. Validate first adds the predefined
 * control field sets, then runs AssembledRegisterBuilder. If that build reported errors, it stops
 * there. Otherwise it walks each register's members recursively: excludable segments and instance
 * arrays lead into their own members, and the walk checks names, control fields and field options.
 * After the walk come whole-register checks on array index gaps, lengths and, for the boundary
 * register, segment coverage.
 */
namespace MELMELIA.Bsdl.Validation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using MELMELIA.Bsdl.Parser;
    using MELMELIA.Bsdl.Registers;
    using MELMELIA.Collections;

    internal class RegisterAssemblyValidator : ValidationStep
    {
        /// <summary>
        /// Instance names seen so far, compared without regard to case. This set is shared by every
        /// register this object validates and is never cleared, so the same instance name in two
        /// assembled registers is reported as a duplicate.
        /// </summary>
        private readonly HashSet<string> m_seenInstances = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);

        public RegisterAssemblyValidator(State state)
            : base(state)
        {
        }

        public override void Validate()
        {
            // With no assemblies there is nothing to build, and in non-strict mode none of these
            // checks run.
            if (!this.Strict || this.Data.RegisterAssemblies.Count == 0)
            {
                return;
            }

            // This must run before the builder and the walk, because ValidateInstance compares
            // instance names against RegisterFields, so the predefined names count as taken.
            this.SetupStandardFields();

            var builder = new AssembledRegisterBuilder(this.State);
            var assembledRegisters = builder.Build();

            // If the build already reported errors, none of the assembled registers are checked.
            if (builder.ErrorsFound)
            {
                return;
            }

            foreach (var register in assembledRegisters)
            {
                this.Validate(register);
            }
        }

        /// <summary>
        /// Field names only have to be unique within one register, so each call starts a new set.
        /// Nested segments and arrays share that set through the recursion.
        /// </summary>
        private void Validate(AssembledRegister register)
        {
            var seenFields = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);

            foreach (var member in register.Members)
            {
                this.ValidateElement(register, member, seenFields, false);
            }

            this.ValidateArrayInstances(register);

            this.ValidateLengths(register);

            // Segment coverage applies only to the boundary register.
            if (register.Type == TdrType.Boundary)
            {
                this.ValidateBoundarySegments(register);
            }
        }

        /// <summary>
        /// Members of any other type are skipped without a check. The inExcludableSegment flag
        /// turns true on entering a segment and is passed on unchanged through arrays, so members
        /// nested at any depth under a segment count as inside it.
        /// </summary>
        private void ValidateElement(AssembledRegister register, IAssemblyMember member, HashSet<string> seenFields, bool inExcludableSegment)
        {
            switch (member)
            {
                case ExcludableSegment segment:
                    this.ValidateExcludableSegment(register, segment, seenFields);
                    break;

                case InlineField field:
                    this.ValidateInlineField(register, field, seenFields, inExcludableSegment);
                    break;

                case InstanceBase instance:
                    this.ValidateInstance(register, instance, seenFields, inExcludableSegment);
                    break;
            }
        }

        /// <summary>
        /// Nested members are checked first, with the flag set to true. Register type then decides
        /// the extra rules: Boundary gets only the same-register rule, InitData gets it plus the
        /// field rules, and every other type gets only the field rules.
        /// </summary>
        private void ValidateExcludableSegment(AssembledRegister register, ExcludableSegment segment, HashSet<string> seenFields)
        {
            foreach (var member in segment.Members)
            {
                this.ValidateElement(register, member, seenFields, true);
            }

            switch (register.Type)
            {
                case TdrType.Boundary:
                case TdrType.InitData:
                    this.ValidateExcludableBoundarySegment(register, segment);
                    break;
            }

            if (register.Type != TdrType.Boundary)
            {
                this.ValidateExcludableSegmentFields(register, segment);
            }
        }

        private void ValidateExcludableBoundarySegment(AssembledRegister register, ExcludableSegment segment)
        {
            // Only Boundary and InitData registers reach this method, so the reference falls back
            // to the InitData one for anything that is not Boundary.
            string SpecRef() => register.Type == TdrType.Boundary
                ? "1149.1-2013 B.8.21.1u"
                : "1149.1-2013 B.8.21.1w";

            // A control field whose register is null is not reported here; only one that resolved
            // to a different register is.
            if (segment.Select.Register != null && segment.Select.Register != register)
            {
                this.Errors.AddError(segment.Select.Field.LineNo, $"Excludable segment '{segment.Name}' in the {register.Type.DisplayDescription()} register must have its SIGSEL field in the same register.", SpecRef());
            }

            if (segment.DomCtrl.Register != null && segment.DomCtrl.Register != register)
            {
                this.Errors.AddError(segment.DomCtrl.Field.LineNo, $"Excludable segment '{segment.Name}' in the {register.Type.DisplayDescription()} register must have its DOMCTRL field in the same register.", SpecRef());
            }
        }

        private void ValidateExcludableSegmentFields(AssembledRegister register, ExcludableSegment segment)
        {
            // User registers are named by their own name in messages, other types by their display
            // description.
            string RegisterDescription() => register.Type == TdrType.User
                ? register.Name
                : register.Type.DisplayDescription();

            // A field counts if the DomPor bit is set anywhere in its capabilities. AllMembers is
            // searched, not only the direct members.
            bool AnyFieldHasDomPor() => segment.AllMembers.OfType<FieldBase>().Any(f => (f.Options.Capabilities & CellCapabilities.DomPor) != 0);

            if (segment.Select.Register?.Type == TdrType.Boundary)
            {
                this.Errors.AddError(segment.Select.Field.LineNo, $"Excludable segment '{segment.Name}' in the {RegisterDescription()} register cannot have its SIGSEL field in the boundary register.", "1149.1-2013 B.8.21.1x");
            }

            if (segment.DomCtrl.Register?.Type == TdrType.Boundary)
            {
                this.Errors.AddError(segment.DomCtrl.Field.LineNo, $"Excludable segment '{segment.Name}' in the {RegisterDescription()} register cannot have its DOMCTRL field in the boundary register.", "1149.1-2013 B.8.21.1x");
            }

            if (AnyFieldHasDomPor())
            {
                // A segment with no select field raises no error here, even if one of its fields
                // uses DOMPOR.
                if (segment.Select.Field != null)
                {
                    var options = segment.Select.Field.Options;
                    if (options.DomainAssociation == null && options.DomainExternalAssociation == null)
                    {
                        this.Errors.AddError(segment.Select.Field.LineNo, $"The SIGSEL field of excludable segment '{segment.Name}', which contains a field with a reset assignment of DOMPOR, must have a domain assignment of DOMAIN or DOMAIN_EXTERNAL.", "1149.1-2013 B.8.20.1l");
                    }
                }
            }

            // The null-conditional chain makes this check pass silently when the select field or
            // its options are missing.
            if (segment.Select.Field?.Options?.DomainExternalAssociation != null)
            {
                if (segment.DomCtrl.Field != null)
                {
                    this.Errors.AddError(segment.Select.Field.LineNo, $"Excludable segment '{segment.Name}' has a domain assignment of DOMAIN_EXTERNAL and so cannot have a DOMCTRL field.", "1149.1-2013 B.8.20.1q");
                }
            }

            // Select and DOMCTRL fields must have a reset assignment, while start and mux fields
            // must not. All four must have no type and no value assignment.
            if (segment.Select.Field != null)
            {
                this.ValidateSelectOrDomCtrlField(segment, segment.Select.Field, "SEGSEL");
            }

            if (segment.DomCtrl.Field != null)
            {
                this.ValidateSelectOrDomCtrlField(segment, segment.DomCtrl.Field, "DOMCTRL");
            }

            // When the start field is the very object used as the select field, it is skipped
            // here. Otherwise it would meet both rules at once, having and not having a reset
            // assignment, and always fail one of them.
            if (segment.Start != null && segment.Start != segment.Select.Field)
            {
                this.ValidateStartOrMuxField(segment, segment.Start, "SEGSTART");
            }

            if (segment.Mux != null)
            {
                this.ValidateStartOrMuxField(segment, segment.Mux, "SEGMUX");
            }
        }

        private void ValidateSelectOrDomCtrlField(ExcludableSegment segment, FieldsInstance field, string fieldType)
        {
            // A ResetType() of Default means no reset assignment was given.
            if (field.Options.Capabilities.ResetType() == CellCapabilities.Default)
            {
                this.Errors.AddError(field.LineNo, $"{fieldType} field '{field.FieldName}' in excludable segment '{segment.Name}' must have a reset assignment.", "1149.1-2013 B.8.20.1r");
            }

            this.ValidateExcludableSegmentControlField(segment, field, fieldType, "1149.1-2013 B.8.20.1r");
        }

        private void ValidateStartOrMuxField(ExcludableSegment segment, FieldsInstance field, string fieldType)
        {
            if (field.Options.Capabilities.ResetType() != CellCapabilities.Default)
            {
                this.Errors.AddError(field.LineNo, $"{fieldType} field '{field.FieldName}' in excludable segment '{segment.Name}' must not have a reset assignment.", "1149.1-2013 B.8.20.1s");
            }

            this.ValidateExcludableSegmentControlField(segment, field, fieldType, "1149.1-2013 B.8.20.1s");
        }

        /// <summary>
        /// The caller's reference is passed through, so these shared errors cite the same rule as
        /// the reset check that preceded them.
        /// </summary>
        private void ValidateExcludableSegmentControlField(ExcludableSegment segment, FieldsInstance field, string fieldType, string specRef)
        {
            if (field.Options.Capabilities.Type() != CellCapabilities.Default)
            {
                this.Errors.AddError(field.LineNo, $"{fieldType} field '{field.FieldName}' in excludable segment '{segment.Name}' must not have a type assignment.", specRef);
            }

            if (field.Options.AssignmentValues.Any())
            {
                this.Errors.AddError(field.LineNo, $"{fieldType} field '{field.FieldName}' in excludable segment '{segment.Name}' must not have a value assignment.", specRef);
            }
        }

        private void ValidateInlineField(AssembledRegister register, InlineField field, HashSet<string> seenFields, bool inExcludableSegment)
        {
            // The first use of a name is recorded, and each later repeat is reported. For fields
            // A, B, A there is one error, at the second A.
            if (seenFields.Contains(field.Name))
            {
                this.Errors.AddError(field.LineNo, $"Duplicate field: {field.Name}.", "1149.1-2013 B.8.21.1d");
            }
            else
            {
                seenFields.Add(field.Name);
            }

            this.ValidateFieldOptions(register, field, inExcludableSegment);
        }

        /// <summary>
        /// An array is not checked for duplicates itself; each element goes back through
        /// ValidateElement. The name uniqueness check below still runs for the array's own
        /// InstanceName.
        /// </summary>
        private void ValidateInstance(AssembledRegister register, InstanceBase instance, HashSet<string> seenFields, bool inExcludableSegment)
        {
            switch (instance)
            {
                case InstanceArray array:
                    foreach (var element in array)
                    {
                        this.ValidateElement(register, element, seenFields, inExcludableSegment);
                    }

                    break;

                default:
                    if (this.m_seenInstances.Contains(instance.InstanceName))
                    {
                        // A repeat that belongs to an array is reported as a duplicate index, and
                        // any other repeat as a duplicate segment.
                        if (instance.IsArrayMember)
                        {
                            this.Errors.AddError(instance.LineNo, $"Duplicate array index in register segment: {instance.InstanceName}.", "1149.1-2013 B.8.21.1h");
                        }
                        else
                        {
                            this.Errors.AddError(instance.LineNo, $"Duplicate register segment: {instance.InstanceName}.", "1149.1-2013 B.8.21.1f");
                        }
                    }
                    else
                    {
                        this.m_seenInstances.Add(instance.InstanceName);
                    }

                    break;
            }

            // The Registers indexer yields null for unknown names. An instance whose name matches
            // a declared register or any register field set, including the predefined ones, is
            // reported, with names compared by BsdlEquals.
            if (this.Data.Registers[instance.InstanceName] != null ||
                this.Data.RegisterFields.Any(f => f.Name.BsdlEquals(instance.InstanceName)))
            {
                this.Errors.AddError(instance.LineNo, $"Register segment '{instance.InstanceName}' does not have a unique name.", "1149.1-2013 B.8.21.1f");
            }

            // Only field instances carry fields whose options need checking. The instance is
            // passed along so messages can name it.
            if (instance is FieldsInstance fieldsInstance)
            {
                foreach (var field in fieldsInstance.Fields)
                {
                    this.ValidateFieldOptions(instance, field, inExcludableSegment);
                }
            }
        }

        /// <summary>
        /// Only arrays that are direct members of the register are grouped here, by name and
        /// without regard to case; arrays nested inside segments are not. Each group's ranges are
        /// combined into one, and every index that a range covers is removed from it; whatever
        /// remains is a gap. For example, if the combined range spans 0..7 and the arrays cover
        /// 0..3 and 6..7, indices 4 and 5 are reported.
        /// </summary>
        private void ValidateArrayInstances(AssembledRegister segment)
        {
            var arrayInstances = segment.Members.OfType<InstanceArray>().GroupBy(i => i.InstanceName, i => i.Range, StringComparer.InvariantCultureIgnoreCase);

            IntegerRange GetTotalRange(IEnumerable<IntegerRange> ranges)
            {
                var total = new IntegerRange();
                var isFirst = true;
                foreach (var range in ranges)
                {
                    // The first range is taken as it is, and each later one is combined with the
                    // running total through the | operator.
                    total = isFirst ? range : total | range;
                    isFirst = false;
                }

                return total;
            }

            foreach (var instance in arrayInstances)
            {
                var missing = GetTotalRange(instance).ToSet();
                foreach (var range in instance)
                {
                    foreach (var i in range)
                    {
                        missing.Remove(i);
                    }
                }

                if (missing.Count > 0)
                {
                    // Missing indices are listed in ascending order, separated by ", ".
                    var missingDescription = missing.OrderBy(x => x).StringJoin(", ");
                    this.Errors.AddError(segment.LineNo, $"Register array instance '{instance.Key}' has some missing indices: {missingDescription}.", "1149.1-2013 B.8.21.1h");
                }
            }
        }

        private void ValidateFieldOptions(InstanceBase instance, FieldBase field, bool inExcludableSegment)
        {
            bool HasDomainAssignment(FieldOptions options) => options.DomainAssociation != null
                || options.DomainExternalAssociation != null
                || options.SegmentAssociation != null;

            // Whether a field may carry a domain or segment association depends only on its name,
            // compared by BsdlEquals.
            bool CanFieldHaveDomainAssignment(FieldBase a) => a.Name.BsdlEquals("SEGSEL")
                || a.Name.BsdlEquals("SEGSTART")
                || a.Name.BsdlEquals("SEGMUX");

            // A RESETVAL is only meaningful when the field also has a reset assignment.
            if (field.Options.ResetValue != null && field.Options.Capabilities.ResetType() == CellCapabilities.Default)
            {
                this.Errors.AddError(field.Options.LineNo, $"The field '{field.Name}' in instance '{instance.InstanceName}' has a RESETVAL but no reset assignment.", "1149.1-2013 B.8.20.1b");
            }

            // The DOMPOR and HIERRESET reset kinds are allowed only when the walk passed through
            // an excludable segment somewhere above this field.
            if (!inExcludableSegment && (field.Options.Capabilities & CellCapabilities.DomPor) != 0)
            {
                this.Errors.AddError(field.Options.LineNo, $"The field '{field.Name}' in instance '{instance.InstanceName}' has a RESETVAL of DOMPOR but is not inside an excludable segment.", "1149.1-2013 B.8.20.1l");
            }

            if (!inExcludableSegment && (field.Options.Capabilities & CellCapabilities.HierReset) != 0)
            {
                this.Errors.AddError(field.Options.LineNo, $"The field '{field.Name}' in instance '{instance.InstanceName}' has a RESETVAL of HIERRESET but is not inside an excludable segment.", "1149.1-2013 B.8.20.1m");
            }

            if (HasDomainAssignment(field.Options) && !CanFieldHaveDomainAssignment(field))
            {
                this.Errors.AddError(field.Options.LineNo, $"The field '{field.Name}' in instance '{instance.InstanceName}' cannot have a domain assignment.", "1149.1-2013 B.8.20.1t");
            }
        }

        /// <summary>
        /// Lengths are checked in one of three ways. A deferred length is filled in from the
        /// assembly. A user register with a defined length is rejected outright. Any other register
        /// must match, and for the boundary register the total must match as well.
        /// </summary>
        private void ValidateLengths(AssembledRegister segment)
        {
            // It shouldn't actually be possible for the named register to not exist in the BSDL at this point,
            // but for safety, check and bail out gracefully if we can't find it.
            var definedRegister = this.Data.Registers[segment.Name];
            if (definedRegister == null)
            {
                return;
            }

            if (definedRegister.DefinedLength.Type == RegisterLengthType.Deferred)
            {
                // The register's actual length is written here from the non-excludable length, so
                // later checks see the assembled value.
                definedRegister.ActualLength = segment.MinLength;
            }
            else
            {
                if (definedRegister.RegisterType == TdrType.User)
                {
                    // This returns after the error, so a user register is never also compared on
                    // length.
                    if (definedRegister.DefinedLength.HasValue)
                    {
                        this.Errors.AddError(definedRegister.LineNo, $"The design-specific register {definedRegister.Name} is defined in the REGISTER_ASSEMBLY attribute and so should have a deferred length.", "1149.1-2013 B8.13.1h");

                        return;
                    }
                }

                // The else-if means at most one length error per register. For example, a
                // MinLength of 10 against an ActualLength of 12 is reported, while a MinLength of
                // 12 with a MaxLength of 20 against a BoundaryLength of 18 reports only the total.
                if (segment.MinLength != definedRegister.ActualLength)
                {
                    this.Errors.AddError(segment.LineNo, $"The non-excludable length of the register assembly ({segment.MinLength}) does not match the length of the {definedRegister.Description} register ({definedRegister.ActualLength}).", "1149.1-2013 B.8.21.1b");
                }
                else if (segment.Type == TdrType.Boundary && segment.MaxLength != this.Data.BoundaryLength)
                {
                    this.Errors.AddError(segment.LineNo, $"The total length of the register assembly ({segment.MaxLength}) does not match the length of the {TdrType.Boundary.DisplayDescription()} register ({this.Data.BoundaryLength}).", "1149.1-2013 B.8.21.1b");
                }
            }
        }

        /// <summary>
        /// All instances are searched, nested ones included, and segment names are compared without
        /// regard to case. For boundary segments A, B and C used as A, A, B, C is reported as
        /// unused and A as repeated.
        /// </summary>
        private void ValidateBoundarySegments(AssembledRegister register)
        {
            var instanceSegments = register.AllInstances.OfType<BoundarySegmentInstance>()
                .GroupBy(i => i.SegmentName, StringComparer.InvariantCultureIgnoreCase);

            var missingSegments = this.Data.BoundaryRegister.Select(s => s.Name)
                .Except(instanceSegments.Select(g => g.Key), StringComparer.InvariantCultureIgnoreCase);

            foreach (var missing in missingSegments)
            {
                this.Errors.AddError(register.LineNo, $"Boundary segment '{missing}' is not used in the assembled boundary register description.", "1149.1-2013 B.8.14.1y");
            }

            var repeated = instanceSegments.Where(g => g.Count() > 1).Select(g => g.Key);
            foreach (var instance in repeated)
            {
                this.Errors.AddError(register.LineNo, $"Boundary segment '{instance}' is used more than once in the assembled boundary register description.", "1149.1-2013 B.8.14.1y");
            }
        }

        private void SetupStandardFields()
        {
            // The predefined field sets are added only when conformance is later than 2001. They
            // are appended to the shared RegisterFields list each time this runs.
            if (!this.Data.Conformance.Is2001OrEarlier())
            {
                this.Data.RegisterFields.AddRange(PredefinedFields());
            }
        }

        /// <summary>
        /// Yields four control field sets, all marked IsExcluding. DOMCTRL and SEGSEL each hold one
        /// field over range 0..0, with Monitor and DelayPo capabilities respectively. SEGMUX and
        /// SEGSTART are built with 0 instead of 1 and have no range. Each enumeration creates new
        /// objects.
        /// </summary>
        internal static IEnumerable<RegisterFieldSet> PredefinedFields()
        {
            yield return new RegisterFieldSet(
                    "DOMCTRL",
                    1,
                    new object[] { new RegisterField("DOMCTRL", 1, new[] { new IntegerRange(0, 0) }, new FieldOptions(CellCapabilities.Monitor), 0) },
                    0)
            { IsExcluding = true };
            yield return new RegisterFieldSet(
                    "SEGSEL",
                    1,
                    new object[] { new RegisterField("SEGSEL", 1, new[] { new IntegerRange(0, 0) }, new FieldOptions(CellCapabilities.DelayPo), 0) },
                    0)
            { IsExcluding = true };
            yield return new RegisterFieldSet(
                    "SEGMUX",
                    0,
                    new object[] { new RegisterField("SEGMUX", 0) },
                    0)
            { IsExcluding = true };
            yield return new RegisterFieldSet(
                    "SEGSTART",
                    0,
                    new object[] { new RegisterField("SEGSTART", 0) },
                    0)
            { IsExcluding = true };
        }
    }
}
