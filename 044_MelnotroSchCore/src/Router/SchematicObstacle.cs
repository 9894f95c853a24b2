/*
 * Builds and maintains the obstacle collection that the router prices its steps with. Build walks
 * every object of a schematic with an ObstacleBuilderVisitor whose callback writes into the
 * collection; Design.Connection objects use the connection-specific methods and every other object
 * uses the general ones. Add and Remove apply the same kind of visitor to a single object later,
 * so the collection can follow edits without a full rebuild. The build time is logged.
 */
using System;
using System.Diagnostics;
using NLog;

namespace Melnotro.Sch.Core.Router {
    public class SchematicObstacle {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly int gridSize;
        internal ObstacleCollection Obstacles { get; }
        private readonly Design.IDataProvider dataProvider;

        private SchematicObstacle(int gridSize, Design.IDataProvider dataProvider) {
            this.gridSize = gridSize;
            this.dataProvider = dataProvider;
            Obstacles = new ObstacleCollection();
        }

        public static SchematicObstacle Build(Design.SchematicData schematic) {
            var sw = Stopwatch.StartNew();
            var obstacle = new SchematicObstacle(schematic.Grid, schematic);
            foreach (var schematicObject in schematic.GetObjects()) {
                // A fresh visitor is made for each object because the callback depends on that
                // object's type.
                schematicObject.Accept(new ObstacleBuilderVisitor(schematic.Grid, schematic) { Action = GetAddAction(schematicObject, obstacle.Obstacles) });
            }
            Logger.Info("Obstacle build: : {0} ms", (int)sw.ElapsedMilliseconds);
            return obstacle;
        }

        private static Action<int, int, int> GetAddAction(Design.SchematicObject schObject, ObstacleCollection obstacle) {
            return schObject is Design.Connection ? (Action<int, int, int>)obstacle.AddConnection : (Action<int, int, int>)obstacle.Add;
        }

        private static Action<int, int, int> GetRemoveAction(Design.SchematicObject schObject, ObstacleCollection obstacle) {
            return schObject is Design.Connection ? (Action<int, int, int>)obstacle.RemoveConnection : (Action<int, int, int>)obstacle.Remove;
        }

        public void Add(Design.SchematicObject schObject) {
            // Uses the grid size and data provider captured when the instance was built.
            schObject.Accept(new ObstacleBuilderVisitor(gridSize, dataProvider) { Action = GetAddAction(schObject, Obstacles) });
        }

        public void Remove(Design.SchematicObject schObject) {
            schObject.Accept(new ObstacleBuilderVisitor(gridSize, dataProvider) { Action = GetRemoveAction(schObject, Obstacles) });
        }
    }
}
