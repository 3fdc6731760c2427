// Stand-in for the data-services client framework (System.ServiceModel.DomainServices.Client):
// the container of a context's entity sets, one a type.
namespace System.ServiceModel.DomainServices.Client
{
    using System.Collections.Generic;

    public enum EntitySetOperations
    {
        All
    }

    public abstract class EntityContainer
    {
        private readonly Dictionary<Type, EntitySet> entitySets = new Dictionary<Type, EntitySet>();

        internal IEnumerable<EntitySet> EntitySets
        {
            get { return this.entitySets.Values; }
        }

        public EntitySet<TEntity> GetEntitySet<TEntity>() where TEntity : Entity
        {
            return (EntitySet<TEntity>)this.GetEntitySet(typeof(TEntity));
        }

        internal EntitySet GetEntitySet(Type entityType)
        {
            return this.entitySets[entityType];
        }

        /// <summary>
        /// supportedOperations is ignored here, unlike the library, whose sets refuse operations it
        /// does not allow.
        /// </summary>
        protected void CreateEntitySet<TEntity>(EntitySetOperations supportedOperations) where TEntity : Entity
        {
            this.entitySets.Add(typeof(TEntity), new EntitySet<TEntity>(this));
        }
    }
}
