using System;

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
    public abstract class TypeSerializationAttribute : Attribute
    {
        #region Public properties

        /// <summary>
        /// Отображаемое имя типа
        /// </summary>
        public string DisplayName
        {
            get;
            // Only subclass constructors set this. The binder writes it into the JSON as the type
            // name and maps it back to the type on read.
            protected set;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Инициализация экземпляра класса <see cref="TypeSerializationAttribute"/>
        /// </summary>
        protected TypeSerializationAttribute()
        {
        }

        #endregion
    }
}
