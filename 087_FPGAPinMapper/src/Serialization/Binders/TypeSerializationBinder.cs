using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Serialization;

namespace FPGA.PinMapper.Serialization.Binders
{
    /// <summary>
    /// Класс, обеспечивающий включение информации о типах объектов в сериализуемые строки
    /// и ее использование для преобразования строк, содержащих имена типов объектов в объекты
    /// соответствующих классов
    /// </summary>
    public class TypeSerializationBinder : DefaultSerializationBinder
    {
        #region Buffer fields

        /// <summary>
        /// Соответствие имен предопределенным типам данных
        /// </summary>
        private static Dictionary<string, Type> itemNameToType;

        /// <summary>
        /// Соответствие типов данных именами предопределенных типов 
        /// </summary>
        private static Dictionary<Type, string> typeToName;

        #endregion

        #region Initialization

        /// <summary>
        /// Инициализация буферов имен и типов
        /// </summary>
        public static void InitTypeSerializationBinder()
        {
            // The maps are static and built once. Every binder instance shares them, so each
            // constructor can call this cheaply.
            if (itemNameToType == null || typeToName == null)
            {
                List<Type> types = new List<Type>();
                IEnumerable<Type> typeToAdd;

                // Only types in this binder's own assembly get short tags. Each must carry the
                // attribute directly, because inherited attributes are not searched.
                typeToAdd = GetAssignableType<DataObjectTypeSerializationAttribute>(typeof(TypeSerializationBinder).Assembly.GetTypes());
                types.AddRange(typeToAdd);

                // If two types share a display name, ToDictionary throws and the first binder
                // construction fails.
                itemNameToType = types.ToDictionary(
                    t => t.GetCustomAttributes(false).OfType<TypeSerializationAttribute>().First().DisplayName,
                    t => t);
                // The reverse map is used for writing. It is one-to-one because both the names and
                // the types are unique.
                typeToName = itemNameToType.ToDictionary(t => t.Value, t => t.Key);
            }
        }

        /// <summary>
        /// Инициализация экземпляра класса <see cref="TypeSerializationBinder"/>
        /// </summary>
        public TypeSerializationBinder()
        {
            // The maps must exist before BindToName or BindToType runs, because both read them
            // without a null check.
            InitTypeSerializationBinder();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Получение типов, помеченных атрибутом указанного типа
        /// </summary>
        /// <typeparam name="T">Тип атрибута</typeparam>
        /// <param name="types">Типы, среди которых осуществляется поиск</param>
        private static IEnumerable<Type> GetAssignableType<T>(Type[] types) where T : TypeSerializationAttribute
        {
            return types.Where(x => x.GetCustomAttributes(false).Any(y => y is T));
        }

        /// <summary>
        /// Проверка, что тип (или тип элементов массива) объявлен в сборке модели
        /// </summary>
        /// <param name="type">Тип данных</param>
        private static bool IsModelAssemblyType(Type type)
        {
            // Arrays are judged by their element type, so PinTableRecordData[] counts as a model
            // type.
            if (type.IsArray)
            {
                return IsModelAssemblyType(type.GetElementType());
            }
            return type.Assembly == typeof(TypeSerializationBinder).Assembly;
        }

        #endregion

        #region Public overrides

        /// <summary>
        /// Добавление информации о типе данных при сериализации
        /// </summary>
        /// <param name="serializedType">Тип данных</param>
        /// <param name="assemblyName">Имя Assembly</param>
        /// <param name="typeName">Имя типа данных</param>
        public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
        {
            if (!typeToName.ContainsKey(serializedType))
            {
                // Types without a tag are written with the default type and assembly names.
                base.BindToName(serializedType, out assemblyName, out typeName);
            }
            else
            {
                string name = typeToName[serializedType];
                // A null assembly name keeps the written type name down to the tag alone.
                assemblyName = null;
                typeName = name;
            }
        }

        /// <summary>
        /// Получение типа данных
        /// </summary>
        /// <param name="assemblyName">Имя Assembly</param>
        /// <param name="typeName">Имя типа данных</param>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type;
            // Names that are not tags fall back to default resolution.
            if (!itemNameToType.ContainsKey(typeName))
            {
                try
                {
                    type = base.BindToType(assemblyName, typeName);
                }
                catch (Newtonsoft.Json.JsonSerializationException)
                {
                    type = null;
                }
                // Resolved types from other assemblies are also replaced, so the JSON can only
                // create types from this assembly.
                if (type == null || !IsModelAssemblyType(type))
                {
                    // The object is read as an empty UnknownType instead of failing the whole
                    // read.
                    return typeof(UnknownType);
                }
            }
            else
            {
                type = itemNameToType[typeName];
            }
            return type;
        }

        #endregion
    }

    /// <summary>
    /// Класс, представляющий неопознанный тип данных
    /// </summary>
    /// <remarks>Используется при случае, когда работа ведется с файлом одной версии, а работа идет с другой</remarks>
    public class UnknownType
    {
        /// <summary>
        /// Инициализация экземпляра класса <see cref="UnknownType"/>
        /// </summary>
        public UnknownType()
        {
        }
    }
}
