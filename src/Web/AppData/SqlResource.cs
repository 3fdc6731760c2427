/*
 * Gives a resource many-to-many views of its appointments and exception appointments. Each view is
 * built lazily over the matching join-entity set, with a selector that reads the far entity from
 * each join row and two callbacks that create or delete join rows. Adding an appointment creates a
 * new join entity tied to both ends, and removing one deletes its join entity. ResourceType reads
 * and writes the Name of the linked SqlResourceType, and equality compares ResourceName and
 * ResourceType, so resources match by name and type, not by key.
 */
namespace ScheduleView_EF_SL.Web.AppData
{
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices.Client;
    using Telerik.Windows.Controls;
    using ScheduleView_EF_SL.Web.AppData.M2M4Ria;

    /// <summary>
    /// ScheduleView resource.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ScheduleView_EF_SL.Web.AppData")]
    public sealed partial class SqlResource : Entity, IResource, System.IEquatable<Telerik.Windows.Controls.IResource>
    {
        /// <summary>
        /// Created on first read and reused afterwards, so every caller shares one view over
        /// SqlAppointmentResourcesToSqlAppointmentSet.
        /// </summary>
        private IEntityCollection<SqlAppointment> _SqlAppointments;
        public IEntityCollection<SqlAppointment> SqlAppointments
        {
            get
            {
                if (this._SqlAppointments == null)
                {
                    // The removal callback comes before the add callback in this constructor's
                    // argument order.
                    this._SqlAppointments = new EntityCollection<SqlAppointmentResources, SqlAppointment>(this.SqlAppointmentResourcesToSqlAppointmentSet, r => r.SqlAppointment, this.RemoveSqlAppointmentResources, this.AddSqlAppointmentResources);
                }
                return this._SqlAppointments;
            }
        }
        /// <summary>
        /// Runs when an appointment is added through SqlAppointments;
        /// AttachSqlAppointmentToSqlResource links the new join row to this resource and to the
        /// appointment.
        /// </summary>
        private void AddSqlAppointmentResources(SqlAppointment sqlAppointment)
        {
            var resources = new SqlAppointmentResources();
            SqlAppointmentResources.AttachSqlAppointmentToSqlResource(resources, this, sqlAppointment);
        }
        private void RemoveSqlAppointmentResources(SqlAppointmentResources r)
        {
            // A join row that is not yet in an EntitySet is removed from this resource's
            // association collection; otherwise it is removed from the EntitySet that holds it.
            if (r.EntitySet == null)
            {
                this.SqlAppointmentResourcesToSqlAppointmentSet.Remove(r);
            }
            else
            {
                r.EntitySet.Remove(r);
            }
        }

        /// <summary>
        /// Uses the same lazy, shared-instance pattern as SqlAppointments, but over the exception
        /// join set.
        /// </summary>
        private IEntityCollection<SqlExceptionAppointment> _SqlExceptionAppointments;
        public IEntityCollection<SqlExceptionAppointment> SqlExceptionAppointments
        {
            get
            {
                if (this._SqlExceptionAppointments == null)
                {
                    this._SqlExceptionAppointments = new EntityCollection<SqlExceptionResources, SqlExceptionAppointment>(this.SqlExceptionResourcesToSqlExceptionAppointmentSet, r => r.SqlExceptionAppointment, this.RemoveSqlExceptionResources, this.AddSqlExceptionResources);
                }
                return this._SqlExceptionAppointments;
            }
        }
        private void AddSqlExceptionResources(SqlExceptionAppointment sqlExceptionAppointment)
        {
            var resources = new SqlExceptionResources();
            SqlExceptionResources.AttachSqlExceptionAppointmentToSqlResource(resources, this, sqlExceptionAppointment);
        }
        private void RemoveSqlExceptionResources(SqlExceptionResources r)
        {
            if (r.EntitySet == null)
            {
                this.SqlExceptionResourcesToSqlExceptionAppointmentSet.Remove(r);
            }
            else
            {
                r.EntitySet.Remove(r);
            }
        }

        /// <summary>
        /// Returns the resource display name.
        /// </summary>
        /// <returns>A string that represents the resource display name.</returns>
        public override string ToString()
        {
            // Returns null when DisplayName has not been set.
            return DisplayName;
        }

        /// <summary>
        /// Gets or sets the type of resource.
        /// </summary>
        /// <value>String that represents the resource type.</value>
        public string ResourceType
        {
            // Both accessors need SqlResourceType to be set.
            get
            {
                return this.SqlResourceType.Name;
            }
            set
            {
                if (this.SqlResourceType.Name != value)
                {
                    this.SqlResourceType.Name = value;
                    // Raised only when the name actually changes; the new name is written to the
                    // linked SqlResourceType entity itself, not stored on this resource.
                    OnPropertyChanged(new PropertyChangedEventArgs("ResourceType"));
                }
            }
        }

        /// <summary>
        /// Compares the current object with another object of the same type and return whether they are equal.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>True if the current object is equal to the other parameter; otherwise, false.</returns>
        public bool Equals(IResource other)
        {
            // For example, two resources named "Room 1" of type "Room" are equal even if their
            // SqlResourceId values differ.
            return other != null && other.ResourceName == ResourceName && other.ResourceType == ResourceType;
        }
    }
}
