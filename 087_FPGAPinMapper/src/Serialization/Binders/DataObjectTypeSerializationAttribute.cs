namespace FPGA.PinMapper.Serialization.Binders
{
    /// <summary>
    /// Атрибут для указания параметров используемых типов при сериализации/десериализации с использованием <see cref="TypeSerializationBinder"/>
    /// для классов, участвующих в сериализации/десериализации
    /// </summary>
    /// <remarks>Чтобы при сериализации и десериализации в параметрах присутствовал информация о используемых типах,
    /// нужно при создании класса <see cref="Newtonsoft.Json.JsonSerializer"/> указать в его свойстве <see cref="Newtonsoft.Json.JsonSerializer.SerializationBinder"/>
    /// объект класса <see cref="TypeSerializationBinder"/> и указать значение <see cref="Newtonsoft.Json.TypeNameHandling.Auto"/> для свойства
    /// <see cref="Newtonsoft.Json.JsonSerializer.TypeNameHandling"/>
    /// </remarks>
    public class DataObjectTypeSerializationAttribute : TypeSerializationAttribute
    {
        #region Constants

        /// <summary>
        /// Префикс имени типа данных
        /// </summary>
        private const string ItemPrefix = "__data";

        #endregion

        #region Constructors

        /// <summary>
        /// Инициализация экземпляра класса <see cref="DataObjectTypeSerializationAttribute"/>
        /// </summary>
        /// <param name="name">Имя типа данных</param>
        public DataObjectTypeSerializationAttribute(string name)
        {
            // The stored type tag is the prefix plus the name, e.g. "PinTable" becomes
            // "__dataPinTable". Changing either part stops existing files from binding to this
            // type. Tags must be unique, because the binder keys a dictionary on them.
            this.DisplayName = ItemPrefix + name;
        }

        #endregion
    }
}
