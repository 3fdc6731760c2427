// Stand-in for the web data service ScheduleView_EF_SL.Web.Service.ScheduleViewDomainService, a
// hosted service over a database: it keeps the rows in memory, one table an entity type keyed by
// identity, for the life of the process. The appointment queries include the join rows that link
// the appointments they return to resources.
namespace ScheduleView_EF_SL.Web.Service
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel.DomainServices.Client;
    using System.Threading.Tasks;
    using ScheduleView_EF_SL.Web.AppData;

    public sealed class ScheduleViewDomainService : ScheduleViewDomainContext.IScheduleViewDomainServiceContract
    {
        private static readonly Dictionary<Type, Dictionary<object, Entity>> Tables = new Dictionary<Type, Dictionary<object, Entity>>();

        private static readonly Func<SqlAppointmentResources, SqlAppointment, bool> AppointmentLinks = (r, a) => r.SqlAppointmentId == a.SqlAppointmentId;

        public IAsyncResult BeginGetCategories(AsyncCallback callback, object asyncState)
        {
            return Complete(Query<Category>(), callback, asyncState);
        }

        public QueryResult<Category> EndGetCategories(IAsyncResult result)
        {
            return End<QueryResult<Category>>(result);
        }

        public IAsyncResult BeginGetSqlAppointments(AsyncCallback callback, object asyncState)
        {
            return Complete(Query(a => true, AppointmentLinks), callback, asyncState);
        }

        public QueryResult<SqlAppointment> EndGetSqlAppointments(IAsyncResult result)
        {
            return End<QueryResult<SqlAppointment>>(result);
        }

        /// <summary>
        /// The appointments that overlap [start, end).
        /// </summary>
        public IAsyncResult BeginGetSqlAppointmentsByRange(DateTime start, DateTime end, AsyncCallback callback, object asyncState)
        {
            return Complete(Query(a => a.Start < end && a.End > start, AppointmentLinks), callback, asyncState);
        }

        public QueryResult<SqlAppointment> EndGetSqlAppointmentsByRange(IAsyncResult result)
        {
            return End<QueryResult<SqlAppointment>>(result);
        }

        public IAsyncResult BeginGetSqlExceptionAppointments(AsyncCallback callback, object asyncState)
        {
            return Complete(Query<SqlExceptionAppointment, SqlExceptionResources>(e => true, (r, e) => r.SqlExceptionAppointmentId == e.ExceptionId), callback, asyncState);
        }

        public QueryResult<SqlExceptionAppointment> EndGetSqlExceptionAppointments(IAsyncResult result)
        {
            return End<QueryResult<SqlExceptionAppointment>>(result);
        }

        public IAsyncResult BeginGetSqlExceptionOccurrences(AsyncCallback callback, object asyncState)
        {
            return Complete(Query<SqlExceptionOccurrence>(), callback, asyncState);
        }

        public QueryResult<SqlExceptionOccurrence> EndGetSqlExceptionOccurrences(IAsyncResult result)
        {
            return End<QueryResult<SqlExceptionOccurrence>>(result);
        }

        public IAsyncResult BeginGetSqlResources(AsyncCallback callback, object asyncState)
        {
            return Complete(Query<SqlResource>(), callback, asyncState);
        }

        public QueryResult<SqlResource> EndGetSqlResources(IAsyncResult result)
        {
            return End<QueryResult<SqlResource>>(result);
        }

        public IAsyncResult BeginGetSqlResourceTypes(AsyncCallback callback, object asyncState)
        {
            return Complete(Query<SqlResourceType>(), callback, asyncState);
        }

        public QueryResult<SqlResourceType> EndGetSqlResourceTypes(IAsyncResult result)
        {
            return End<QueryResult<SqlResourceType>>(result);
        }

        public IAsyncResult BeginGetTimeMarkers(AsyncCallback callback, object asyncState)
        {
            return Complete(Query<TimeMarker>(), callback, asyncState);
        }

        public QueryResult<TimeMarker> EndGetTimeMarkers(IAsyncResult result)
        {
            return End<QueryResult<TimeMarker>>(result);
        }

        /// <summary>
        /// Applies the entries in order; the keys are the client's.
        /// </summary>
        public IAsyncResult BeginSubmitChanges(IEnumerable<ChangeSetEntry> changeSet, AsyncCallback callback, object asyncState)
        {
            lock (Tables)
            {
                foreach (ChangeSetEntry entry in changeSet)
                {
                    Dictionary<object, Entity> table = Table(entry.Entity.GetType());
                    if (entry.Operation == EntityOperationType.Delete)
                    {
                        table.Remove(entry.Entity.GetIdentity());
                    }
                    else
                    {
                        table[entry.Entity.GetIdentity()] = entry.Entity;
                    }
                }
            }
            return Complete(changeSet, callback, asyncState);
        }

        public IEnumerable<ChangeSetEntry> EndSubmitChanges(IAsyncResult result)
        {
            return End<IEnumerable<ChangeSetEntry>>(result);
        }

        private static QueryResult<TEntity> Query<TEntity>() where TEntity : Entity
        {
            lock (Tables)
            {
                return new QueryResult<TEntity>(Rows<TEntity>().ToList());
            }
        }

        /// <summary>
        /// The rows that match, with the join rows that link them.
        /// </summary>
        private static QueryResult<TEntity> Query<TEntity, TLink>(Func<TEntity, bool> predicate, Func<TLink, TEntity, bool> links) where TEntity : Entity where TLink : Entity
        {
            lock (Tables)
            {
                List<TEntity> rows = Rows<TEntity>().Where(predicate).ToList();
                return new QueryResult<TEntity>(rows, Rows<TLink>().Where(l => rows.Any(e => links(l, e))).ToList());
            }
        }

        private static IEnumerable<TEntity> Rows<TEntity>() where TEntity : Entity
        {
            return Table(typeof(TEntity)).Values.Cast<TEntity>();
        }

        private static Dictionary<object, Entity> Table(Type entityType)
        {
            if (!Tables.TryGetValue(entityType, out Dictionary<object, Entity> table))
            {
                Tables.Add(entityType, table = new Dictionary<object, Entity>());
            }
            return table;
        }

        private static IAsyncResult Complete<T>(T value, AsyncCallback callback, object asyncState)
        {
            // The task is finished and the callback has run on the calling thread before Begin
            // returns, whereas a call to a hosted service completes later, off the calling thread.
            TaskCompletionSource<T> source = new TaskCompletionSource<T>(asyncState);
            source.SetResult(value);
            callback?.Invoke(source.Task);
            return source.Task;
        }

        private static T End<T>(IAsyncResult result)
        {
            return ((Task<T>)result).Result;
        }
    }
}
