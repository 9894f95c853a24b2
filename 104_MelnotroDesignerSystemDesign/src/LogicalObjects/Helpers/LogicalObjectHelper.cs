/*
 * Gives logical objects ids and backslash-separated paths built from their owner chain, and walks
 * an object tree applying an action to each node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Helpers
{
    internal static class LogicalObjectHelper
    {
        internal static Func<int> GenIdFunc(this BaseLogicalObject obj)
        {
            LogicalDocument document = obj.Document;
            if (document != null)
            {
                return document.GenObjectId;
            }

            // Objects without a document all get id 0.
            return () => 0;
        }

        internal static string MergePaths(string str1, string str2)
        {
            if (string.IsNullOrEmpty(str1) && string.IsNullOrEmpty(str2))
            {
                return string.Empty;
            }

            string result;
            if (string.IsNullOrEmpty(str1))
            {
                result = str2;
            }
            else if (string.IsNullOrEmpty(str2))
            {
                result = str1;
            }
            else
            {
                // A separator is added only when neither side has one: "a" and "b" give "a\b",
                // "a\" and "b" give "a\b", but "a\" and "\b" keep both to give "a\\b".
                if (str1.Last() == '\\' || str2.First() == '\\')
                {
                    result = str1 + str2;
                }
                else
                {
                    result = str1 + "\\" + str2;
                }
            }

            return result;
        }

        internal static string GetPath(this BaseLogicalObject obj)
        {
            string path = string.Empty;

            var owner = obj.Owner;
            // Owner ids are prepended while walking up, so an object inside module 5 in a document
            // with UniqueId D gets "D\5\", always with a trailing backslash; an object with no
            // owner gets "".
            while (owner != null)
            {
                string ownerId = owner is LogicalDocument ?
                    ((LogicalDocument) owner).UniqueId : owner.Id.ToString();

                path = ownerId + "\\" + path;

                owner = owner.Owner;
            }

            return path;
        }

        internal static string GetIdFull(this BaseLogicalObject obj)
        {
            // For the object above with id 12 this gives "D\5\12".
            return $"{obj.GetPath()}{obj.Id}";
        }

        internal static void ProcessObjectRecursive(this BaseLogicalObject obj,
            Action<BaseLogicalObject> action)
        {
            // The action runs on a parent before its children, depth first in GetItems order.
            action(obj);

            var container = obj as LogicalObjectContainer;
            if (container != null)
            {
                foreach (var item in container.GetItems())
                {
                    ProcessObjectRecursive(item, action);
                }
            }
        }

        internal static LogicalDocument GetObjectsDocument(IEnumerable<BaseLogicalObject> objects)
        {
            // Only the first object's document is returned, null for an empty sequence.
            return objects.Select(item => item.Document).FirstOrDefault();
        }
    }
}
