using System;
using System.Collections.Generic;

namespace DalneNor.Base
{
    /// <summary>
    /// The game's services, made once by Create: the facade, then the local data (the JSON tables), then the
    /// server data that reads them.
    /// </summary>
    public static class GarvedexGameKernel
    {
        private static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public static void Create()
        {
            if (services.Count > 0) return;
            services[typeof(AppFacade)] = new AppFacade();
            Add(new LocalDataMgr());
            Add(new ServerDataMgr());
        }

        private static void Add(IInitializeable service)
        {
            services[service.GetType()] = service;
            service.Initialize();
        }

        public static T Get<T>()
        {
            return (T)services[typeof(T)];
        }
    }
}
