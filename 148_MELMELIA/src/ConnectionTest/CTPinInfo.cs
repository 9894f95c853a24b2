/*
 * Records per-pin connection test results: stuck flags, whether the pin was written, per-test
 * write and read values, the pins it connects to, and step data keyed by test number.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using MELMELIA.Runtime;

namespace MELMELIA.ConnectionTest
{
    /// <summary>
    /// The constructor is skipped on deserialization, so the initial true stuck flags and the empty
    /// dictionaries apply only to instances built with new.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields, SkipConstructor = true)]
	public class CTPinInfo
    {
        public bool Stuck0 = true;
        public bool Stuck1 = true;
        public bool WrittenTo;

        public CTValue[] Write;
        public CTValue[] Read;

        public List<IActivePin> ConnectedTo;

        public Dictionary<int, CTStepData> AnalysisData = new Dictionary<int, CTStepData>();
        public Dictionary<Int32, CTStepData> IctTestData = new Dictionary<int, CTStepData>();
        
        /// <summary>
        /// Write stays null until this runs, and each slot starts as VALUE_INVALID.
        /// </summary>
        public void InitWrite(int noOfTests)
        {
            Write = new CTValue[noOfTests];
            for (int i = 0; i < noOfTests; i++)
            {
                Write[i] = CTValue.VALUE_INVALID;
            }
        }

        public void InitRead(int noOfTests)
        {
            Read = new CTValue[noOfTests];
            for (int i = 0; i < noOfTests; i++)
            {
                Read[i] = CTValue.VALUE_INVALID;
            }
        }
    }
}
