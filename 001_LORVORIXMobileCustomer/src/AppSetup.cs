using System;
using Autofac;
using GalaSoft.MvvmLight.Ioc;
using LORVORIX.MobileCustomer.BusinessCode;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.ServiceProviders;

namespace LORVORIX.MobileCustomer
{
    /// <summary>
    /// Builds the app's services. Pages and helpers look them up through SimpleIoc, which hands out
    /// the container's single instances.
    /// </summary>
    public class AppSetup
    {
        public IContainer CreateContainer()
        {
            var builder = new ContainerBuilder();
            builder.RegisterType<ApiProvider>().As<IApiProvider>().SingleInstance();
            builder.RegisterType<BuisnessCode>().As<IBusinessCode>().SingleInstance();
            builder.RegisterType<DeepLinks>().As<IDeepLinkStopTimer>().SingleInstance();
            var container = builder.Build();

            // IBusinessCode first: DeepLinks looks it up as soon as the class is touched.
            Register(() => container.Resolve<IBusinessCode>());
            Register(() => container.Resolve<IDeepLinkStopTimer>());
            return container;
        }

        /// <summary>
        /// Replaces an earlier registration, so an App built again gets the new container's services.
        /// </summary>
        private static void Register<T>(Func<T> factory) where T : class
        {
            SimpleIoc.Default.Unregister<T>();
            SimpleIoc.Default.Register(factory);
        }
    }
}
