// Stand-in for the data-services client framework (System.ServiceModel.DomainServices.Client):
// the client that carries queries and change sets to the web data service, and the types that
// cross between them.
namespace System.ServiceModel.DomainServices.Client
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;

    public abstract class DomainClient
    {
        internal abstract QueryResult<TEntity> Query<TEntity>(EntityQuery<TEntity> query) where TEntity : Entity;

        internal abstract void Submit(IEnumerable<ChangeSetEntry> changeSet);
    }

    /// <summary>
    /// Calls the service in this process, found as the web server finds it, and copies every entity
    /// that crosses with DataContractSerializer, as the wire would.
    /// </summary>
    public sealed class WebDomainClient<TContract> : DomainClient where TContract : class
    {
        private readonly Lazy<TContract> service;

        public WebDomainClient(Uri serviceUri)
        {
            this.service = new Lazy<TContract>(() => CreateService(serviceUri));
        }

        internal override QueryResult<TEntity> Query<TEntity>(EntityQuery<TEntity> query)
        {
            QueryResult<TEntity> result = (QueryResult<TEntity>)this.Call(query.QueryName, query.Parameters);
            return new QueryResult<TEntity>(result.RootResults.Select(Copy).ToList(), result.IncludedResults.Select(Copy).ToList());
        }

        internal override void Submit(IEnumerable<ChangeSetEntry> changeSet)
        {
            List<ChangeSetEntry> sent = changeSet.Select(c => new ChangeSetEntry(Copy(c.Entity), c.Operation)).ToList();
            this.Call("SubmitChanges", new Dictionary<string, object> { { "changeSet", sent } });
        }

        /// <summary>
        /// "a-b-C.svc" names the class a.b.C, which lives in the assembly named after the longest
        /// part of its namespace that is one.
        /// </summary>
        private static TContract CreateService(Uri serviceUri)
        {
            string typeName = serviceUri.OriginalString.Split('/').Last().Replace(".svc", string.Empty).Replace('-', '.');
            for (int dot = typeName.LastIndexOf('.'); dot > 0; dot = typeName.LastIndexOf('.', dot - 1))
            {
                try
                {
                    Type type = Assembly.Load(typeName.Substring(0, dot)).GetType(typeName);
                    if (type != null)
                    {
                        return (TContract)Activator.CreateInstance(type);
                    }
                }
                catch (FileNotFoundException)
                {
                }
            }
            throw new InvalidOperationException("No service class " + typeName + " was found.");
        }

        /// <summary>
        /// Calls Begin and End of an operation, with its parameters matched by name.
        /// </summary>
        private object Call(string operation, IDictionary<string, object> parameters)
        {
            MethodInfo begin = typeof(TContract).GetMethod("Begin" + operation);
            object[] arguments = begin.GetParameters().Select(p => parameters != null && parameters.TryGetValue(p.Name, out object value) ? value : null).ToArray();
            object asyncResult = begin.Invoke(this.service.Value, arguments);
            return typeof(TContract).GetMethod("End" + operation).Invoke(this.service.Value, new[] { asyncResult });
        }

        private static TEntity Copy<TEntity>(TEntity entity) where TEntity : Entity
        {
            DataContractSerializer serializer = new DataContractSerializer(entity.GetType());
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, entity);
                stream.Position = 0;
                return (TEntity)serializer.ReadObject(stream);
            }
        }
    }

    /// <summary>
    /// The rows a query asked for, and the associated rows that the service includes with them.
    /// </summary>
    public sealed class QueryResult<T>
    {
        public QueryResult(IEnumerable<T> results, IEnumerable<Entity> includedResults = null)
        {
            this.RootResults = results;
            this.IncludedResults = includedResults ?? Enumerable.Empty<Entity>();
        }

        public IEnumerable<T> RootResults { get; }

        public IEnumerable<Entity> IncludedResults { get; }
    }

    public enum EntityOperationType
    {
        Insert,
        Update,
        Delete
    }

    public sealed class ChangeSetEntry
    {
        public ChangeSetEntry(Entity entity, EntityOperationType operation)
        {
            this.Entity = entity;
            this.Operation = operation;
        }

        public Entity Entity { get; }

        public EntityOperationType Operation { get; }
    }

    public sealed class DomainServiceFault
    {
    }
}
