/*
 * Assigns sequential sub-net indices to connection links. Add resolves a connection's link through
 * its schematic and gives each new link id the next index. The GetIndexFor overloads resolve a
 * link the same way and look its index up. The shared dictionary is locked on both paths, so calls
 * may come from several threads.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Interfaces;

namespace Melnotro.Sch.Compilation.AdaptersUtils;

public class NetIndexCollector {
    private readonly ISchematicsCollection schematics;

    private int lastSubNetIndex;
    private readonly Dictionary<Layer2Id, int> connectionLinkSubNetIndices = new ();

    public NetIndexCollector(ISchematicsCollection schematics) {
        this.schematics = schematics;
        lastSubNetIndex = -1;
    }

    public void Add(Connection connection) {
        var connectionLink = connection.GetSchematic(schematics).GetConnectionLink(connection.Id);
            
        lock (connectionLinkSubNetIndices) {
            if (!connectionLinkSubNetIndices.ContainsKey(connectionLink.Id)) {
                // The counter starts at -1, so the first link gets 0. A link that is added again
                // keeps its first index.
                lastSubNetIndex++;
                connectionLinkSubNetIndices.Add(connectionLink.Id, lastSubNetIndex);    
            }
        }
    }

    public int GetIndexFor(ConnectionLink? connectionLink) {
        // -1 stands for both a null link and a link that was never added.
        if (connectionLink == null) return -1;
            
        lock (connectionLinkSubNetIndices) {
            return connectionLinkSubNetIndices.TryGetValue(connectionLink.Id, out var result) ? result : -1;
        }
    }
        
    public int GetIndexFor(SchematicObject obj, Layer2Id connectionId) {
        var connectionLink = obj.GetSchematic(schematics).GetConnectionLink(connectionId);
        return GetIndexFor(connectionLink);
    }

    public int GetIndexFor(Connection connection) => 
        GetIndexFor(connection,connection.Id);
}
