/*
 * Internal interface for objects that can report their bounding box.
 */
using Melnotro.Sch.Core.Model;

namespace Melnotro.Sch.Core.Design;

interface IBoundingBox
{
    Box2 BoundingBox();
}
