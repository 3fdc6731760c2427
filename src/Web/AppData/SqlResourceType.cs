/*
 * Client-side entity for a resource type: a key, a name, and the resources of that type.
 * SqlResources is one-to-many: it lists the resources added to it, plus the resources in the
 * owning context whose SqlResourceTypeId equals this key. Adding a resource sets that resource's
 * SqlResourceType to this type, and removing one sets it to null. The collection is built on first
 * read and cached, so every caller sees the same instance and the same events.
 */
namespace ScheduleView_EF_SL.Web.AppData
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices.Client;

    /// <summary>
    /// The type that resources share, such as Room or Person; SqlResource.ResourceType reads and
    /// renames it.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ScheduleView_EF_SL.Web.AppData")]
    public sealed class SqlResourceType : Entity
    {
        #region Member fields

        /// <summary>
        /// Represent Name Field.
        /// </summary>
        private string _name;

        /// <summary>
        /// Represent SqlResources Field.
        /// </summary>
        private EntityCollection<SqlResource> _sqlResources;

        /// <summary>
        /// Represent SqlResourceTypeId Field.
        /// </summary>
        private int _sqlResourceTypeId;
        #endregion

        #region Association: FK_SqlResource_SqlResourceType
        /// <summary>
        /// Gets the SqlResources
        /// </summary>
        [Editable(false)]
        [ReadOnly(true)]
        [Association("SqlResourceType_SqlResource", "SqlResourceTypeId", "SqlResourceTypeId")]
        public EntityCollection<SqlResource> SqlResources
        {
            // The filter, attach and detach methods below are passed as delegates, so the
            // collection calls them without the caller knowing the foreign key.
            get
            {
                if ((this._sqlResources == null))
                {
                    this._sqlResources = new EntityCollection<SqlResource>(this, "SqlResources", this.FilterSqlResources, this.AttachSqlResources, this.DetachSqlResources);
                }
                return this._sqlResources;
            }
        }

        /// <summary>
        /// The collection holds the resource before this runs, so if the SqlResourceType setter
        /// adds the resource back, it is ignored.
        /// </summary>
        private void AttachSqlResources(SqlResource entity)
        {
            entity.SqlResourceType = this;
        }

        private void DetachSqlResources(SqlResource entity)
        {
            // This runs when the resource leaves the collection through Remove, and leaves the
            // resource with no type.
            entity.SqlResourceType = null;
        }

        private bool FilterSqlResources(SqlResource entity)
        {
            // Example: a type with key 1 lists every context resource with SqlResourceTypeId 1.
            // While the key is still 0, resources with SqlResourceTypeId 0 match.
            return (entity.SqlResourceTypeId == this.SqlResourceTypeId);
        }

        #endregion
        #region Primitive Properties

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        [DataMember]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                if ((this._name != value))
                {
                    // Changing is raised before validation. If ValidateProperty throws, _name
                    // keeps its old value and Changed is not raised. Assigning the current name
                    // does nothing.
                    this.RaiseDataMemberChanging("Name");
                    this.ValidateProperty("Name", value);
                    this._name = value;
                    this.RaiseDataMemberChanged("Name");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SqlResourceTypeId
        /// </summary>
        [Editable(false, AllowInitialValue = true)]
        [RoundtripOriginal]
        [DataMember]
        [Key()]
        public int SqlResourceTypeId
        {
            get
            {
                return this._sqlResourceTypeId;
            }
            set
            {
                if ((this._sqlResourceTypeId != value))
                {
                    // Only PropertyChanged is raised for the key, after it is validated and
                    // stored.
                    this.ValidateProperty("SqlResourceTypeId", value);
                    this._sqlResourceTypeId = value;
                    this.RaisePropertyChanged("SqlResourceTypeId");
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns the identifier for this instance
        /// </summary>
        public override object GetIdentity()
        {
            // The key, boxed, used as this entity's identity.
            return this._sqlResourceTypeId;
        }
    }
}
