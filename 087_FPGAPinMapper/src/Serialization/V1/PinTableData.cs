using System.Linq;
using FPGA.PinMapper.Serialization.Binders;
using FPGA.PinMapper.PinInfoDataStorage;

namespace FPGA.PinMapper.Serialization.V1
{
    /// <summary>
    /// Данные, описывающие таблицу свойства Pins
    /// </summary>
    [DataObjectTypeSerialization(DataObjectTypeName)]
    internal class PinTableData : BaseDataObjectData<PinTable>
    {
        #region Constants

        /// <summary>
        /// Имя типа данных
        /// </summary>
        private const string DataObjectTypeName = "PinTable";

        #endregion

        #region Additional properties

        /// <summary>
        /// Файл отчета о распиновке
        /// </summary>
        public string PinReportFile { get; set; }

        /// <summary>
        /// Тип файла отчета о распиновке
        /// </summary>
        public PinReportFileKindData PinReportFileKind { get; set; }

        /// <summary>
        /// Имена полей
        /// </summary>
        public string[] FieldNames { get; set; }

        /// <summary>
        /// Данные
        /// </summary>
        public PinTableRecordData[] Records { get; set; }

        #endregion

        #region Internal methods

        /// <summary>
        /// Создание данных, представляющих таблицу свойства Pins
        /// </summary>
        /// <param name="obj">Таблица свойства Pins</param>
        /// <returns>Данные, представляющие таблицу свойства Pins</returns>
        internal static PinTableData FromObject(PinTable obj)
        {
            PinTableData result = new PinTableData();
            result.GetDataFromObject(obj);
            return result;
        }

        /// <summary>
        /// Создание таблицы свойства Pins на основе данных объекта сериализации 
        /// </summary>
        internal PinTable ToObject()
        {
            // Field names are passed to the PinTable constructor, so they must be set before
            // SetDataToObject adds the records.
            PinTable result = new PinTable(this.FieldNames);
            this.SetDataToObject(result);
            return result;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Установка значений свойств по объекта
        /// </summary>
        /// <param name="obj">Объект</param>
        protected override void GetDataFromObject(PinTable obj)
        {
            base.GetDataFromObject(obj);

            this.PinReportFileKind = PinReportFileKindDataConverter.FromObject(obj.PinReportFileKind);
            this.PinReportFile = obj.PinReportFileName;
            // Only the field names are stored. On load they go back through the PinTable
            // constructor.
            this.FieldNames = obj.Fields.Select(f => f.FieldName).ToArray();
            this.Records = obj.Records.Select(r => PinTableRecordData.FromObject(r)).ToArray();
        }

        /// <summary>
        /// Установка значений свойств объекта в соответствии с текущими свойствами данных объекта сериализации
        /// </summary>
        /// <param name="obj">Объект</param>
        protected override void SetDataToObject(PinTable obj)
        {
            base.SetDataToObject(obj);

            obj.PinReportFileKind = PinReportFileKindDataConverter.ToObject(this.PinReportFileKind);
            obj.PinReportFileName = this.PinReportFile;
            // A missing Records array leaves the table without records instead of failing.
            if (this.Records != null)
            {
                // All records are added inside one update bracket. The finally block ensures
                // EndDataUpdate runs even if a record fails to convert or add.
                obj.BeginDataUpdate();
                try
                {
                    foreach (PinTableRecordData r in this.Records)
                    {
                        // Converting a record needs the table so it can generate an id for a
                        // record saved without one.
                        PinTableRecord recordObj = r.ToObject(obj);
                        obj.AddRecord(recordObj);
                    }
                }
                finally
                {
                    obj.EndDataUpdate();
                }
            }
        }

        #endregion
    }
}
