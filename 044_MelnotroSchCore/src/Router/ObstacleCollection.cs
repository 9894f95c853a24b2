/*
 * Keeps an integer obstacle cost per grid point, summed over every contribution, plus a second map
 * holding only the part added as connections. Adding accumulates, removing subtracts the same
 * amount, a point whose total reaches zero is dropped, and a total below zero throws. The
 * connection variants update both maps, so the general map always includes connection costs;
 * lookups of absent points return 0.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Core.Design;
using Value = System.Int32;
using Coordinate = System.Int32;

namespace Melnotro.Sch.Core.Router
{
    public class ObstacleCollection
    {
        private readonly Dictionary<Point, Value> obstacles;
        private readonly Dictionary<Point, Value> connectionObstacles;
        
        public Dictionary<Point, Value> Obstacles => obstacles;

        /// <summary>
        /// The new dictionaries are separate from the source's, so later Add or Remove on either
        /// collection leaves the other unchanged.
        /// </summary>
        public ObstacleCollection(ObstacleCollection obstacle)
        {
            // Note: No need to deep copy schematics
            obstacles = new Dictionary<Point, Value>(obstacle.obstacles);
            connectionObstacles = new Dictionary<Point, Value>(obstacle.connectionObstacles);
        }

        public ObstacleCollection()
        {
            // Create map
            obstacles = new Dictionary<Point, Value>();
            connectionObstacles = new Dictionary<Point, Value>();
        }


        public void Add(Coordinate x, Coordinate y, Value value)
        {
            AddInternal(obstacles, x, y, value);
        }

        public void AddConnection(Coordinate x, Coordinate y, Value value)
        {
            AddInternal(obstacles, x, y, value);
            AddInternal(connectionObstacles, x, y, value);
        }

        /// <summary>
        /// Acts as a reference count: with 500 stored, adding -500 removes the key, while adding
        /// -700 gives -200 and throws before anything is written, leaving 500 in place.
        /// </summary>
        private  void AddInternal(Dictionary<Point, Value> map, Coordinate x, Coordinate y, Value value)
        {
            var key = new Point(x, y);
            if (map.TryGetValue(key, out var oldValue))
            {
                value += oldValue;
                if (value == 0) // We remove obstacles to save some memory for very large schematics
                {
                    map.Remove(key);
                    return;
                }

                if (value < 0)
                {
                    throw new ArgumentException($"Value {value} for point ({x},{y}) below zero");
                }
            }
            map[key] = value;
        }


        public void Remove(Coordinate x, Coordinate y, Value value)
        {
            AddInternal(obstacles, x, y, -value);
        }

        public void RemoveConnection(Coordinate x, Coordinate y, Value value)
        {
            AddInternal(obstacles, x, y, -value);
            AddInternal(connectionObstacles, x, y, -value);
        }


        public Value Get(Coordinate x, Coordinate y)
        {
            obstacles.TryGetValue(new Point(x, y), out var v); 
            return v;
        }

        public Value GetConnection(Coordinate x, Coordinate y)
        {
            connectionObstacles.TryGetValue(new Point(x, y), out var v);
            return v;
        }

        /// <summary>
        /// Drops the point from both maps whatever its accumulated total, unlike Remove, which
        /// subtracts a single contribution.
        /// </summary>
        public void Reset(Coordinate x, Coordinate y)
        {
            var key = new Point(x, y);
            obstacles.Remove(key);
            connectionObstacles.Remove(key);
        }
        
    }
}
