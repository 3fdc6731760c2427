namespace ScheduleView_EF_SL.Web.AppData.M2M4Ria
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.ServiceModel.DomainServices.Client;

    /// <summary>
    /// Represents a collection of entities tracked by a certain entity class.
    /// </summary>
    /// <typeparam name="TEntity">The extended entity type</typeparam>
    public interface IEntityCollection<TEntity> : IEnumerable<TEntity>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// Event raised when an entity is added to this collection.
        /// </summary>
        event EventHandler<EntityCollectionChangedEventArgs<TEntity>> EntityAdded;

        /// <summary>
        /// Event raised when an entity is removed from this collection.
        /// </summary>
        event EventHandler<EntityCollectionChangedEventArgs<TEntity>> EntityRemoved;

        /// <summary>
        /// Gets a value that indicates the number of entities loaded in this collection.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Adds an entity to this collection
        /// </summary>
        /// <param name="entity">The entity to add</param>
        void Add(TEntity entity);

        /// <summary>
        /// Removes an entity from this collection
        /// </summary>
        /// <param name="entity">The entity to remove</param>
        void Remove(TEntity entity);
    }
}
