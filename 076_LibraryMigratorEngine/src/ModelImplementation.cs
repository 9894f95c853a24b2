/*
 * Mutable holder pairing a name and a type with an untyped data object.
 */
using System;

namespace LibraryMigrator.Engine
{
    public class ModelImplementation
    {
        public string Name { get; set; }
        public string Type { get; set; }

        public object Data { get; set; }
    }
}
