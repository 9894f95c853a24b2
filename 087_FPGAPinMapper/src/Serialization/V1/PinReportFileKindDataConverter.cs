/*
 * Maps each TPinReportFileKind value one-to-one onto PinReportFileKindData and back. This lets
 * PinTableData store the report file kind in its own serialized enum rather than the external one.
 * Both directions list the same five pairs. Any other value throws NotImplementedException, and
 * its message is just the parameter name.
 */
using Rt_PinInfo.Interfaces;

namespace FPGA.PinMapper.Serialization.V1
{
    /// <summary>
    /// Конвертер для перечисления <see cref="TPinReportFileKind"/>
    /// </summary>
    internal static class PinReportFileKindDataConverter
    {
        #region Internal methods

        /// <summary>
        /// Преобразование значения перечисления к типу данных, пригодных для сериализации
        /// </summary>
        /// <param name="obj">Объект</param>
        /// <returns>Тип данных</returns>
        internal static PinReportFileKindData FromObject(TPinReportFileKind obj)
        {
            switch (obj)
            {
                // Undefined is written as Unknown, the only pair whose names differ. ToObject maps
                // Unknown back to Undefined, so a round trip keeps the value.
                case TPinReportFileKind.Undefined:
                    return PinReportFileKindData.Unknown;

                case TPinReportFileKind.Melnotro:
                    return PinReportFileKindData.Melnotro;

                case TPinReportFileKind.Altera:
                    return PinReportFileKindData.Altera;

                case TPinReportFileKind.Xilinx:
                    return PinReportFileKindData.Xilinx;

                case TPinReportFileKind.ISE:
                    return PinReportFileKindData.ISE;

                // A TPinReportFileKind member with no case here makes
                // PinTableData.GetDataFromObject throw, so the pin table cannot be serialized.
                default:
                    throw new System.NotImplementedException(nameof(obj));
            }
        }

        /// <summary>
        /// Преобразование типа данных в значение
        /// </summary>
        /// <param name="data">Данные</param>
        /// <returns>Значение</returns>
        internal static TPinReportFileKind ToObject(PinReportFileKindData data)
        {
            switch (data)
            {
                case PinReportFileKindData.Unknown:
                    return TPinReportFileKind.Undefined;

                case PinReportFileKindData.Melnotro:
                    return TPinReportFileKind.Melnotro;

                case PinReportFileKindData.Altera:
                    return TPinReportFileKind.Altera;

                case PinReportFileKindData.Xilinx:
                    return TPinReportFileKind.Xilinx;

                case PinReportFileKindData.ISE:
                    return TPinReportFileKind.ISE;

                // Reached when the deserialized value is none of the five named members.
                // PinTableData.SetDataToObject does not catch this, so the table is not restored.
                default:
                    throw new System.NotImplementedException(nameof(data));
            }
        }

        #endregion
    }
}
