using FPGA.PinMapper.Serialization.Binders;
using FPGA.PinMapper.PinInfoDataStorage;

namespace FPGA.PinMapper.Serialization.V1
{
    /// <summary>
    /// Данные, представляющие запись таблицы свойства Pins
    /// </summary>
    [DataObjectTypeSerialization(DataObjectTypeName)]
    internal class PinTableRecordData : IdentifiableObjectData<PinTableRecord>
    {
        #region Constants

        /// <summary>
        /// Имя типа данных
        /// </summary>
        private const string DataObjectTypeName = "PinTableRecord";

        #endregion

        #region Additional properties

        /// <summary>
        /// Имя вывода
        /// </summary>
        public string PinName { get; set; }

        /// <summary>
        /// Имя вывода (designator) в Melnotro
        /// </summary>
        public string Designator { get; set; }

        /// <summary>
        /// Значения свойств записи
        /// </summary>
        public string[] Data { get; set; }

        #endregion

        #region Internal methods

        /// <summary>
        /// Создание данных, представляющих запись таблицы свойства Pins
        /// </summary>
        /// <param name="obj">Запись таблицы свойства Pins</param>
        internal static PinTableRecordData FromObject(PinTableRecord obj)
        {
            PinTableRecordData result = new PinTableRecordData();
            result.GetDataFromObject(obj);
            return result;
        }

        /// <summary>
        /// Создание записи таблицы свойства Pins на основе данных объекта сериализации 
        /// </summary>
        /// <param name="table">Таблица свойства Pins</param>
        internal PinTableRecord ToObject(PinTable table)
        {
            // Id 0 means "not assigned", and the table generates a new id. Any other id is kept
            // exactly as saved.
            int newId = (this.Id == 0) ? ((IContainer<PinTableRecord>)table).GenId() : this.Id;
            // A record with no pin name falls back to its designator. This also overwrites PinName
            // on this data object.
            if (string.IsNullOrEmpty(this.PinName))
            {
                this.PinName = this.Designator;
            }
            PinTableRecord result = new PinTableRecord(newId, table, this.PinName, this.Data);
            this.SetDataToObject(result);
            return result;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Установка значений свойств по объекта
        /// </summary>
        /// <param name="obj">Объект</param>
        protected override void GetDataFromObject(PinTableRecord obj)
        {
            base.GetDataFromObject(obj);

            this.PinName = obj.PinName;
            // The model's MelnotroPinName is stored under the JSON name Designator.
            this.Designator = obj.MelnotroPinName;
            this.Data = obj.Data;
        }

        /// <summary>
        /// Установка значений свойств объекта в соответствии с текущими свойствами данных объекта сериализации
        /// </summary>
        /// <param name="obj">Объект</param>
        protected override void SetDataToObject(PinTableRecord obj)
        {
            // Only the designator is set here. The id, pin name and values already went through
            // the constructor.
            base.SetDataToObject(obj);

            obj.MelnotroPinName = this.Designator;
        }

        #endregion
    }
}
