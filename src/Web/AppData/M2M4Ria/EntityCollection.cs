namespace ScheduleView_EF_SL.Web.AppData.M2M4Ria
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.ServiceModel.DomainServices.Client;

    /// <summary>
    /// Shows the entities at the far end of a set of join rows, so that a many-to-many link reads
    /// as a plain collection. Add and Remove are handed to the owning entity, which makes or drops
    /// the join row.
    /// </summary>
    /// <typeparam name="TJoinType">The join entity type</typeparam>
    /// <typeparam name="TEntity">The extended entity type</typeparam>
    public class EntityCollection<TJoinType, TEntity> : IEntityCollection<TEntity>
        where TJoinType : Entity
        where TEntity : Entity
    {
        private readonly EntityCollection<TJoinType> joinCollection;
        private readonly Func<TJoinType, TEntity> getEntity;
        private readonly Action<TJoinType> removeAction;
        private readonly Action<TEntity> addAction;

        /// <summary>
        /// Creates the collection over the join rows.
        /// </summary>
        /// <param name="joinCollection">The owner's join rows</param>
        /// <param name="getEntity">Gives the far entity of a join row</param>
        /// <param name="removeAction">Drops a join row</param>
        /// <param name="addAction">Makes a join row for an entity</param>
        public EntityCollection(EntityCollection<TJoinType> joinCollection, Func<TJoinType, TEntity> getEntity, Action<TJoinType> removeAction, Action<TEntity> addAction)
        {
            this.joinCollection = joinCollection;
            this.getEntity = getEntity;
            this.removeAction = removeAction;
            this.addAction = addAction;
            joinCollection.EntityAdded += (sender, args) => this.OnChanged(NotifyCollectionChangedAction.Add, this.getEntity(args.Entity), this.EntityAdded);
            joinCollection.EntityRemoved += (sender, args) => this.OnChanged(NotifyCollectionChangedAction.Remove, this.getEntity(args.Entity), this.EntityRemoved);
        }

        public event EventHandler<EntityCollectionChangedEventArgs<TEntity>> EntityAdded;

        public event EventHandler<EntityCollectionChangedEventArgs<TEntity>> EntityRemoved;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public int Count
        {
            get { return this.joinCollection.Count; }
        }

        public void Add(TEntity entity)
        {
            this.addAction(entity);
        }

        public void Remove(TEntity entity)
        {
            TJoinType join = this.joinCollection.FirstOrDefault(j => this.getEntity(j) == entity);
            if (join != null)
            {
                this.removeAction(join);
            }
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            return this.joinCollection.Select(this.getEntity).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private void OnChanged(NotifyCollectionChangedAction action, TEntity entity, EventHandler<EntityCollectionChangedEventArgs<TEntity>> handler)
        {
            handler?.Invoke(this, new EntityCollectionChangedEventArgs<TEntity>(entity));
            this.CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(action, entity));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Count"));
        }
    }
}
