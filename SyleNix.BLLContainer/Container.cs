using Autofac;
using System;
using SyleNix.BLL;
using SyleNix.IBLL;

namespace SyleNix.BLLContainer
{
    public class Container
    {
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
                throw new Exception("IOC实例化出错!" + ex.Message);
            }
            return container.Resolve<T>();
        }

        public static void Initialise()
        {
            ContainerBuilder builder = new ContainerBuilder();
            builder.RegisterType<CameraService>().As<ICameraService>().InstancePerLifetimeScope();
            builder.RegisterType<CheckCameraService>().As<ICheckCameraService>().InstancePerLifetimeScope();
            builder.RegisterType<PollingSetService>().As<IPollingSetService>().InstancePerLifetimeScope();
            builder.RegisterType<UserService>().As<IUserService>().InstancePerLifetimeScope();
            builder.RegisterType<PointsService>().As<IPointsService>().InstancePerLifetimeScope();
            builder.RegisterType<RoleService>().As<IRoleService>().InstancePerLifetimeScope();
            builder.RegisterType<FireaLertService>().As<IFireaLertService>().InstancePerLifetimeScope();
            builder.RegisterType<PollingService>().As<IPollingService>().InstancePerLifetimeScope();
            builder.RegisterType<InfraredService>().As<IInfraredService>().InstancePerLifetimeScope();
            builder.RegisterType<PresetPointsService>().As<IPresetPointsService>().InstancePerLifetimeScope();
            builder.RegisterType<MethaneService>().As<IMethaneService>().InstancePerLifetimeScope();
            builder.RegisterType<InfraredLogService>().As<IInfraredLogService>().InstancePerLifetimeScope();
            builder.RegisterType<MethaneLogService>().As<IMethaneLogService>().InstancePerLifetimeScope();
            builder.RegisterType<ObrovoPointService>().As<IObrovoPointService>().InstancePerLifetimeScope();
            builder.RegisterType<PowerRobotService>().As<IPowerRobotService>().InstancePerLifetimeScope();
            builder.RegisterType<ObrovoLogService>().As<IObrovoLogService>().InstancePerLifetimeScope();
            container = builder.Build();
        }
    }
}
