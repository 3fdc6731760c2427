namespace ScheduleView_EF_SL.Web.AppData
{
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices.Client;

    /// <summary>
    /// An appointment category, as the context's Categories set tracks it.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ScheduleView_EF_SL.Web.AppData")]
    public sealed class Category : Entity
    {
        /// <summary>
        /// Represent CategoryId Field.
        /// </summary>
        private int _categoryId;

        /// <summary>
        /// Gets or sets the CategoryId
        /// </summary>
        [Editable(false, AllowInitialValue = true)]
        [RoundtripOriginal]
        [DataMember]
        [Key()]
        public int CategoryId
        {
            get
            {
                return this._categoryId;
            }
            set
            {
                if ((this._categoryId != value))
                {
                    this.ValidateProperty("CategoryId", value);
                    this._categoryId = value;
                    this.RaisePropertyChanged("CategoryId");
                }
            }
        }

        /// <summary>
        /// Returns the identifier for this instance
        /// </summary>
        public override object GetIdentity()
        {
            return this._categoryId;
        }
    }
}
