using System;

using RT_Core;
using Basic;

using RT_BDAlgo;
using RT_PCB;
using RT_DRC;
using RT_Designs;


namespace Pcbtypes
{
    /// <summary>
    /// Contains PCB specific data that is not contained anywhere else.
    /// </summary>
    public partial class Consts
    {
        //--------------------------------------------------------------
        public const int cPcbApi_NoError = 0;
        public const int cPcbApi_Error = 1;

        //--------------------------------------------------------------
        public const int kMaxPadNameLength = 20; // as per WinPad.cpp
        public const int kMaxNetNameLength = 50; // As per client (WinPCB.cpp)
        public const int kMaxFreeStringLength = 254; // as per rt_movable.h
        public const int kMaxPadTypeNameLength = 10; // " " as per Winpad.cpp
        public const int kMaxPatternLength = 250; // " " as per WinComp.cpp

        public const int kMaxPolySize = 5000; // as per Rt_Poly.h

        /// <summary>
        /// Coordinates are stored as integers in units of this size: 10000 per mil, matching k1Mil.
        /// </summary>
        public const int kInternalUnits = 10000;
        /// <summary>
        /// At 10000 units per mil, 999990000 is 99999 mils. Coordinates are expected between
        /// kMinCoord and this value.
        /// </summary>
        public const int kMaxCoord = 999990000; //as per Rt_Physical.h
        public const int kMinCoord = 0; //as per Rt_Physical.h

        // Bit masks as per Rt_Movable.h
        public const int kColorMask = 0x000F; //as per mask used in Rt_Movable.h for color (redundant?)
        public const int kDRCErrorBitMask = 0b00001000; //as per Rt_Movable.h for DRC Error bit
        public const int kSelectedBitMask = 0b00010000; // As per Rt_Movable.h
        public const int kAllowGlobEditBitMask = 0b0100000000; // As per Rt_Movable.h
        public const int kTentingBitMask = 0b10000000000; // As per Rt_Movable.h
        public const int kTestPoint_TopBitMask = 0b100000000000; // As per Rt_Movable.h / Rt_Pad.h
        public const int kKeepoutBitMask = 0b1000000000000; // As per Rt_Movable.h
        public const int kTestPoint_BottomBitMask = 0b10000000000000; // As per Rt_Movable.h / Rt_Pad.h
        public const int kTearDropBitMask = 0b100000000000000; // As per Rt_Movable.h / Rt_Track.h
        public const int kUserRoutedBitMask = 0b1000000000000000; //as per Rt.Movable.h
        public const int kBitfield3Disabled = 0b00000001; //as per Rt_Movable.h
        public const int kBitField3TentingTop = 0b00000010;
        public const int kBitField3TentingBottom = 0b00000100;
        public const int kBitField3Undefined4 = 0b00001000; //reserved for future use
        public const int kBitField3Undefined5 = 0b00010000; //reserved for future use
        public const int kBitField3Undefined6 = 0b00100000; //reserved for future use
        public const int kBitField3Undefined7 = 0b01000000; //reserved for future use
        public const int kBitField3Undefined8 = 0b10000000; //reserved for future use
        public const int kBitField3Undefined9 = 0x0100; //reserved for future use
        public const int kBitField3Undefined10 = 0x0200; //"
        public const int kBitField3Undefined11 = 0x0400; //"
        public const int kBitField3Undefined12 = 0x0800; //"
        public const int kBitField3Undefined13 = 0x1000; //"
        public const int kBitField3Undefined14 = 0x2000; //"
        public const int kBitField3Undefined15 = 0x4000; //"
        public const int kBitField3Undefined16 = 0x8000; //"

        // TOneVertex accuracy types - as per UtMath.h
        public const int kMilAccuracy = 1000;   // 10000 * 0.1Mils
        public const int kMMAccuracy = 100000;

        //--------------------------------------------------------------
        public const int kMaxStrokes = 2000; // as per Rt_PCB.h

        //--------------------------------------------------------------
        // constants to support all 12 Winplot commands
        public const int k1Mil = 10000; //as per wPlot.cpp
        /// <summary>
        /// 1000 mils per inch times 10000 units per mil gives 10000000.
        /// </summary>
        public const int k1Inch = 10000000; //as per wPlot.cpp
        public const int kMaxPlotterPens = 8; // as per wPlot.cpp

        //--------------------------------------------------------------
        // Bit masks for PurgeLib as per RT_PCB.H
        public const int InBoardBitMask = 0x0001;
        public const int InPolygonBitMask = 0x0002;
        public const int InComponentBitMask = 0x0008;
        public const int InNetBitMask = 0x0010;
        public const int InCoordinateBitMask = 0x0020;
        public const int InDimensionBitMask = 0x0040;
        //--------------------------------------------------------------

        // Bit masks for Component Rotation Information

        public const int Rotation0AllowedBitMask = 0b00001;
        public const int Rotation90AllowedBitMask = 0b00010;
        public const int Rotation180AllowedBitMask = 0b1000;
        public const int Rotation270AllowedBitMask = 0b10000;
        public const int RotationsAllAllowedBitMask = 0b100000;

        // Bit masks for via layer control
        public const int TopLayerPermitted_BitMask = 0b1;
        public const int BottomLayerPermitted_BitMask = 0b10;

        //--------------------------------------------------------------
        public const string kUnidentifiedPart = "$$$"; // as per compdef.h

        // Component Placer info
        public const int kMaxReferenceCount = 200; // as per wEvtCmpPlc.h

        // Messages as per IntInit.cpp
        public const int PCBM_NullMessage = 0;
        public const int PCBM_BeginModify = 1;
        public const int PCBM_BoardRegisteration = 2;
        public const int PCBM_EndModify = 3;
        public const int PCBM_CancelModify = 4;
        public const int PCBM_Create = 5;
        public const int PCBM_Destroy = 6;
        public const int PCBM_ProcessStart = 7;
        public const int PCBM_ProcessEnd = 8;
        public const int PCBM_ProcessCancel = 9;
        public const int PCBM_YieldToRobots = 10;
        public const int PCBM_CycleEnd = 11;
        public const int PCBM_CycleStart = 12;
        public const int PCBM_SystemInvalid = 13;
        public const int PCBM_SystemValid = 14;
        public const int PCBM_ViewUpdate = 15;
        public const int PCBM_UnDoRegister = 16;

        // EventData used as per PCBServer.cpp
        public const int c_BroadCast = 0;
        /// <summary>
        /// c_BroadCast and c_NoEventData share the value 0, so a receiver cannot tell them apart by
        /// value alone.
        /// </summary>
        public const int c_NoEventData = 0;

        // EventData used as per IntInit.cpp
        public const int c_FromSystem = 0;

        // some windows Messages referenced in PCBServer.cpp
        public const int c_ScrollingViewUpdate = 1;

        // V6 Object Range as per Rt_V6.h
        public const TObjectId MinObject = TObjectId.eArcObject;
        /// <summary>
        /// The object range is defined by ordinal order, so reordering TObjectId shifts which kinds
        /// fall inside it.
        /// </summary>
        public const TObjectId MaxObject = TObjectId.eBoardObject;

        // V3 Layer Kind as per Rt_V6.h
        public const TV3Layer V3MinLayer = TV3Layer.eV3TopLayer;
        /// <summary>
        /// Both ends of the V3 ranges rely on the ordinal order of TV3Layer.
        /// </summary>
        public const TV3Layer V3MaxLayer = TV3Layer.eV3ViaHoleLayer;

        public const TV3Layer V3MaxRouteLayer = TV3Layer.eV3BottomLayer;
        public const TV3Layer V3MaxBoardLayer = TV3Layer.eV3MultiLayer;

        // Stackup info - V6 as per PCB.Pas (DB reference) and eDatabaseImpl.cpp (applied to eDatabaseImpl)
        public const int cDefault_CopperLayerHeight = 14000; //referred to as C14
        /// <summary>
        /// 126 times 1000 gives 126000 units, which is 12.6 mils at 10000 units per mil.
        /// </summary>
        public const int cDefault_DielectricHeight = 126*kMilAccuracy;
        public const double cDefault_DielectricConstant = 4.8; //as per TSynergyStackup_6::VerifyHeights()
        public const TDielectricType cDefault_DielectricType = TDielectricType.eCore;
        public const string cDefault_DielectricMaterial = "FR-4";

        /// <summary>
        /// 'ø' exists in Latin-1, but 'Φ' does not, so only the first survives a single-byte ANSI
        /// encoding.
        /// </summary>
        public const char kDiameterSymbolANSI = 'ø';
        public const char kDiameterSymbolUnicode = 'Φ';
        public const char kDegreeSymbol = '°';
    }
}
