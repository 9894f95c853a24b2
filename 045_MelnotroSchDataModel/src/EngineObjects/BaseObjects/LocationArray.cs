/*
 * Wraps an ISchDataVertices store as a 1-based list of locations, with a logical length
 * (locationCount) tracked separately from the store's own count. Add, insert and remove change
 * both the store and the counter, while SetLocationCount and SetState_Default change only the
 * counter. The two Synchronize methods copy the count in one direction or the other when the two
 * must agree. The class is also its own enumerator: GetEnumerator resets and returns this same
 * instance, so only one enumeration can be active at a time.
 */
using System.Collections;
using RT_SchDataModel;
using Melnotro.Sch.DataModel.Objects;

namespace Melnotro.Sch.DataModel.EngineObjects.BaseObjects
{
    public class LocationArray : SCHInterfaces.ILocationArray, IEnumerable, IEnumerator
    {
        private readonly ISchDataVertices locations;
        private int enumeratorIndex;
        /// <summary>
        /// This is the logical length: reads beyond it still reach the store, but comparison,
        /// reversal and enumeration all stop here.
        /// </summary>
        private int locationCount;

        public LocationArray():this(new SchDataVertices())
        {
        }

        public LocationArray(ISchDataVertices locations)
        {
            this.locations = locations;
            // With isNewObject true only the counter is zeroed, and the freshly supplied store is
            // left untouched.
            SetState_Default(true);
        }
        
        public int GetLocationCount()
        {
            return locationCount;
        }

        public rt_basic.TLocation GetLocation(int index)
        {
            return locations.GetLocation(index);
        }

        public void SetLocationCount(int value)
        {
            locationCount = value;
        }

        public void CopyTo(SCHInterfaces.ILocationArray array)
        {
            // The count is set on the target before the vertices are assigned to it.
            array.SetLocationCount(locationCount);
            array.AssignLocations(locations);
        }

        public void AssignLocations(ISchDataVertices locations)
        {
            this.locations.Assign(locations);
        }

        public void ReverseLocationArrray()
        {
            // Swaps element i with element count-i+1 up to the middle. For a count of 5, pairs
            // (1,5) and (2,4) swap and 3 stays put; for a count of 0 or 1 the loop never runs.
            for (int index = 1; index <= this.locationCount / 2; ++index)
            {
                rt_basic.TLocation location = this.GetLocation(index);
                this.SetLocation(index, this.GetLocation(this.locationCount - index + 1));
                this.SetLocation(this.locationCount - index + 1, location);
            }
        }

        public bool SameAs(SCHInterfaces.ILocationArray p)
        {
            // Arrays of different logical length are never equal, whatever their stores hold.
            if (this.locationCount != p.GetLocationCount())
                return false;
            for (int index = 1; index <= this.locationCount; ++index)
            {
                if (this.GetLocation(index).X != p.GetLocation(index).X)
                    return false;
                if (this.GetLocation(index).Y != p.GetLocation(index).Y)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when p holds the same points in reverse order, for example (a,b,c) against
        /// (c,b,a).
        /// </summary>
        public bool ReverseSameAs(SCHInterfaces.ILocationArray p)
        {
            if (this.locationCount != p.GetLocationCount())
                return false;
            for (int index = 1; index <= this.locationCount; ++index)
            {
                if (this.GetLocation(index).X != p.GetLocation(this.locationCount - index + 1).X)
                    return false;
                if (this.GetLocation(index).Y != p.GetLocation(this.locationCount - index + 1).Y)
                    return false;
            }
            return true;
        }
        
        public void SynchronizeLocationCountFromInner()
        {
            this.locationCount = this.locations.Count();
        }

        public void SynchronizeLocationCountToInner()
        {
            this.locations.SetCount(this.locationCount);
        }
        
        public void InsertLocation(int index, rt_basic.TLocation location)
        {
            locations.Insert(index, location);
            // The counter grows in step with the store, so a caller that inserts past the end
            // still sees the length rise by one.
            locationCount++;
        }
        
        public void SetLocation(int index, rt_basic.TLocation value)
        {
            locations.SetLocation(index, value);
        }

        public void AddLocation(rt_basic.TLocation location)
        {
            // The counter is raised first, so the new point lands at 1-based position count+1 of
            // the old count.
            locationCount++;
            locations.SetLocation(locationCount, location);
        }
        
        public void RemoveLocation(int index)
        {
            locations.Remove(index);
            // The counter is not guarded and can drop below zero if the store allows a remove on
            // an empty array.
            locationCount--;
        }

        /// <summary>
        /// Writes the private fields of another LocationArray directly, whereas the ILocationArray
        /// overload goes through the interface setters.
        /// </summary>
        public void CopyTo(LocationArray dstArray)
        {
            dstArray.locationCount = locationCount;
            dstArray.locations.Assign(locations);
        }

        public void SetState_Default(bool isNewObject = false)
        {
            locationCount = 0;
            // For an existing object the stored vertices are cleared as well as the counter.
            if (isNewObject)
                return;
            locations.Clear();
        }

        public void AddLocation(int x, int y)
        {
            AddLocation(new rt_basic.TLocation {X = x, Y = y});
        }
        
        public IEnumerator GetEnumerator()
        {
            // Rewinding to 0 means the first MoveNext lands on index 1.
            Reset();
            return this;
        }

        public bool MoveNext()
        {
            enumeratorIndex++;
            // Enumeration ends after index locationCount, not after the store's own count.
            return enumeratorIndex <= locationCount;
        }

        public void Reset()
        {
            enumeratorIndex = 0;
        }

        public object Current => locations.GetLocation(enumeratorIndex);
    }
}
