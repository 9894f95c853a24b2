/*
 * Holds the per-net state of a connection test: the pins that can drive the net, per-test write,
 * read and AC read values, per-test drive values and error types, and summary fault flags.
 * InitArrays must run before the per-test arrays are used, because it sizes them for the mode and
 * marks every Write, Read and ReadAC slot VALUE_INVALID. The query methods then treat
 * VALUE_INVALID as "no data" and compare this net's arrays with another net's at the same test
 * index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.ConnectionTest
{
    /// <summary>
    /// Every field is serialized and the constructor is skipped on deserialization, so field
    /// initializers such as PossibleConnections and TempDisabledDriver apply only to instances
    /// built with new.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields, SkipConstructor = true)]
	public class CTNetInfo
    {
        public IActivePin DefaultDriver;
        public List<RTPin> JtagPins;
        public List<IActivePin> ExternalPins;

        /// <summary>
        /// Yields JTAG pins first, then external pins, lazily on each enumeration; a null list is
        /// skipped, and DefaultDriver is not included unless it also sits in one of the lists.
        /// </summary>
        public IEnumerable<IActivePin> ActivePins
        {
            get
            {
                if (JtagPins != null)
                {
                    foreach (var pin in JtagPins)
                        yield return pin;
                }
                if (ExternalPins != null)
                {
                    foreach (var activePin in ExternalPins)
                        yield return activePin;
                }
            }
        }

        public CTNetDrive[] Driven;
        public CTNetDrive[] LinkLogicDriven;
        public bool[] LogicOutputting;

        public CTValue[] Write;
        public CTValue[] Read;
        public CTValue[] ReadAC;
        
        public Dictionary<Int32, CTStepData> IctTestData;

        public CTNetDrive IctLogicTestConstValue;

        public bool NetIdle;

        public List<RTNetBase> PossibleConnections = new List<RTNetBase>();

        public CTErrorType[] ErrorTests;
        public CTErrorType Error;

        public bool CausedError;
        public bool CausedInvertedError;
        public bool Stuck1;
        public bool Stuck0;

        public bool ConflictSeen;

        public IActivePin TempDisabledDriver = null;

        /// <summary>
        /// Logic modes get one Driven, ErrorTests and LogicOutputting slot per test, and
        /// LogicLinked also gets LinkLogicDriven. Other modes size Driven and ErrorTests at a
        /// quarter of the count, so noOfTests 10 gives 2 slots, and leave the logic arrays
        /// unallocated.
        /// </summary>
        public void InitArrays(int noOfTests, CTMode mode)
        {
            if (mode == CTMode.LogicLinked || mode == CTMode.LogicIndependent)
            {
                Driven = new CTNetDrive[noOfTests];
                if(mode == CTMode.LogicLinked)
                {
                    LinkLogicDriven = new CTNetDrive[noOfTests];
                }
                
                ErrorTests = new CTErrorType[noOfTests];
                LogicOutputting = new bool[noOfTests];
            }
            else
            {
                Driven = new CTNetDrive[noOfTests/4];
                ErrorTests = new CTErrorType[noOfTests/4];
            }

            NetIdle = false;

            Write = new CTValue[noOfTests];
            Read = new CTValue[noOfTests];
            ReadAC = new CTValue[noOfTests];

            for (int i = 0; i < noOfTests; i++)
            {
                Write[i] = Read[i] = ReadAC[i] = CTValue.VALUE_INVALID;
            }

            IctTestData = new Dictionary<int, CTStepData>();
        }

        /// <summary>
        /// Overwrites the first noOfTests slots of Driven, so noOfTests must not exceed Driven's
        /// length, which in non-logic modes is a quarter of the test count.
        /// </summary>
        public void SetBufferOrConst(int noOfTests, CTNetDrive value)
        {
            for (int i = 0; i < noOfTests; ++i)
            {
                Driven[i] = value;
            }
        }

        /// <summary>
        /// Determines if something connected to the net is being read from or written to
        /// </summary>
        public bool CheckIfReadFromOrWrittenTo()
        {
            // Only Read and Write are scanned; ReadAC values are not consulted here.
            foreach (CTValue value in Read)
            {
                if(value != CTValue.VALUE_INVALID)
                {
                    return true;
                }
            }

            foreach (CTValue value in Write)
            {
                if (value != CTValue.VALUE_INVALID)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Merges the normal and linked-logic drive for one test. If Driven is DRIVE_NONE the
        /// linked value is returned; otherwise a linked value that is set and different throws. For
        /// example, Driven NONE with linked X returns X, and Driven X with linked NONE returns X.
        /// </summary>
        public CTNetDrive CombinedLogicDrivenValue(int testNo)
        {
            CTNetDrive driveVal = Driven[testNo];

            CTNetDrive linkLogicVal = LinkLogicDriven != null ? LinkLogicDriven[testNo] : CTNetDrive.DRIVE_NONE;

            if (driveVal == CTNetDrive.DRIVE_NONE)
            {
                return linkLogicVal;
            }
            else
            {
                if (linkLogicVal != CTNetDrive.DRIVE_NONE && linkLogicVal != driveVal)
                {
                    throw new InvalidOperationException("Connection Test analysis error: values disagree - LinkLogicDriven differs from driveVal");
                }
                return driveVal;
            }
        }

        /// <summary>
        /// Starts by assuming a difference and clears it when any valid read of this net matches
        /// either read of the other net, or when either net has no valid read on this test. For
        /// example, this Read A and other Read B with both ReadAC invalid gives true, while other
        /// ReadAC A gives false.
        /// </summary>
        public bool NetsReadDifferingValueOnTest(CTNetInfo otherNetInfo, int testNo)
        {
            bool differingRead = true;

            if (Read[testNo] != CTValue.VALUE_INVALID)
            {
                if (otherNetInfo.Read[testNo] == Read[testNo] || otherNetInfo.ReadAC[testNo] == Read[testNo])
                {
                    differingRead = false;
                }
            }

            if (ReadAC[testNo] != CTValue.VALUE_INVALID)
            {
                if (otherNetInfo.Read[testNo] == ReadAC[testNo] || otherNetInfo.ReadAC[testNo] == ReadAC[testNo])
                {
                    differingRead = false;
                }
            }

            if (otherNetInfo.Read[testNo] == CTValue.VALUE_INVALID && otherNetInfo.ReadAC[testNo] == CTValue.VALUE_INVALID)
            {
                differingRead = false;
            }

            if (Read[testNo] == CTValue.VALUE_INVALID && ReadAC[testNo] == CTValue.VALUE_INVALID)
            {
                differingRead = false;
            }

            return differingRead;
        }

        /// <summary>
        /// firstTest and lastTest are both inclusive; the result is true at the first test where
        /// both nets have some valid read and both have a valid write.
        /// </summary>
        public bool RefTermTestingDataValid(CTNetInfo otherNetInfo, int firstTest, int lastTest)
        {
            for (int i = firstTest; i <= lastTest; i++)
            {
                if (Read[i] != CTValue.VALUE_INVALID || ReadAC[i] != CTValue.VALUE_INVALID)
                {
                    if(otherNetInfo.Read[i] != CTValue.VALUE_INVALID || otherNetInfo.ReadAC[i] != CTValue.VALUE_INVALID)
                    {
                        if (Write[i] != CTValue.VALUE_INVALID && otherNetInfo.Write[i] != CTValue.VALUE_INVALID)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }
}
