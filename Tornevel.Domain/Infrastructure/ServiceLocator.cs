namespace Tornevel.Domain.Infrastructure
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Реестр служб приложения
    /// </summary>
    public class ServiceLocator
    {
        private readonly IDictionary<Type, object> services = new Dictionary<Type, object>();

        public static ServiceLocator Instance { get; } = new ServiceLocator();

        public void Register<T>(T service)
        {
            this.services[typeof(T)] = service;
        }

        public T Locate<T>()
        {
            return (T)this.services[typeof(T)];
        }
    }
}
