using System.Collections.Generic;
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Utils
{
    /// <summary>
    /// List reordering helpers for schematic data objects.
    /// </summary>
    public static class SchContainerUtils
    {
        /// <summary>
        /// Converts the matching objects into consecutive blocks at the front of the list, with insertion order preserved within each block.
        /// </summary>
        public static void MoveObjectsOfTypesToFront(List<ISchDataObject> objectList, HashSet<TObjectId> ids)
        {
            // Lists with fewer than two items are already in order.
            if (objectList == null || objectList.Count < 2) return;

            int getIndexOfObjectWithMatchingId(bool containsResult, int startIndex)
            {
                for (int i = startIndex; i < objectList.Count; i++)
                {
                    if (ids.Contains(objectList[i].GetObjectID()) == containsResult)
                    {
                        return i;
                    }
                }

                return -1;
            }

            void moveTo(int srcIdx, int dstIdx)
            {
                ISchDataObject obj = objectList[srcIdx];

                for (int i = srcIdx; i > dstIdx; i--)
                {
                    objectList[i] = objectList[i - 1];
                }

                objectList[dstIdx] = obj;
            }

            // The first non-matching object is where the next matching object must go; if there is
            // none, every object already matches.
            int dstIdx = getIndexOfObjectWithMatchingId(false, 0);//this will return us the index after which all matching types reside in the list
            if (dstIdx == -1) return;
            int srcIdx = dstIdx + 1;//move ahead so we find an object after the one that was at the lowest non-matching index

            // Each matching object found after dstIdx is shifted down to dstIdx, pushing the
            // objects in between one place later. Example: with B matching, [A,B,C,B] becomes
            // [B,B,A,C].
            while ((srcIdx = getIndexOfObjectWithMatchingId(true, srcIdx)) != -1)
            {
                moveTo(srcIdx, dstIdx);
                // The slot just filled now holds a match, so the next one goes right after it,
                // which keeps the matches in their original order.
                dstIdx++;//schematic objects can only be moved one by one for now
            }
        }
    }
}
