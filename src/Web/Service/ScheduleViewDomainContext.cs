/*
 * Gives the application a client-side proxy for the schedule data service. Each entity type gets a
 * typed set inside one container, and each read operation gets a method that returns a composable
 * query. Every constructor ends in the DomainClient overload, which runs OnCreated so the two
 * link-row sets can keep each row's EntitySet back-reference current. The nested contract
 * describes the service operations as Begin/End asynchronous pairs, including the SubmitChanges
 * call that sends pending changes back.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.DomainServices.Client;
using System.ServiceModel.Web;
using ScheduleView_EF_SL.Web.AppData;


namespace ScheduleView_EF_SL.Web.Service
{
    /// <summary>
    /// Loaded entities and their pending changes are held in the container supplied by
    /// CreateEntityContainer below.
    /// </summary>
    public sealed class ScheduleViewDomainContext : DomainContext
    {
        /// <summary>
        /// Defaults to a relative address for the service endpoint; to reach a different location,
        /// pass an absolute Uri to the next constructor.
        /// </summary>
        public ScheduleViewDomainContext()
            : this(new WebDomainClient<IScheduleViewDomainServiceContract>(new Uri("ScheduleView_EF_SL-Web-Service-ScheduleViewDomainService.svc", UriKind.Relative)))
        {
        }

        public ScheduleViewDomainContext(Uri serviceUri)
            : this(new WebDomainClient<IScheduleViewDomainServiceContract>(serviceUri))
        {
        }

        /// <summary>
        /// The other two constructors chain to this one, so OnCreated runs however the context is
        /// created.
        /// </summary>
        public ScheduleViewDomainContext(DomainClient domainClient)
            : base(domainClient)
        {
            // OnCreated reads EntityContainer, whose sets come from CreateEntityContainer below.
            this.OnCreated();
        }

        /// <summary>
        /// Each set property asks the container for its set of that type, so adding a new entity
        /// type also needs a matching line in ScheduleViewDomainContextEntityContainer.
        /// </summary>
        public EntitySet<SqlAppointmentResources> SqlAppointmentResourcess
        {
            get { return this.EntityContainer.GetEntitySet<SqlAppointmentResources>(); }
        }

        public EntitySet<SqlExceptionResources> SqlExceptionResourcess
        {
            get { return this.EntityContainer.GetEntitySet<SqlExceptionResources>(); }
        }

        public EntitySet<Category> Categories
        {
            get { return this.EntityContainer.GetEntitySet<Category>(); }
        }

        public EntitySet<SqlAppointment> SqlAppointments
        {
            get { return this.EntityContainer.GetEntitySet<SqlAppointment>(); }
        }

        public EntitySet<SqlExceptionAppointment> SqlExceptionAppointments
        {
            get { return this.EntityContainer.GetEntitySet<SqlExceptionAppointment>(); }
        }

        public EntitySet<SqlExceptionOccurrence> SqlExceptionOccurrences
        {
            get { return this.EntityContainer.GetEntitySet<SqlExceptionOccurrence>(); }
        }

        public EntitySet<SqlResource> SqlResources
        {
            get { return this.EntityContainer.GetEntitySet<SqlResource>(); }
        }

        public EntitySet<SqlResourceType> SqlResourceTypes
        {
            get { return this.EntityContainer.GetEntitySet<SqlResourceType>(); }
        }

        public EntitySet<TimeMarker> TimeMarkers
        {
            get { return this.EntityContainer.GetEntitySet<TimeMarker>(); }
        }

        /// <summary>
        /// Wires both link-row sets so each row's EntitySet property always names the set that
        /// currently holds it.
        /// </summary>
        private void OnCreated()
        {
            EntitySet<SqlAppointmentResources> sqlAppointmentResourcesEntitySet = this.EntityContainer.GetEntitySet<SqlAppointmentResources>();
            // The lambda captures this local set, so every row added to it is pointed at the same
            // instance.
            sqlAppointmentResourcesEntitySet.EntityAdded += (sender, args) => args.Entity.EntitySet = sqlAppointmentResourcesEntitySet;
            // A removed row has its reference cleared so it no longer points at a set it has left.
            sqlAppointmentResourcesEntitySet.EntityRemoved += (sender, args) => args.Entity.EntitySet = null;

            // Applies the same wiring to the exception link rows, which carry the same kind of
            // EntitySet back-reference.
            EntitySet<SqlExceptionResources> sqlExceptionResourcesEntitySet = this.EntityContainer.GetEntitySet<SqlExceptionResources>();
            sqlExceptionResourcesEntitySet.EntityAdded += (sender, args) => args.Entity.EntitySet = sqlExceptionResourcesEntitySet;
            sqlExceptionResourcesEntitySet.EntityRemoved += (sender, args) => args.Entity.EntitySet = null;
        }

        /// <summary>
        /// ValidateMethod runs before the query is built, so a call that fails validation never
        /// produces a query.
        /// </summary>
        public EntityQuery<Category> GetCategoriesQuery()
        {
            this.ValidateMethod("GetCategoriesQuery", null);
            // The name must match the service operation. False marks the query as having no side
            // effects, which matches its WebGet contract entry. True lets callers add filtering,
            // ordering or paging to the query before it is sent.
            return this.CreateQuery<Category>("GetCategories", null, false, true);
        }

        /// <summary>
        /// Follows the same pattern as the categories query: validate, then build a
        /// side-effect-free, composable query named after the service operation.
        /// </summary>
        public EntityQuery<SqlAppointment> GetSqlAppointmentsQuery()
        {
            this.ValidateMethod("GetSqlAppointmentsQuery", null);
            return this.CreateQuery<SqlAppointment>("GetSqlAppointments", null, false, true);
        }

        public EntityQuery<SqlAppointment> GetSqlAppointmentsByRangeQuery(DateTime start, DateTime end)
        {
            // The keys must equal the service operation's parameter names, start and end, because
            // the values are passed by name.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("start", start);
            parameters.Add("end", end);
            // The same dictionary is validated and then passed to the query, so both see identical
            // values.
            this.ValidateMethod("GetSqlAppointmentsByRangeQuery", parameters);
            return this.CreateQuery<SqlAppointment>("GetSqlAppointmentsByRange", parameters, false, true);
        }

        /// <summary>
        /// Same pattern for exception appointments; the two exception-link sets wired in OnCreated
        /// are not loaded through a query method of their own.
        /// </summary>
        public EntityQuery<SqlExceptionAppointment> GetSqlExceptionAppointmentsQuery()
        {
            this.ValidateMethod("GetSqlExceptionAppointmentsQuery", null);
            return this.CreateQuery<SqlExceptionAppointment>("GetSqlExceptionAppointments", null, false, true);
        }

        public EntityQuery<SqlExceptionOccurrence> GetSqlExceptionOccurrencesQuery()
        {
            this.ValidateMethod("GetSqlExceptionOccurrencesQuery", null);
            return this.CreateQuery<SqlExceptionOccurrence>("GetSqlExceptionOccurrences", null, false, true);
        }

        public EntityQuery<SqlResource> GetSqlResourcesQuery()
        {
            this.ValidateMethod("GetSqlResourcesQuery", null);
            return this.CreateQuery<SqlResource>("GetSqlResources", null, false, true);
        }

        public EntityQuery<SqlResourceType> GetSqlResourceTypesQuery()
        {
            this.ValidateMethod("GetSqlResourceTypesQuery", null);
            return this.CreateQuery<SqlResourceType>("GetSqlResourceTypes", null, false, true);
        }

        public EntityQuery<TimeMarker> GetTimeMarkersQuery()
        {
            this.ValidateMethod("GetTimeMarkersQuery", null);
            return this.CreateQuery<TimeMarker>("GetTimeMarkers", null, false, true);
        }

        /// <summary>
        /// The base class calls this to get its container; every set property above and OnCreated
        /// depend on the sets created here.
        /// </summary>
        protected override EntityContainer CreateEntityContainer()
        {
            return new ScheduleViewDomainContextEntityContainer();
        }

        /// <summary>
        /// Registers one set for each entity type; EntitySetOperations.All lets the client add,
        /// edit and remove entities in every set, not only read them.
        /// </summary>
        internal sealed class ScheduleViewDomainContextEntityContainer : EntityContainer
        {
            public ScheduleViewDomainContextEntityContainer()
            {
                this.CreateEntitySet<Category>(EntitySetOperations.All);
                this.CreateEntitySet<SqlAppointment>(EntitySetOperations.All);
                this.CreateEntitySet<SqlAppointmentResources>(EntitySetOperations.All);
                this.CreateEntitySet<SqlExceptionAppointment>(EntitySetOperations.All);
                this.CreateEntitySet<SqlExceptionOccurrence>(EntitySetOperations.All);
                this.CreateEntitySet<SqlExceptionResources>(EntitySetOperations.All);
                this.CreateEntitySet<SqlResource>(EntitySetOperations.All);
                this.CreateEntitySet<SqlResourceType>(EntitySetOperations.All);
                this.CreateEntitySet<TimeMarker>(EntitySetOperations.All);
            }
        }

        /// <summary>
        /// Asynchronous service contract that the WebDomainClient created in the constructors uses;
        /// each operation is a Begin method that starts the call and an End method that takes the
        /// returned IAsyncResult and yields the result.
        /// </summary>
        [ServiceContract]
        public interface IScheduleViewDomainServiceContract
        {
            /// <summary>
            /// WebGet allows this query to be sent as an HTTP GET, and the FaultContract means
            /// service errors come back as a DomainServiceFault.
            /// </summary>
            [WebGet]
            [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ScheduleViewDomainService/GetCategories", ReplyAction = "http://tempuri.org/ScheduleViewDomainService/GetCategoriesResponse")]
            [FaultContract(typeof(DomainServiceFault), Action = "http://tempuri.org/ScheduleViewDomainService/GetCategoriesDomainServiceFault", Name = "DomainServiceFault", Namespace = "DomainServices")]
            IAsyncResult BeginGetCategories(AsyncCallback callback, object asyncState);

            /// <summary>
            /// Returns the entities loaded by the matching Begin call, wrapped in a QueryResult.
            /// </summary>
            QueryResult<Category> EndGetCategories(IAsyncResult result);

            [WebGet]
            [FaultContract(typeof(DomainServiceFault), Action = "http://tempuri.org/ScheduleViewDomainService/GetSqlAppointmentsDomainServiceFault", Name = "DomainServiceFault", Namespace = "DomainServices")]
            [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ScheduleViewDomainService/GetSqlAppointments", ReplyAction = "http://tempuri.org/ScheduleViewDomainService/GetSqlAppointmentsResponse")]
            IAsyncResult BeginGetSqlAppointments(AsyncCallback callback, object asyncState);

            QueryResult<SqlAppointment> EndGetSqlAppointments(IAsyncResult result);

            /// <summary>
            /// Unlike the parameterless queries, start and end are passed as arguments ahead of the
            /// callback and state.
            /// </summary>
            [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ScheduleViewDomainService/GetSqlAppointmentsByRange", ReplyAction = "http://tempuri.org/ScheduleViewDomainService/GetSqlAppointmentsByRangeResponse")]
            [FaultContract(typeof(DomainServiceFault), Action = "http://tempuri.org/ScheduleViewDomainService/GetSqlAppointmentsByRangeDomainServiceFault", Name = "DomainServiceFault", Namespace = "DomainServices")]
            [WebGet]
            IAsyncResult BeginGetSqlAppointmentsByRange(DateTime start, DateTime end, AsyncCallback callback, object asyncState);

            QueryResult<SqlAppointment> EndGetSqlAppointmentsByRange(IAsyncResult result);

            [WebGet]
            [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ScheduleViewDomainService/GetSqlExceptionAppointments", ReplyAction = "http://tempuri.org/ScheduleViewDomainService/GetSqlExceptionAppointmentsResponse")]
            [FaultContract(typeof(DomainServiceFault), Action = "http://tempuri.org/ScheduleViewDomainService/GetSqlExceptionAppointmentsDomainServiceFault", Name = "DomainServiceFault", Namespace = "DomainServices")]
            IAsyncResult BeginGetSqlExceptionAppointments(AsyncCallback callback, object asyncState);

            QueryResult<SqlExceptionAppointment> EndGetSqlExceptionAppointments(IAsyncResult result);

            [WebGet]
            [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ScheduleViewDomainService/GetSqlExceptionOccurrences", ReplyAction = "http://tempuri.org/ScheduleViewDomainService/GetSqlExceptionOccurrencesResponse")]
            [FaultContract(typeof(DomainServiceFault), Action = "http://tempuri.org/ScheduleViewDomainService/GetSqlExceptionOccurrencesDomainServiceFault", Name = "DomainServiceFault", Namespace = "DomainServices")]
            IAsyncResult BeginGetSqlExceptionOccurrences(AsyncCallback callback, object asyncState);

            QueryResult<SqlExceptionOccurrence> EndGetSqlExceptionOccurrences(IAsyncResult result);

            [WebGet]
            [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ScheduleViewDomainService/GetSqlResources", ReplyAction = "http://tempuri.org/ScheduleViewDomainService/GetSqlResourcesResponse")]
            [FaultContract(typeof(DomainServiceFault), Action = "http://tempuri.org/ScheduleViewDomainService/GetSqlResourcesDomainServiceFault", Name = "DomainServiceFault", Namespace = "DomainServices")]
            IAsyncResult BeginGetSqlResources(AsyncCallback callback, object asyncState);

            QueryResult<SqlResource> EndGetSqlResources(IAsyncResult result);

            /// <summary>
            /// The attribute order differs from the other entries, which has no effect; the
            /// contract for resource types matches the rest.
            /// </summary>
            [FaultContract(typeof(DomainServiceFault), Action = "http://tempuri.org/ScheduleViewDomainService/GetSqlResourceTypesDomainServiceFault", Name = "DomainServiceFault", Namespace = "DomainServices")]
            [WebGet]
            [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ScheduleViewDomainService/GetSqlResourceTypes", ReplyAction = "http://tempuri.org/ScheduleViewDomainService/GetSqlResourceTypesResponse")]
            IAsyncResult BeginGetSqlResourceTypes(AsyncCallback callback, object asyncState);

            QueryResult<SqlResourceType> EndGetSqlResourceTypes(IAsyncResult result);

            /// <summary>
            /// The last query operation; like the others, it is read-only and marked WebGet.
            /// </summary>
            [WebGet]
            [FaultContract(typeof(DomainServiceFault), Action = "http://tempuri.org/ScheduleViewDomainService/GetTimeMarkersDomainServiceFault", Name = "DomainServiceFault", Namespace = "DomainServices")]
            [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ScheduleViewDomainService/GetTimeMarkers", ReplyAction = "http://tempuri.org/ScheduleViewDomainService/GetTimeMarkersResponse")]
            IAsyncResult BeginGetTimeMarkers(AsyncCallback callback, object asyncState);

            QueryResult<TimeMarker> EndGetTimeMarkers(IAsyncResult result);

            /// <summary>
            /// SubmitChanges is the only operation without WebGet; it sends the change set of
            /// added, modified and removed entities.
            /// </summary>
            [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ScheduleViewDomainService/SubmitChanges", ReplyAction = "http://tempuri.org/ScheduleViewDomainService/SubmitChangesResponse")]
            [FaultContract(typeof(DomainServiceFault), Action = "http://tempuri.org/ScheduleViewDomainService/SubmitChangesDomainServiceFault", Name = "DomainServiceFault", Namespace = "DomainServices")]
            IAsyncResult BeginSubmitChanges(IEnumerable<ChangeSetEntry> changeSet, AsyncCallback callback, object asyncState);

            /// <summary>
            /// Returns the change-set entries sent back by the service, which report the outcome of
            /// each submitted change.
            /// </summary>
            IEnumerable<ChangeSetEntry> EndSubmitChanges(IAsyncResult result);
        }
    }
}
