/*
 * Gathers entity, type and property-metadata messages into one message. Each family is filed in a
 * dictionary keyed by the message's runtime type, and inside that in a collection keyed by entity
 * id, type id or property id. A flat list keeps the order in which messages were added. Readers
 * can ask for all messages of one exact class, or for every message about a single id, one per
 * class.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melnotro.ExtensibleLibraries.DataSource.Messages;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Messaging;

namespace Melnotro.ExtensibleLibraries.DataSource.Messages
{
  public class ExtensibleLibrariesDataSourceAggregatedMessage : MessageBase
  {
    /// <summary>
    /// Keyed by the exact runtime type, not by the generic argument or a base class. A
    /// PropertyMetadataRemovedMessage is filed under its own type, so
    /// GetPropertyMessages&lt;PropertyMetadataChangedMessage&gt;() does not return it.
    /// </summary>
    private readonly Dictionary<Type, HashedCollection<Guid, EntityMessageBase>> entityRelatedMessages =
      new Dictionary<Type, HashedCollection<Guid, EntityMessageBase>>();

    private readonly Dictionary<Type, HashedCollection<Guid, TypeMessageBase>> typeRelatedMessages =
      new Dictionary<Type, HashedCollection<Guid, TypeMessageBase>>();

    private readonly Dictionary<Type, HashedCollection<PropertyId, PropertyMetadataMessageBase>> propertyRelatedMessages =
      new Dictionary<Type, HashedCollection<PropertyId, PropertyMetadataMessageBase>>();
    
    /// <summary>
    /// Holds the messages of all three families in the order AddMessage was called.
    /// </summary>
    private readonly List<MessageBase> allMessages = new List<MessageBase>();

    public ExtensibleLibrariesDataSourceAggregatedMessage(object sender) : base(sender)
    {
    }

    public void AddMessage(EntityMessageBase message)
    {
      Type type = message.GetType();

      // The first message of a new runtime type creates that type's collection, keyed by EntityId.
      if (!entityRelatedMessages.TryGetValue(type, out HashedCollection<Guid, EntityMessageBase> collection))
      {
        collection = new HashedCollection<Guid, EntityMessageBase>(m => m.EntityId);
        entityRelatedMessages.Add(type, collection);
      }

      collection.Add(message);

      allMessages.Add(message);
    }

    public void AddMessage(TypeMessageBase message)
    {
      Type type = message.GetType();

      if (!typeRelatedMessages.TryGetValue(type, out HashedCollection<Guid, TypeMessageBase> collection))
      {
        collection = new HashedCollection<Guid, TypeMessageBase>(m => m.TypeId);
        typeRelatedMessages.Add(type, collection);
      }

      collection.Add(message);

      allMessages.Add(message);
    }

    public void AddMessage(PropertyMetadataMessageBase message)
    {
      Type type = message.GetType();

      if (!propertyRelatedMessages.TryGetValue(type, out HashedCollection<PropertyId, PropertyMetadataMessageBase> collection))
      {
        collection = new HashedCollection<PropertyId, PropertyMetadataMessageBase>(m => m.PropertyId);
        propertyRelatedMessages.Add(type, collection);
      }

      collection.Add(message);

      allMessages.Add(message);
    }

    public IReadOnlyList<MessageBase> AllMessages => allMessages;

    /// <summary>
    /// When no message of exactly TMessage was added, a fresh empty collection is returned, so
    /// callers never receive null.
    /// </summary>
    public IReadOnlyHashedCollection<Guid, TMessage> GetEntityMessages<TMessage>() where TMessage : EntityMessageBase
    {
      IReadOnlyHashedCollection<Guid, TMessage> collection = entityRelatedMessages.GetOrDefault(typeof(TMessage))
        .AsDerivedReadOnlyHashedCollection<Guid, EntityMessageBase, TMessage>();

      if (collection == null)
        collection = new HashedCollection<Guid, TMessage>(m => m.EntityId);

      return collection;
    }

    /// <summary>
    /// Asks each entity message class for the message with this id, so it yields at most one
    /// message per class. Classes without a match are skipped. The query is lazy and reads the
    /// dictionaries only when it is enumerated.
    /// </summary>
    public IEnumerable<EntityMessageBase> GetEntityMessages(Guid entityId)
    {
      return entityRelatedMessages.Values.Select(x => x.Dictionary.GetOrDefault(entityId)).Where(m => m != null);
    }

    /// <summary>
    /// Same lookup as GetEntityMessages&lt;TMessage&gt;, keyed by TypeId.
    /// </summary>
    public IReadOnlyHashedCollection<Guid, TMessage> GetTypeMessages<TMessage>() where TMessage : TypeMessageBase
    {
      IReadOnlyHashedCollection<Guid, TMessage> collection = typeRelatedMessages.GetOrDefault(typeof(TMessage))
        .AsDerivedReadOnlyHashedCollection<Guid, TypeMessageBase, TMessage>();

      if (collection == null)
        collection = new HashedCollection<Guid, TMessage>(m => m.TypeId);

      return collection;
    }

    /// <summary>
    /// Yields at most one message per type-message class for this type id.
    /// </summary>
    public IEnumerable<TypeMessageBase> GetTypeMessages(Guid typeId)
    {
      return typeRelatedMessages.Values.Select(x => x.Dictionary.GetOrDefault(typeId)).Where(m => m != null);
    }

    /// <summary>
    /// Same lookup as the generic entity version, keyed by PropertyId.
    /// </summary>
    public IReadOnlyHashedCollection<PropertyId, TMessage> GetPropertyMessages<TMessage>()
      where TMessage : PropertyMetadataMessageBase
    {
      IReadOnlyHashedCollection<PropertyId, TMessage> collection = propertyRelatedMessages.GetOrDefault(typeof(TMessage))
        .AsDerivedReadOnlyHashedCollection<PropertyId, PropertyMetadataMessageBase, TMessage>();

      if (collection == null)
        collection = new HashedCollection<PropertyId, TMessage>(m => m.PropertyId);

      return collection;
    }

    /// <summary>
    /// Yields at most one message per property-metadata class for this property id.
    /// </summary>
    public IEnumerable<PropertyMetadataMessageBase> GetPropertyMessages(PropertyId propertyId)
    {
      return propertyRelatedMessages.Values.Select(x => x.Dictionary.GetOrDefault(propertyId)).Where(m => m != null);
    }
  }
}
