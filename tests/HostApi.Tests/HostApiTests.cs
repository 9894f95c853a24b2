using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;

namespace HostApi.Tests
{
    /// <summary>
    /// Packed Delphi sets (Basic.SetConverter behind the set structs), layer ids and the host's
    /// constant tables.
    /// </summary>
    public class HostApiTests
    {
        [Fact]
        public void ObjectSet_PacksMembersIntoTheBitsOfTheirOrdinals()
        {
            var set = new RT_PCB.TObjectSet(RT_PCB.TObjectId.eArcObject, RT_PCB.TObjectId.eBoardObject);

            // eArcObject = 1 is bit 1 of byte 0; eBoardObject = 25 is bit 1 of byte 3. Ordinals up
            // to 26 fit the four bytes the native set has.
            Assert.Equal(new byte[] { 0x02, 0, 0, 0x02 }, set.RawData);
            Assert.True(set.ContainsValue(RT_PCB.TObjectId.eBoardObject));
            Assert.False(set.ContainsValue(RT_PCB.TObjectId.eTrackObject));
            Assert.Equal(new[] { RT_PCB.TObjectId.eArcObject, RT_PCB.TObjectId.eBoardObject }, set.GetValues());
        }

        [Fact]
        public void ObjectSet_SetAddsToAnUnallocatedSetAndEqualsTheSameMembers()
        {
            var set = new RT_PCB.TObjectSet();
            set.Set(RT_PCB.TObjectId.eTrackObject);

            Assert.True(set == new RT_PCB.TObjectSet(RT_PCB.TObjectId.eTrackObject));
            Assert.False(set == new RT_PCB.TObjectSet(RT_PCB.TObjectId.eArcObject));
        }

        [Fact]
        public void SetReference_SmallSetTravelsInThePointerValue()
        {
            using (var reference = new Basic.SetReference<RT_PCB.TObjectId>(RT_PCB.TObjectId.eArcObject, RT_PCB.TObjectId.eTrackObject))
            {
                Assert.Equal((1 << 1) | (1 << 4), reference.Pointer.ToInt64());
                Assert.Equal(new[] { RT_PCB.TObjectId.eArcObject, RT_PCB.TObjectId.eTrackObject },
                    Basic.SetReference<RT_PCB.TObjectId>.GetValues(reference.Pointer));
            }
        }

        [Fact]
        public void SetConverter_IgnoresOrdinalsOutsideTheData()
        {
            Assert.False(Basic.SetConverter<RT_PCB.TObjectId>.ContainsValue(200, new byte[] { 0xFF }));
            Assert.False(Basic.SetConverter<RT_PCB.TObjectId>.ContainsValue(1, null));
            Assert.Empty(Basic.SetConverter<RT_PCB.TObjectId>.ByteArrayToSet(null));
        }

        [Fact]
        public void ObjectIdLabel_GroupsLinesAndPolylines()
        {
            Assert.Equal("Lines", Melnotro.Edp.Interfaces.SchematicUtils.TObjectIdToIdentifierString(Rt_Schematic.TObjectId.eLine));
            Assert.Equal("Lines", Melnotro.Edp.Interfaces.SchematicUtils.TObjectIdToIdentifierString(Rt_Schematic.TObjectId.ePolyline));
            Assert.Equal("Wires", Melnotro.Edp.Interfaces.SchematicUtils.TObjectIdToIdentifierString(Rt_Schematic.TObjectId.eWire));
        }

        [Fact]
        public void V7Layer_KindFieldsOverlayTheId()
        {
            // Newer mechanical layer form: index in the id, family 4, which reads as flags 1024
            // (the mechanical layer family); a legacy layer is its TV6_Layer in the low byte.
            var mechanical = new Basic.TV7_Layer { ID = 17 };
            mechanical.Family = 4;
            Assert.Equal((ushort)1024, mechanical.Flags);
            Assert.Equal((ushort)17, mechanical.N);

            var legacy = new Basic.TV7_Layer { ID = (uint)RT_PCB.TV6_Layer.eV6_TopLayer };
            Assert.Equal((byte)RT_PCB.TV6_Layer.eV6_TopLayer, legacy.DEBUG_V6_LAYER);
            Assert.Equal(0, legacy.DEBUG_V6_LAYER_VALID_IF_ZERO_2);
        }

        [Fact]
        public void ConstantTables_AllInitialize()
        {
            // Each name table keyed by an enum must not hold two names for one value.
            foreach (var assembly in new[] { typeof(Basic.TCoordRect).Assembly, typeof(RT_PCB.TObjectSet).Assembly })
            {
                foreach (var type in assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
                {
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                }
            }
        }

        [Fact]
        public void DxpImports_OutsideTheHostFindNoServerName()
        {
            Assert.False(Melnotro.Dxp.Interfaces.DxpImports.ClientApiGetServerName("Plugin", out string serverName));
            Assert.Null(serverName);
        }
    }
}
