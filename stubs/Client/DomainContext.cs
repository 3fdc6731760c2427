// Stand-in for the data-services client framework (System.ServiceModel.DomainServices.Client):
// the base of a generated domain context, which tracks entities and queries its service.
namespace System.ServiceModel.DomainServices.Client
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Reflection;

    public abstract class DomainContext
    {
        private readonly DomainClient domainClient;

        protected DomainContext(DomainClient domainClient)
        {
            this.domainClient = domainClient;
            this.EntityContainer = this.CreateEntityContainer();
        }

        public EntityContainer EntityContainer { get; }

        protected abstract EntityContainer CreateEntityContainer();

        protected EntityQuery<TEntity> CreateQuery<TEntity>(string queryName, IDictionary<string, object> parameters, bool hasSideEffects, bool isComposable) where TEntity : Entity
        {
            return new EntityQuery<TEntity>(queryName, parameters);
        }

        /// <summary>
        /// Throws ValidationException when a value breaks a validation attribute on that parameter
        /// of the context's method.
        /// </summary>
        protected void ValidateMethod(string methodName, IDictionary<string, object> parameters)
        {
            foreach (ParameterInfo parameter in this.GetType().GetMethod(methodName).GetParameters())
            {
                Validator.ValidateValue(parameters[parameter.Name], new ValidationContext(this) { MemberName = parameter.Name }, parameter.GetCustomAttributes<ValidationAttribute>());
            }
        }

        /// <summary>
        /// Runs the query on the service; rows this context holds already keep its instances, and
        /// the others, included rows too, are attached unchanged.
        /// </summary>
        public LoadOperation<TEntity> Load<TEntity>(EntityQuery<TEntity> query) where TEntity : Entity
        {
            QueryResult<TEntity> result = this.domainClient.Query(query);
            EntitySet entitySet = this.EntityContainer.GetEntitySet(typeof(TEntity));
            List<TEntity> entities = result.RootResults.Select(e => (TEntity)entitySet.Attach(e)).ToList();
            foreach (Entity included in result.IncludedResults)
            {
                this.EntityContainer.GetEntitySet(included.GetType()).Attach(included);
            }
            return new LoadOperation<TEntity>(entities);
        }

        /// <summary>
        /// Sends the new, changed and removed rows of every set; afterwards all are unchanged.
        /// </summary>
        public SubmitOperation SubmitChanges()
        {
            this.domainClient.Submit(this.EntityContainer.EntitySets.SelectMany(s => s.GetChanges()).ToList());
            foreach (EntitySet entitySet in this.EntityContainer.EntitySets)
            {
                entitySet.AcceptChanges();
            }
            return new SubmitOperation();
        }
    }

    public sealed class EntityQuery<TEntity> where TEntity : Entity
    {
        internal EntityQuery(string queryName, IDictionary<string, object> parameters)
        {
            this.QueryName = queryName;
            this.Parameters = parameters;
        }

        internal string QueryName { get; }

        internal IDictionary<string, object> Parameters { get; }
    }

    /// <summary>
    /// A load, complete when Load returns.
    /// </summary>
    public sealed class LoadOperation<TEntity> where TEntity : Entity
    {
        internal LoadOperation(IEnumerable<TEntity> entities)
        {
            this.Entities = entities;
        }

        public IEnumerable<TEntity> Entities { get; }
    }

    /// <summary>
    /// A save, complete when SubmitChanges returns.
    /// </summary>
    public sealed class SubmitOperation
    {
        internal SubmitOperation()
        {
        }
    }
}
