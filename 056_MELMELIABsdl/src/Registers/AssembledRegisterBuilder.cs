using CommonCS;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MELMELIA.Bsdl.Parser;
using MELMELIA.Bsdl.Validation;

namespace MELMELIA.Bsdl.Registers;

/// <summary>
/// Builds each register assembly once, resolving nested register instances on demand, then turns
/// SEGMUX-delimited runs of members into excludable segments and finally applies field option
/// overrides.
/// </summary>
internal class AssembledRegisterBuilder
{
    private readonly State m_state;

    /// <summary>
    /// The queue of register assemblies to process.
    /// </summary>
    private readonly Dictionary<string, RegisterAssembly> m_toProcess = new(StringComparer.InvariantCultureIgnoreCase);

    /// <summary>
    /// The list of fully assembled register assemblies.
    /// </summary>
    private readonly List<AssembledRegister> m_resolvedAssemblies = new();

    private readonly ParsedData m_data;
    private readonly ErrorCollection m_errors;

    /// <summary>
    /// Returns <see langword="true"/> if any errors were found while assembling the registers, or <see
    /// langword="false"/> otherwise.
    /// </summary>
    public bool ErrorsFound { get; private set; }

    public AssembledRegisterBuilder(State state)
    {
        m_state = state;
        m_data = state.Data;
        m_errors = state.Errors;
        foreach (RegisterAssembly assembly in m_data.RegisterAssemblies)
        {
            // Names compare case-insensitively, so a later assembly with the same name differing
            // only in case replaces the earlier one and only the last is built.
            m_toProcess[assembly.Name] = assembly;
        }
    }

    public List<AssembledRegister> Build()
    {
        // ErrorsFound reflects only errors added during this call, not ones already in the shared
        // collection.
        var oldErrorCount = m_errors.Errors.Count;
        while (m_toProcess.Count > 0)
        {
            // Build removes the assembly from the queue first, and nested builds remove theirs
            // too, so the loop always shrinks the queue and ends.
            Build(m_toProcess.Values.First());
        }
        // Excludable segments are built only after every register is assembled, because a SEGSEL
        // or DOMCTRL may live in another register.
        foreach (AssembledRegister reg in m_resolvedAssemblies)
        {
            BuildExcludableSegments(reg);
        }
        // Option overrides run last, after members are final, so paths resolve against the rebuilt
        // member lists.
        foreach (AssembledRegister reg in m_resolvedAssemblies)
        {
            foreach (InstanceBase instance in reg.AllInstances)
            {
                ResolveInstanceFieldsOptions(instance);
            }
        }
        ErrorsFound = m_errors.Errors.Count > oldErrorCount;
        return m_resolvedAssemblies;
    }
    private AssembledRegister Build(RegisterAssembly assembly)
    {
        // Removing before resolving elements stops a register that instantiates itself, directly
        // or through others, from recursing forever; the inner lookup then finds no assembled
        // register yet and falls through to the field set check.
        m_toProcess.Remove(assembly.Name);
        List<IAssemblyMember> members = assembly.Elements
            .Select(e => ResolveElement(assembly, e))
            .Where(x => x != null)
            .ToList()!;
        AssembledRegister? reg = new(assembly) { Members = members };
        m_resolvedAssemblies.Add(reg);
        return reg;
    }

    private IAssemblyMember? ResolveElement(RegisterAssembly assembly, RegisterElement element) => element switch
    {
        RegisterElement.Instance instance => ResolveInstance(assembly, instance),
        RegisterElement.Field field => CreateInlineField(assembly, field),
        _ => null
    };

    private IAssemblyMember? ResolveInstance(RegisterAssembly assembly, RegisterElement.Instance instance)
    {
        // Only a reference without a range can name a boundary segment; a ranged reference, or an
        // unmatched name, falls through to registers and field sets.
        if (instance.Range is null)
        {
            // A BSR segment is being referenced.
            BoundarySegment boundSeg = m_data.BoundaryRegister.Find(s => s.Name.BsdlEquals(instance.RegOrSegName));
            if (boundSeg != default)
            {
                return new BoundarySegmentInstance(instance, boundSeg);
            }
        }
        // A register is being instantiated.
        RegisterAssembly? reg = m_data.RegisterAssemblies
            .FirstOrDefault(a => a.Name.BsdlEquals(instance.RegOrSegName));
        if (reg != null)
        {
            if (assembly.Type is RegisterAssemblyType.Boundary)
            {
                m_errors.AddError(instance.LineNo, $"Cannot instantiate an instance of '{instance.RegOrSegName}' " +
                    $"in the boundary register.", "1149.1-2013 B.8.21.1t");
                return null;
            }
            // A referenced register not yet built is built now, so its members exist before being
            // instantiated here.
            if (m_toProcess.TryGetValue(instance.RegOrSegName, out RegisterAssembly? toProcess))
            {
                Build(toProcess);
            }
            AssembledRegister? processedSegment = m_resolvedAssemblies
                .Find(s => s.Name.BsdlEquals(instance.RegOrSegName));
            if (processedSegment != null)
            {
                // If the register was still being built (self-reference), no assembled entry
                // exists and resolution falls through to field sets.
                return Instantiate(instance,
                    (name, _) => processedSegment.Instantiate(instance, name));
            }
        }
        // A select segment is being instantiated.
        RegisterFieldSet? fieldSet = m_data.RegisterFields.Find(f => f.Name.BsdlEquals(instance.RegOrSegName));
        if (fieldSet != null)
        {
            // Only field sets marked as excluding may appear inside the boundary register.
            if (assembly.Type == RegisterAssemblyType.Boundary && !fieldSet.IsExcluding)
            {
                m_errors.AddError(instance.LineNo, $"Cannot instantiate an instance of '{instance.RegOrSegName}' " +
                    $"in the boundary register.", "1149.1-2013 B.8.21.1t");
                return null;
            }
            return Instantiate(instance, (name, isArrayMember) => new FieldsInstance(instance, name, fieldSet)
            {
                IsArrayMember = isArrayMember
            });
        }
        m_errors.AddError(instance.LineNo,
            $"Unable to resolve the segment or register '{instance.RegOrSegName}'.",
            "1149.1-2013 B.8.21.1g");
        return null;
    }

    /// <summary>
    /// Instantiate the given <see cref="RegisterElement.Instance"/> with the given <paramref name="factory"/>.
    /// </summary>
    /// <param name="instance">The instance to instantiate.</param>
    /// <param name="factory">A function that takes the name of an element and whether it is a member of an array and
    /// returns that element.</param>
    /// <returns>The given instance instantiated with the given factory.</returns>
    private static IAssemblyMember Instantiate(RegisterElement.Instance instance,
        InstanceArray.InstanceFactory factory) =>
        instance.Range == null ? factory(instance.Name, false) : new InstanceArray(instance, factory);

    private InlineField? CreateInlineField(RegisterAssembly assembly, RegisterElement.Field field)
    {
        if (assembly.Type == RegisterAssemblyType.Boundary)
        {
            m_errors.AddError(field.LineNo,
                $"Cannot instantiate the field '{field.Name}' in the boundary register.",
                "1149.1-2013 B.8.21.1t");
            return null;
        }
        // Inline fields are validated at creation; field sets instantiated by name get their
        // overrides applied later in ResolveInstanceFieldsOptions.
        FieldOptionsValidator validator = new FieldOptionsValidator(m_state);
        FieldOptions options = validator.ValidateAll(field.Options, field.DefinedLength);
        return new InlineField(field, options);
    }

    /// <summary>
    /// Builds all the <see cref="ExcludableSegment"/>s in the given register in place by converting the SEGMUX
    /// fields into <see cref="ExcludableSegment"/>.
    /// </summary>
    private void BuildExcludableSegments(AssembledRegister register)
    {
        // Because I think it is clearer to refer to an excludable segment as a SIGSEL too, I've introduced this local
        // function to avoid having to keep the member names constant.
        bool FindSigsel(string segName, int searchIndex, System.Predicate<FieldsInstance> predicate,
            out FieldsInstanceRef result)
        {
            // The given register is searched first, so a matching field there wins over one in
            // another register.
            foreach (AssembledRegister reg in EnumerateAssembledRegisters())
            {
                FieldsInstance? field = FindField(reg, segName, searchIndex, predicate);
                if (field != null)
                {
                    result = new(reg, field);
                    return true;
                }
            }
            result = default;
            return false;
        }
        IEnumerable<AssembledRegister> EnumerateAssembledRegisters()
        {
            yield return register;
            foreach (AssembledRegister other in m_resolvedAssemblies)
            {
                if (other != register)
                {
                    yield return other;
                }
            }
        }

        // Works on a copy so members can be replaced and removed while indices are recalculated;
        // the copy is written back only at the end.
        List<IAssemblyMember> members = register.Members.ToList();
        for (int i = 0; ; )
        {
            // Each pass continues after the previous SEGMUX, so several excludable segments in one
            // register are processed in order.
            FieldsInstance? muxField = members.Skip(i).OfType<FieldsInstance>()
                .FirstOrDefault(f => f.FieldName.BsdlEquals("SEGMUX"));
            if (muxField is null)
            {
                break;
            }
            string? segAssociation = muxField.Options.SegmentAssociation;
            if (segAssociation is null)
            {
                // 1149.1-2013 B.8.20.1k states the SEGMUX field must have a SEGMENT domain assignment.
                m_errors.AddError(muxField.LineNo, $"Field '{muxField.InstanceName}' does not have a domain " +
                    $"assignment of SEGMENT.", "1149.1-2013 B.8.20.1k");
                // Any error stops processing for this register; segments already built are
                // discarded because members is never written back.
                return;
            }
            if (!FindSigsel("SEGSEL", 0, f => segAssociation.BsdlEquals(f.Options.SegmentAssociation), out var select))
            {
                // 1149.1-2013 B.8.20.1i states that there must be a SEGSEL or equivalent field.
                m_errors.AddError(muxField.LineNo, $"Excludable segment '{segAssociation}' does not " +
                    $"have a SIGSEL field.", "1149.1-2013 B.8.20.1i");
                return;
            }
            // Search for the SEGSTART field, but fall back on the SIGSEL field.
            FieldsInstance? start = FindField(register, "SEGSTART", 0,
                f => segAssociation.BsdlEquals(f.Options.SegmentAssociation));
            if (start is null)
            {
                // The SEGSEL can stand in as the start only when it sits in this register, since
                // start must index into these members.
                if (ReferenceEquals(select.Register, register))
                {
                    start = select.Field;
                }
                else
                {
                    // 1149.1-2013 B.8.21.1e states that there must be a SEGSTART or SEGSEL field.
                    m_errors.AddError(muxField.LineNo, $"Excludable segment '{segAssociation}' does not " +
                        $"have a SEGSEL or SEGSTART field.", "1149.1-2013 B.8.21.1e");
                    return;
                }
            }
            // Search for the DOMCTRL field, but fall back on the SIGSEL field's domain association.
            string? domAssociation = select.Field.Options.DomainAssociation ?? select.Field.Options.DomainExternalAssociation;
            FieldsInstanceRef domCtrl = default;
            if (domAssociation != null)
            {
                FindSigsel("DOMCTRL", 0, f => domAssociation.BsdlEquals(f.Options.DomainAssociation), out domCtrl);
            }
            // IndexOf returns -1 when start is not a direct member, which makes any SEGMUX index
            // pass the order check.
            int segStartIndx = members.IndexOf(start);
            int segMuxIndx = members.IndexOf(muxField);
            if (segMuxIndx < segStartIndx)
            {
                // 1149.1-2013 B.8.21.1e states that the field's corresponding SEGSTART field must come before the
                // SEGMUX field.
                m_errors.AddError(start.LineNo, $"The SELECTMUX field '{muxField.InstanceName}'" +
                    $" comes before the {start.InstanceName.ToUpperInvariant()} field {start.InstanceName}.",
                    "1149.1-2013 B.8.21.1e");
                return;
            }
            // Start immediately followed by SEGMUX encloses nothing, so no segment is made.
            if (segMuxIndx == segStartIndx + 1)
            {
                // Empty segment, simply skip this one.
                i = segMuxIndx + 1;
                continue;
            }
            // The segment holds members strictly between start and SEGMUX; e.g. start at 2 and
            // SEGMUX at 6 takes indices 3, 4 and 5.
            List<IAssemblyMember> segmentData = members.Skip(segStartIndx + 1)
                .Take(segMuxIndx - segStartIndx - 1)
                .ToList();
            var segment = new ExcludableSegment(segAssociation, segmentData)
            {
                Select = select,
                Start = start,
                Mux = muxField,
                DomCtrl = domCtrl
            };
            // The first enclosed member is replaced by the segment, then the rest are removed from
            // the back so earlier indices stay valid; with 2 and 6, index 3 becomes the segment
            // and 5 then 4 are removed.
            members[segStartIndx + 1] = segment;
            for (int j = segMuxIndx - 1; j > segStartIndx + 1; j--)
            {
                members.RemoveAt(j);
            }
            // SEGMUX has moved left after the removals, so its index is looked up again.
            i = members.IndexOf(muxField) + 1;
        }
        register.Members = members;
    }

    /// <summary>
    /// Returns the first instance of a <see cref="Field"/> in the given <paramref name="register"/>'s
    /// <see cref="AssembledRegister.Members"/> whose FieldName matches the given <paramref name="segName"/> and which
    /// satisfies the given <paramref name="predicate"/>.
    /// </summary>
    /// <param name="register">The register whose <see cref="AssembledRegister.Members"/> should be searched.</param>
    /// <param name="segName">The field set name to search for.</param>
    /// <param name="searchIndex">The index of <paramref name="register"/>'s <see cref="AssembledRegister.Members"/> to
    /// start searching at.</param>
    /// <param name="predicate">An additional condition the field must satisfy.</param>
    private static FieldsInstance? FindField(AssembledRegister register, string segName, int searchIndex,
        Predicate<FieldsInstance> predicate) =>
        register.Members.Skip(searchIndex).OfType<FieldsInstance>()
        .FirstOrDefault(f => f.FieldName.BsdlEquals(segName) && predicate(f));

    /// <summary>
    /// Updates the options for each of the fields found by the <see cref="FieldOptions.NamedFields"/> property of the
    /// top-level <see cref="FieldOptions"/> of the members of the given <paramref name="instance"/>.
    /// </summary>
    /// <param name="instance">The instance to resolve all the field reference options of.</param>
    private void ResolveInstanceFieldsOptions(InstanceBase instance)
    {
        FieldOptionsValidator validator = new(m_state);
        // Each named field reference is resolved separately, and a failure reports an error
        // without stopping the rest.
        foreach (FieldIdent fieldRef in instance.FieldOptions.NamedFields)
        {
            FieldOptions fieldOptions = instance.FieldOptions.Get(fieldRef);
            if (!ResolveInstanceFieldOptions(instance, fieldRef, fieldOptions, validator))
            {
                m_errors.AddError(fieldRef.LineNo, $"Unable to resolve the field '{fieldRef}'.",
                    "1149.1-2013 B.8.21.1k");
            }
        }
    }
    /// <summary>
    /// If this is a <see cref="FieldsInstance"/> then applies the given options to the <see cref="Field"/> that
    /// matches the given <paramref name="fieldRef"/>, otherwise follows the instance path of <paramref name="fieldRef"/>
    /// through the members, or applies the options to every member of an array. Returns <see langword="false"/> if the
    /// given reference cannot be resolved.
    /// </summary>
    private bool ResolveInstanceFieldOptions(InstanceBase instance, FieldIdent fieldRef, FieldOptions instanceOptions,
        FieldOptionsValidator optionsValidator)
    {
        // A non-empty path is walked one step at a time, stripping the first element on each
        // recursive call.
        if (fieldRef.InstancePath.Count >= 1)
        {
            // If we're not at the 'bottom' of the path yet.
            InstanceArrayRef outer = fieldRef.InstancePath[0];
            InstancePath inner = fieldRef.InstancePath[1..];
            if (instance is AssembledRegister reg)
            {
                InstanceBase? parent = reg.Members.OfType<InstanceBase>()
                    .FirstOrDefault(e => e.InstanceName.BsdlEquals(outer.Name));
                if (parent is null)
                {
                    return false;
                }
                FieldIdent innerRef = fieldRef with { InstancePath = inner };
                // For an array parent, a null index list applies to every element; an empty index
                // list means no indexes were given and is not accepted for arrays.
                if (parent is InstanceArray parentArray && (outer.Indexes is null || outer.Indexes.Count != 0))
                {
                    if (outer.Indexes is null)
                    {
                        return ResolveInstanceFieldOptions(parentArray, innerRef, instanceOptions, optionsValidator);
                    }
                    // Each index entry is expanded to its integers, so a range applies the options
                    // to every element it covers.
                    foreach (int i in outer.Indexes!.SelectMany(i => (IEnumerable<int>)i))
                    {
                        if (!parentArray.IsValidIndex(i) || !ResolveInstanceFieldOptions(parentArray[i],
                            innerRef, instanceOptions, optionsValidator))
                        {
                            return false;
                        }
                    }
                    return true;
                }
                // A non-array parent must be referenced with an empty index list; any index on it
                // fails resolution.
                if (parent is not InstanceArray && outer.Indexes is not null && outer.Indexes.Count == 0)
                {
                    return ResolveInstanceFieldOptions(parent, innerRef, instanceOptions, optionsValidator);
                }
                return false;
            }
            else if (instance is InstanceArray array)
            {
                foreach (InstanceBase element in array)
                {
                    if (!ResolveInstanceFieldOptions(element, fieldRef, instanceOptions, optionsValidator))
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                // A path step is only expected on registers or arrays here.
                Debug.Assert(false);
                return false;
            }
        }
        if (instance is FieldsInstance fieldInstance)
        {
            Field? field = fieldInstance.Fields.FirstOrDefault(f => f.Name.BsdlEquals(fieldRef.ExtendedFieldName!));
            if (field is not null)
            {
                // Conflicts are reported but the merge still goes ahead.
                CheckOptionOverrides(field, instanceOptions);

                optionsValidator.ValidateStandaloneOptions(instanceOptions, field.MaxLength);
                // Instance options are combined onto the field's own options and take the
                // override's line number so later errors point at the override.
                FieldOptions combined = (field.Options + instanceOptions) with { LineNo = instanceOptions.LineNo };
                field.Options = optionsValidator.ValidateFinalOptions(combined);
                return true;
            }
        }
        else if (instance is InstanceArray arrayInstance)
        {
            foreach (InstanceBase element in arrayInstance)
            {
                if (!ResolveInstanceFieldOptions(element, fieldRef, instanceOptions, optionsValidator))
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Check that the options of a <see cref="Field"/> in a register assembly statement don't conflict with the options
    /// defined in the register fields statement.
    /// </summary>
    /// <param name="field">The <see cref="Field"/> to apply the new values to.</param>
    /// <param name="instanceOptions">The instance options to override the field's defined options.</param>
    private void CheckOptionOverrides(Field field, FieldOptions instanceOptions)
    {
        bool DoValuesConflict(FieldAssignmentValue? a, FieldAssignmentValue? b)
        {
            if (a is null || b is null || a.Equals(b))
            {
                return false;
            }
            if (a is FieldAssignmentValue.Pattern ap && b is FieldAssignmentValue.Pattern bp)
            {
                // Both patterns are masked with the first pattern's mask only, so bits it leaves
                // open never conflict.
                return (ap.Value.Value & ap.Value.Mask) != (bp.Value.Value & ap.Value.Mask);
            }
            // A first value of Minus or Star accepts any second value; the check is not symmetric.
            if (a == FieldAssignmentValue.Minus || a == FieldAssignmentValue.Star)
            {
                return false;
            }
            return true;
        }
        if (DoValuesConflict(field.Options.CaptureValue, instanceOptions.CaptureValue))
        {
            m_errors.AddError(instanceOptions.LineNo, $"The CAPTURES value for {field.Name} defined in the register " +
                $"assembly statement conflicts with the value defined in the register fields statement.",
                "1149.1-2013 B.8.20.1a");
        }
        if (DoValuesConflict(field.Options.ResetValue, instanceOptions.ResetValue))
        {
            m_errors.AddError(instanceOptions.LineNo, $"The RESETVAL value for {field.Name} defined in the register " +
                $"assembly statement conflicts with the value defined in the register fields statement.",
                "1149.1-2013 B.8.20.1a");
        }
    }
}
