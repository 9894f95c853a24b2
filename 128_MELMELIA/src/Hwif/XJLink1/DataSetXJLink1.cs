using System;
using MELMELIA.Common;
using MELMELIA.BitFile;

namespace MELMELIA.Hwif.XJLink1
{
    /// <summary>
    /// Represents a data set for an XJLink 1.
    /// </summary>
    internal partial class DataSetXJLink1 : DataSet
    {
        //
        // Data set buffer layout:
        //
        // 0                   2
        // +-------------------+------ - - -
        // | FPGA TDO preample |  data...
        // +-------------------+------ - - -
        //

        public const int MaxChainLenShift= 13;

        /// <summary>
        /// Byte length of the FPGA TDO preamble. TdoHeaderCorrection inserts one of these before
        /// every 2^MaxChainLenShift bytes of data.
        /// </summary>
        public const int FpgaTdoHeaderLen = 2;

        private uint m_chainOffsetIn, m_chainOffsetOut;
        private ChainDescXJLink1 m_chainDesc;

        /// <summary>
        /// Gets the output offset of the chain data.
        /// </summary>
        public uint OutChainOffset
        {
            get { return m_chainOffsetOut; }
        }

        /// <summary>
        /// Gets the input offset of the chain data.
        /// </summary>
        public uint InChainOffset
        {
            get { return m_chainOffsetIn; }
        }

        /// <summary>
        /// Gets the parameters of the chain this data set refers to.
        /// </summary>
        public ChainDescXJLink1 ChainParams
        {
            get { return m_chainDesc; }
        }

        /// <summary>
        /// Creates a new data set instance for the specified type and chain
        /// parameters, using buffers from the specified cache.
        /// </summary>
        /// <param name="buffers">The buffer cache to use for allocation.</param>
        /// <param name="chain">The parameters of the chain this data set is 
        /// for.</param>
        /// <param name="type">Type of data set.  Must not be DataSetType.Void.
        /// </param>
        /// <param name="sizeOut">Size in bits of the output bit buffer.  This
        /// must be 0 if the data set is being allocated for input.</param>
        /// <param name="sizeIn">Size in bits of the input bit buffer.  This
        /// must be 0 if the data set is being allocated for input.</param>
        public DataSetXJLink1(BufferCache buffers, ChainDescXJLink1 chain,
            DataSetType type, uint sizeOut, uint sizeIn)
            :
            base(buffers, chain, type, sizeOut, sizeIn)
        {
            m_chainDesc = chain;

            // If InitOffsets or Verify throws, the caller never gets a reference to dispose. The
            // buffers taken by the base constructor are therefore released here before the
            // exception leaves.
            bool bSuccess = false;

            try
            {
                InitOffsets();
                Verify();
                bSuccess = true;
            }
            finally
            {
                if (!bSuccess)
                {
                    Dispose(true);
                }
            }
        }

        /// <summary>
        /// Creates a new data set instance for the specified type and chain
        /// parameters, using buffers from the specified cache.
        /// </summary>
        /// <param name="buffers">The buffer cache to use for allocation.</param>
        /// <param name="chain">The parameters of the chain this data set is 
        /// for.</param>
        /// <param name="type">Type of data set.  Must not be DataSetType.Void.
        /// </param>
        public DataSetXJLink1(BufferCache buffers, ChainDescXJLink1 chain,
            DataSetType type)
            :
            base(buffers, chain, type)
        {
            m_chainDesc = chain;

            bool bSuccess = false;

            // This overload does not call Verify. Clone relies on that to build its copy without
            // size arguments.
            try
            {
                InitOffsets();
                bSuccess = true;
            }
            finally
            {
                if (!bSuccess)
                {
                    Dispose(true);
                }
            }
        }

        /// <summary>
        /// Sets the specified range of bits to the specified value.  The
        /// offset must be in the range 0 - (Count - 1).  This excludes the
        /// FPGA TDO header bytes.
        /// </summary>
        /// <param name="offset">The start of the range to set.</param>
        /// <param name="count">The number of bits to set.</param>
        /// <param name="value">Value to set the bits to.</param>
        /// <remarks>
        /// Because this method excludes the FPGA TDO header it can not be used
        /// to set meaningful values in TDO Result data sets.
        /// </remarks>
        public override void SetChainRange(uint offset, uint count, bool value)
        {
            // The offset is relative to the start of the chain data. m_chainOffsetOut moves it
            // past the header bytes.
            SetRange(m_chainOffsetOut + offset, count, value);
        }

        /// <summary>
        /// Makes a duplicate of this instance, using a buffer from the buffer
        /// cache associated with this instance.
        /// </summary>
        /// <param name="copyData">true to copy the input buffer contents from
        /// this instance to the duplicate.</param>
        /// <returns>A duplicate instance.</returns>
        public override DataSet Clone(bool copyData)
        {
            DataSetXJLink1 clone = new DataSetXJLink1(m_buffers,
                m_chainDesc, Type);

            // The offsets are copied after construction, so the clone matches this instance rather
            // than whatever its own InitOffsets computed.
            clone.m_chainOffsetIn = m_chainOffsetIn;
            clone.m_chainOffsetOut = m_chainOffsetOut;

            CloneCore(clone, copyData);

            return clone;
        }
        /// <summary>
        /// Always throws NotSupportedException for this data set type.
        /// </summary>
        public override void PrintScan(PrintFormattedTextString output, int magicValueLength, int magicValueTdoOffset)
        {
            // This can not be used with the SD since it does not store the TDO data in
            // its DataSet objects (unlike the NXP).
            throw new NotSupportedException();
        }

        /// <summary>
        /// Notification handler for chain layout changes.
        /// </summary>
        internal override void ChainChanged()
        {
            // The chain offsets depend on the chain layout, so they are recomputed on every layout
            // change.
            InitOffsets();
        }

        /// <summary>
        /// Notification handler for finished data transfers and TDO results.
        /// </summary>
        internal override void FinishScan()
        {
        }

        /// <summary>
        /// Translates the specified byte offset into one corrected for the
        /// number of FPGA TDO preable bytes.
        /// </summary>
        /// <param name="byteOffset">The offset to correct.</param>
        /// <returns>The corrected offset.</returns>
        public static uint TdoHeaderCorrection(uint byteOffset)
        {
            // One header is added for each started block of 2^13 bytes. For example, offset 100
            // becomes (0 + 1) * 2 + 100 = 102, and offset 8192 becomes (1 + 1) * 2 + 8192 = 8196.
            return ((byteOffset >> MaxChainLenShift) + 1) * FpgaTdoHeaderLen + byteOffset;
        }
    }
}
