// Stand-in for the data-services client framework (System.ServiceModel.DomainServices.Client):
// the two ends of an association between entities.
namespace System.ServiceModel.DomainServices.Client
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;

    /// <summary>
    /// The single end: what was last assigned, or before that the first entity of the parent's
    /// context that the filter matches.
    /// </summary>
    public sealed class EntityRef<TEntity> where TEntity : Entity
    {
        private readonly Entity parent;
        private readonly Func<TEntity, bool> filter;
        private TEntity entity;
        private bool assigned;

        public EntityRef(Entity parent, string memberName, Func<TEntity, bool> entityPredicate)
        {
            this.parent = parent;
            this.filter = entityPredicate;
        }

        public TEntity Entity
        {
            get
            {
                return this.assigned ? this.entity : this.parent.ContextSet<TEntity>()?.FirstOrDefault(this.filter);
            }
            set
            {
                this.entity = value;
                this.assigned = true;
            }
        }
    }

    /// <summary>
    /// The many end: the entities added to it and, while its parent is in a context, the entities
    /// of that context that the filter matches.
    /// </summary>
    public sealed class EntityCollection<TEntity> : IEnumerable<TEntity>, INotifyCollectionChanged, IEntityHolder where TEntity : Entity
    {
        private readonly Entity parent;
        private readonly Func<TEntity, bool> filter;
        private readonly Action<TEntity> attach;
        private readonly Action<TEntity> detach;
        // Typed as Entity so that membership is by reference, whatever IEquatable the entity has.
        private readonly List<Entity> held = new List<Entity>();
        private readonly List<Entity> removing = new List<Entity>();

        public EntityCollection(Entity parent, string memberName, Func<TEntity, bool> entityPredicate, Action<TEntity> attachAction, Action<TEntity> detachAction)
        {
            this.parent = parent;
            this.filter = entityPredicate;
            this.attach = attachAction;
            this.detach = detachAction;
        }

        public event EventHandler<EntityCollectionChangedEventArgs<TEntity>> EntityAdded;

        public event EventHandler<EntityCollectionChangedEventArgs<TEntity>> EntityRemoved;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public int Count
        {
            get { return this.Entities().Count(); }
        }

        /// <summary>
        /// Runs attach, and brings the entity into the parent's context. The association setters
        /// call back in while it runs; the entity is held by then, so they change nothing.
        /// </summary>
        public void Add(TEntity entity)
        {
            if (this.held.Contains(entity))
            {
                return;
            }
            this.held.Add(entity);
            (entity.Holders ??= new List<IEntityHolder>()).Add(this);
            this.attach(entity);
            if (entity.Set == null)
            {
                this.parent.ContextSet<TEntity>()?.Add(entity);
            }
            this.OnChanged(entity, NotifyCollectionChangedAction.Add, this.EntityAdded);
        }

        /// <summary>
        /// Runs detach; a call back in from the association setters while it runs changes nothing.
        /// </summary>
        public void Remove(TEntity entity)
        {
            if (this.removing.Contains(entity) || !this.Entities().Contains(entity, ReferenceEqualityComparer.Instance))
            {
                return;
            }
            this.removing.Add(entity);
            this.Release(entity);
            this.detach(entity);
            this.removing.Remove(entity);
            this.OnChanged(entity, NotifyCollectionChangedAction.Remove, this.EntityRemoved);
        }

        void IEntityHolder.Drop(Entity entity)
        {
            this.Release(entity);
            this.OnChanged((TEntity)entity, NotifyCollectionChangedAction.Remove, this.EntityRemoved);
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            return this.Entities().ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private IEnumerable<TEntity> Entities()
        {
            EntitySet<TEntity> contextSet = this.parent.ContextSet<TEntity>();
            IEnumerable<TEntity> held = this.held.Cast<TEntity>();
            return contextSet == null ? held : held.Concat(contextSet.Where(e => this.filter(e) && !this.held.Contains(e)));
        }

        private void Release(Entity entity)
        {
            this.held.Remove(entity);
            entity.Holders?.Remove(this);
        }

        private void OnChanged(TEntity entity, NotifyCollectionChangedAction action, EventHandler<EntityCollectionChangedEventArgs<TEntity>> handler)
        {
            handler?.Invoke(this, new EntityCollectionChangedEventArgs<TEntity>(entity));
            this.CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(action, entity));
        }
    }
}
