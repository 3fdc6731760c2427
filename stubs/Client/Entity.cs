// Stand-in for the data-services client framework (System.ServiceModel.DomainServices.Client):
// the entity base class with change tracking, validation and property notification.
namespace System.ServiceModel.DomainServices.Client
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    internal enum EntityState
    {
        New,
        Unmodified,
        Modified,
        Deleted
    }

    /// <summary>
    /// Collections that hold an entity; the entity leaves them when its set removes it.
    /// </summary>
    internal interface IEntityHolder
    {
        void Drop(Entity entity);
    }

    [DataContract]
    public abstract class Entity : INotifyPropertyChanged
    {
        // Not data members: a copy that crosses the wire arrives untracked and in no collection.
        internal EntitySet Set;
        internal EntityState State;
        internal List<IEntityHolder> Holders;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns the identity that a set and the service find this entity by.
        /// </summary>
        public virtual object GetIdentity()
        {
            return null;
        }

        protected void RaiseDataMemberChanging(string propertyName)
        {
            if (this.Set != null && this.State == EntityState.Unmodified)
            {
                this.State = EntityState.Modified;
            }
        }

        protected void RaiseDataMemberChanged(string propertyName)
        {
            this.RaisePropertyChanged(propertyName);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            this.PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Throws ValidationException when the value breaks a validation attribute of the property.
        /// </summary>
        protected void ValidateProperty(string propertyName, object value)
        {
            Validator.ValidateProperty(value, new ValidationContext(this) { MemberName = propertyName });
        }

        /// <summary>
        /// The set of that type in this entity's context, or null while it is in none.
        /// </summary>
        internal EntitySet<TEntity> ContextSet<TEntity>() where TEntity : Entity
        {
            return this.Set?.Container.GetEntitySet<TEntity>();
        }

        internal void LeaveCollections()
        {
            if (this.Holders == null)
            {
                return;
            }
            foreach (IEntityHolder holder in this.Holders.ToArray())
            {
                holder.Drop(this);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RoundtripOriginalAttribute : Attribute
    {
    }

    public static class EntityKey
    {
        /// <summary>
        /// A composite key; keys made from equal pairs are equal.
        /// </summary>
        public static object Create<TKey1, TKey2>(TKey1 key1, TKey2 key2)
        {
            return Tuple.Create(key1, key2);
        }
    }
}
