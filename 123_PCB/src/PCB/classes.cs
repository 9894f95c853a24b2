/*
 * Wraps a version-7 layer record and a mechanical layer pair record in classes whose properties
 * and Get methods forward to the fields of the held record. Each class keeps one private record,
 * which is set through the constructor or the Data property. MechanicalLayerPair returns each of
 * its two layers either as the raw record or wrapped in a new V7_LayerBase, so the same field
 * accessors apply to both layers.
 */
using System;
using Basic;
using RT_PCB;

namespace PCB
{
    //
    // TV7_LayerBase
    //

    public class V7_LayerBase 
    {
        /// <summary>
        /// Every property and Get method in this class reads or writes this one record, and the
        /// class holds no other state.
        /// </summary>
        private Basic.TV7_Layer data;
        public V7_LayerBase ( ) 
        { 
        }
        public V7_LayerBase (Basic.TV7_Layer argVal) 
        { 
            data = argVal;
        }
        /// <summary>
        /// Assigning Data replaces the whole record, and the field properties below then work on
        /// the newly assigned record.
        /// </summary>
        public Basic.TV7_Layer Data 
        {
            get {return data;}
            set {data = value;}
        }
        public uint ID 
        {
            get {return data.ID;}
            set {data.ID = value;}
        }
        public ushort Species 
        {
            get {return data.Species;}
            set {data.Species = value;}
        }
        public byte Genus 
        {
            get {return data.Genus;}
            set {data.Genus = value;}
        }
        public byte Family 
        {
            get {return data.Family;}
            set {data.Family = value;}
        }
        public uint Ord 
        {
            get {return data.Ord;}
            set {data.Ord = value;}
        }
        public ushort N 
        {
            get {return data.N;}
            set {data.N = value;}
        }
        public ushort Flags 
        {
            get {return data.Flags;}
            set {data.Flags = value;}
        }
        /// <summary>
        /// The record stores this value as a byte. The getter converts that byte to TV6_Layer, and
        /// the setter narrows the TV6_Layer value back to a byte.
        /// </summary>
        public RT_PCB.TV6_Layer DEBUG_V6_LAYER 
        {
            get {return (RT_PCB.TV6_Layer)data.DEBUG_V6_LAYER;}
            set {data.DEBUG_V6_LAYER = (byte)value;}
        }
        public byte DEBUG_V6_LAYER_VALID_IF_ZERO_1 
        {
            get {return data.DEBUG_V6_LAYER_VALID_IF_ZERO_1;}
            set {data.DEBUG_V6_LAYER_VALID_IF_ZERO_1 = value;}
        }
        public ushort DEBUG_V6_LAYER_VALID_IF_ZERO_2 
        {
            get {return data.DEBUG_V6_LAYER_VALID_IF_ZERO_2;}
            set {data.DEBUG_V6_LAYER_VALID_IF_ZERO_2 = value;}
        }
        /// <summary>
        /// These methods return the same values as the matching property getters, but as read-only
        /// calls.
        /// </summary>
        public uint GetID() {return data.ID;}
        public ushort GetSpecies() {return data.Species;}
        public byte GetGenus() {return data.Genus;}
        public byte GetFamily() {return data.Family;}
        public uint GetOrd() {return data.Ord;}
        public ushort GetN() {return data.N;}
        public ushort GetFlags() {return data.Flags;}
        public RT_PCB.TV6_Layer GetDEBUGV6LAYER() {return (RT_PCB.TV6_Layer)data.DEBUG_V6_LAYER;}
        public byte GetDEBUGV6LAYERVALIDIFZERO1() {return data.DEBUG_V6_LAYER_VALID_IF_ZERO_1;}
        public ushort GetDEBUGV6LAYERVALIDIFZERO2() {return data.DEBUG_V6_LAYER_VALID_IF_ZERO_2;}
    }

    //
    // TMechanicalLayerPair
    //

    public class MechanicalLayerPair 
    {
        /// <summary>
        /// Holds both layers of the pair, and Layer1, Layer2 and both Get methods all go through
        /// it.
        /// </summary>
        private SMechanicalLayerPair data;
        public MechanicalLayerPair ( ) 
        { 
        }
        public MechanicalLayerPair (SMechanicalLayerPair argVal) 
        { 
            data = argVal;
        }
        public SMechanicalLayerPair Data 
        {
            get {return data;}
            set {data = value;}
        }
        public Basic.TV7_Layer Layer1 
        {
            get {return data.Layer1;}
            set {data.Layer1 = value;}
        }
        public Basic.TV7_Layer Layer2 
        {
            get {return data.Layer2;}
            set {data.Layer2 = value;}
        }
        /// <summary>
        /// Each call builds a new V7_LayerBase around the layer held in the pair, so repeated calls
        /// return separate wrapper objects.
        /// </summary>
        public V7_LayerBase GetLayer1() {return new V7_LayerBase(data.Layer1);}
        public V7_LayerBase GetLayer2() {return new V7_LayerBase(data.Layer2);}
    }
}
