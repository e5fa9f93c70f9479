/*
 * Builds a process-wide Autofac container on first demand and hands out data-access
 * implementations by interface. Callers use Resolve, which runs Initialise while the shared static
 * field is still null; later calls reuse that container. Initialise maps each of sixteen
 * data-access interfaces to one concrete class.
 */
using Autofac;
using System;
using SyleNix.DAL;
using SyleNix.IDAL;

namespace SyleNix.DALContainer
{
    public class Container
    {
        /// <summary>
        /// Shared by all callers; null until Initialise runs, and replaced if Initialise is called
        /// directly again.
        /// </summary>
        public static IContainer container;
        public static T Resolve<T>()
        {
            try
            {
                if (container == null)
                {
                    Initialise();
                }
            }
            catch (Exception ex)
            {
                // Only setup failures are rewrapped here, keeping just the original message text;
                // a failure to resolve an unregistered type comes from the resolve below
                // unwrapped.
                throw new Exception("IOC实例化出错!" + ex.Message);
            }
            return container.Resolve<T>();
        }

        public static void Initialise()
        {
            ContainerBuilder builder = new ContainerBuilder();
            // InstancePerLifetimeScope resolved from the root container, as Resolve does, gives
            // one shared instance per type for the container's life.
            builder.RegisterType<CameraDAL>().As<ICameraDAL>().InstancePerLifetimeScope();
            builder.RegisterType<CheckCameraDAL>().As<ICheckCameraDAL>().InstancePerLifetimeScope();
            builder.RegisterType<PollingSetDAL>().As<IPollingSetDAL>().InstancePerLifetimeScope();
            builder.RegisterType<UserDAL>().As<IUserDAL>().InstancePerLifetimeScope();
            builder.RegisterType<PointsDAL>().As<IPointsDAL>().InstancePerLifetimeScope();
            builder.RegisterType<RoleDAL>().As<IRoleDAL>().InstancePerLifetimeScope();
            builder.RegisterType<FireaLertDAL>().As<IFireaLertDAL>().InstancePerLifetimeScope();
            builder.RegisterType<PollingDAL>().As<IPollingDAL>().InstancePerLifetimeScope();
            builder.RegisterType<InfraredDAL>().As<IInfraredDAL>().InstancePerLifetimeScope();
            builder.RegisterType<PresetPointsDAL>().As<IPresetPointsDAL>().InstancePerLifetimeScope();
            builder.RegisterType<MethaneDAL>().As<IMethaneDAL>().InstancePerLifetimeScope();
            builder.RegisterType<InfraredLogDAL>().As<IInfraredLogDAL>().InstancePerLifetimeScope();
            builder.RegisterType<MethaneLogDAL>().As<IMethaneLogDAL>().InstancePerLifetimeScope();
            builder.RegisterType<ObrovoPointDAL>().As<IObrovoPointDAL>().InstancePerLifetimeScope();
            builder.RegisterType<PowerRobotDAL>().As<IPowerRobotDAL>().InstancePerLifetimeScope();
            builder.RegisterType<ObrovoLogDAL>().As<IObrovoLogDAL>().InstancePerLifetimeScope();

            container = builder.Build();
        }
    }
}
