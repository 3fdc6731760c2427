// Stand-in for the data-services client framework (System.ServiceModel.DomainServices.Client):
// the set that tracks the entities of one type in a context.
namespace System.ServiceModel.DomainServices.Client
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public abstract class EntitySet
    {
        internal readonly List<Entity> Entities = new List<Entity>();
        private readonly List<Entity> removed = new List<Entity>();

        internal EntitySet(EntityContainer container)
        {
            this.Container = container;
        }

        internal EntityContainer Container { get; }

        /// <summary>
        /// Attaches a loaded entity unchanged, or returns the instance that has its identity already.
        /// </summary>
        internal Entity Attach(Entity entity)
        {
            Entity held = this.Entities.Find(e => Equals(e.GetIdentity(), entity.GetIdentity()));
            if (held != null)
            {
                return held;
            }
            this.Track(entity, EntityState.Unmodified);
            return entity;
        }

        internal void Track(Entity entity, EntityState state)
        {
            entity.Set = this;
            entity.State = state;
            this.Entities.Add(entity);
            this.OnEntityAdded(entity);
        }

        internal void Untrack(Entity entity)
        {
            if (!this.Entities.Remove(entity))
            {
                return;
            }
            if (entity.State == EntityState.New)
            {
                entity.Set = null;
            }
            else
            {
                entity.State = EntityState.Deleted;
                this.removed.Add(entity);
            }
            entity.LeaveCollections();
            this.OnEntityRemoved(entity);
        }

        /// <summary>
        /// Deletes come first, so that a link removed and made again is stored once more.
        /// </summary>
        internal IEnumerable<ChangeSetEntry> GetChanges()
        {
            return this.removed.Select(e => new ChangeSetEntry(e, EntityOperationType.Delete))
                .Concat(this.Entities.Where(e => e.State == EntityState.New).Select(e => new ChangeSetEntry(e, EntityOperationType.Insert)))
                .Concat(this.Entities.Where(e => e.State == EntityState.Modified).Select(e => new ChangeSetEntry(e, EntityOperationType.Update)))
                .ToList();
        }

        internal void AcceptChanges()
        {
            this.Entities.ForEach(e => e.State = EntityState.Unmodified);
            this.removed.ForEach(e => e.Set = null);
            this.removed.Clear();
        }

        private protected abstract void OnEntityAdded(Entity entity);

        private protected abstract void OnEntityRemoved(Entity entity);
    }

    public sealed class EntitySet<TEntity> : EntitySet, IEnumerable<TEntity> where TEntity : Entity
    {
        internal EntitySet(EntityContainer container)
            : base(container)
        {
        }

        public event EventHandler<EntityCollectionChangedEventArgs<TEntity>> EntityAdded;

        public event EventHandler<EntityCollectionChangedEventArgs<TEntity>> EntityRemoved;

        public int Count
        {
            get { return this.Entities.Count; }
        }

        /// <summary>
        /// Tracks the entity as new.
        /// </summary>
        public void Add(TEntity entity)
        {
            // No check is made that the entity already belongs to another set or context, which
            // the library's Add refuses with InvalidOperationException.
            if (!this.Entities.Contains(entity))
            {
                this.Track(entity, EntityState.New);
            }
        }

        /// <summary>
        /// Forgets a new entity; any other is kept as removed until the next save.
        /// </summary>
        public void Remove(TEntity entity)
        {
            // An entity that is not in the set is silently ignored here, whereas the library's
            // Remove throws InvalidOperationException for it.
            this.Untrack(entity);
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            return this.Entities.Cast<TEntity>().ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private protected override void OnEntityAdded(Entity entity)
        {
            this.EntityAdded?.Invoke(this, new EntityCollectionChangedEventArgs<TEntity>((TEntity)entity));
        }

        private protected override void OnEntityRemoved(Entity entity)
        {
            this.EntityRemoved?.Invoke(this, new EntityCollectionChangedEventArgs<TEntity>((TEntity)entity));
        }
    }

    public sealed class EntityCollectionChangedEventArgs<TEntity> : EventArgs
    {
        public EntityCollectionChangedEventArgs(TEntity entity)
        {
            this.Entity = entity;
        }

        public TEntity Entity { get; }
    }
}
