// Stand-in for Dapper.Contrib: maps a class to a table by its [Table] name and [Key] (or Id) property.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace Dapper.Contrib.Extensions
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        public TableAttribute(string tableName)
        {
            Name = tableName;
        }

        public string Name { get; }
    }

    /// <summary>The key the database assigns when a row is inserted.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class KeyAttribute : Attribute
    {
    }

    public static class SqlMapperExtensions
    {
        private sealed class TypeMap
        {
            public string Table;
            public PropertyInfo Key;
            public PropertyInfo[] Columns;
        }

        private static readonly ConcurrentDictionary<Type, TypeMap> s_maps = new ConcurrentDictionary<Type, TypeMap>();

        private static TypeMap GetMap(Type type)
        {
            return s_maps.GetOrAdd(type, t =>
            {
                var properties = t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                    .ToArray();
                var key = properties.FirstOrDefault(p => p.GetCustomAttribute<KeyAttribute>(true) != null)
                    ?? properties.FirstOrDefault(p => string.Equals(p.Name, "Id", StringComparison.OrdinalIgnoreCase));
                return new TypeMap
                {
                    Table = t.GetCustomAttribute<TableAttribute>(true)?.Name ?? t.Name + "s",
                    Key = key,
                    Columns = properties.Where(p => p != key).ToArray(),
                };
            });
        }

        private static string Quote(string name) => "[" + name + "]";

        /// <summary>
        /// Inserts every column but the key and returns the key the database gave the row.
        /// </summary>
        public static long Insert<T>(this IDbConnection connection, T entity, IDbTransaction transaction = null, int? commandTimeout = null) where T : class
        {
            var map = GetMap(entity.GetType());
            string columns = string.Join(", ", map.Columns.Select(c => Quote(c.Name)));
            string values = string.Join(", ", map.Columns.Select(c => "@" + c.Name));
            connection.Execute($"INSERT INTO {Quote(map.Table)} ({columns}) VALUES ({values})", entity, transaction, commandTimeout);

            string identity = connection.GetType().Name.IndexOf("sqlite", StringComparison.OrdinalIgnoreCase) >= 0
                ? "SELECT last_insert_rowid()"
                : "SELECT @@IDENTITY";
            long id = connection.ExecuteScalar<long>(identity, null, transaction, commandTimeout);
            if (map.Key != null)
            {
                map.Key.SetValue(entity, Convert.ChangeType(id, Nullable.GetUnderlyingType(map.Key.PropertyType) ?? map.Key.PropertyType));
            }
            return id;
        }

        /// <summary>
        /// Writes every column of the row with the entity's key; false when there is no such row.
        /// </summary>
        public static bool Update<T>(this IDbConnection connection, T entity, IDbTransaction transaction = null, int? commandTimeout = null) where T : class
        {
            var map = GetMap(entity.GetType());
            if (map.Key == null)
            {
                throw new ArgumentException($"{entity.GetType().Name} has no key property");
            }
            string assignments = string.Join(", ", map.Columns.Select(c => $"{Quote(c.Name)} = @{c.Name}"));
            int rows = connection.Execute($"UPDATE {Quote(map.Table)} SET {assignments} WHERE {Quote(map.Key.Name)} = @{map.Key.Name}", entity, transaction, commandTimeout);
            return rows > 0;
        }

        public static IEnumerable<T> GetAll<T>(this IDbConnection connection, IDbTransaction transaction = null, int? commandTimeout = null) where T : class
        {
            var map = GetMap(typeof(T));
            return connection.Query<T>($"SELECT * FROM {Quote(map.Table)}", null, transaction, true, commandTimeout);
        }
    }
}
