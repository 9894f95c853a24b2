/*
 * A nested scope in which only the instance built with isOuter true allocates the state tracker
 * and the two sets of entities and extensions updated from source. Inner scopes leave these fields
 * null and read the outer scope's through Manager.OuterScope, so every scope in one nest shares a
 * single tracker and a single pair of sets.
 */
using System.Collections.Generic;

using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Transactions;

namespace Melnotro.ExtensibleLibraries.DataSource.Implementation
{
  internal class DataChangeScope : NestedScope
  {
    private readonly ObjectStateTracker stateTracker;
    private readonly HashSet<Entity> updatedFromSourceEntities;
    private readonly HashSet<EntityExtension> updatedFromSourceEntityExtensions;

    public DataChangeScope()
      :this(isOuter: false)
    {
    }

    /// <summary>
    /// Without isOuter the fields stay null.
    /// </summary>
    public DataChangeScope(bool isOuter)
    {
      if (isOuter)
      {
        stateTracker = new ObjectStateTracker();
        updatedFromSourceEntities = new HashSet<Entity>();
        updatedFromSourceEntityExtensions = new HashSet<EntityExtension>();
      }
    }

    protected new NestedScopeManager<DataChangeScope> Manager => 
      (NestedScopeManager<DataChangeScope>)base.Manager;

    /// <summary>
    /// If the outer scope was itself built with isOuter false, these properties return null.
    /// </summary>
    public ObjectStateTracker StateTracker => Manager.OuterScope.stateTracker;
    public HashSet<Entity> UpdatedFromSourceEntities => Manager.OuterScope.updatedFromSourceEntities;
    public HashSet<EntityExtension> UpdatedFromSourceEntityExtensions => Manager.OuterScope.updatedFromSourceEntityExtensions;
  }
}
