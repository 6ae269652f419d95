using System;
using System.Collections;
using Talrevan.Client.Core.AddIns;

namespace Talrevan.Client.Core.Services
{
    public interface IService
    {
        void InitializeService();

        void UnloadService();
    }

    public abstract class AbstractService : IService
    {
        public virtual void InitializeService()
        {
        }

        public virtual void UnloadService()
        {
        }
    }

    /// <summary>
    /// Holds the program's services: those added by Main and those registered in the add-in tree.
    /// </summary>
    public sealed class ServiceManager
    {
        private static readonly ServiceManager services = new ServiceManager();

        private readonly ArrayList serviceList = new ArrayList();

        private ServiceManager()
        {
        }

        public static ServiceManager Services
        {
            get { return services; }
        }

        public void AddService(IService service)
        {
            serviceList.Add(service);
        }

        /// <summary>Adds a service for each child of the path, then initializes every service.</summary>
        public void InitializeServicesSubsystem(string servicesPath)
        {
            foreach (IService service in AddInTreeSingleton.AddInTree.GetTreeNode(servicesPath).BuildChildItems(this))
                AddService(service);
            foreach (IService service in serviceList)
                service.InitializeService();
        }

        public void UnloadAllServices()
        {
            foreach (IService service in serviceList)
                service.UnloadService();
        }

        /// <summary>The first service that is of the type, or null.</summary>
        public IService GetService(Type serviceType)
        {
            foreach (IService service in serviceList)
                if (serviceType.IsInstanceOfType(service))
                    return service;
            return null;
        }
    }
}
