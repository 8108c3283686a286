using System;
using System.Web.Mvc;
using System.Web.Routing;
using StructureMap;

namespace SNFramework.Net.SNFramework.Core
{
    /// <summary>
    /// Creates every controller through StructureMap, which hands it its services: each
    /// interface resolves to the class of the same name without the leading "I".
    /// </summary>
    public class StructureMapControllerFactory : DefaultControllerFactory
    {
        private static readonly IContainer container = new Container(x => x.Scan(scan =>
        {
            scan.AssemblyContainingType<StructureMapControllerFactory>();
            scan.WithDefaultConventions();
        }));

        protected override IController GetControllerInstance(RequestContext requestContext, Type controllerType)
        {
            // No controller type: the base answers 404.
            if (controllerType == null)
                return base.GetControllerInstance(requestContext, controllerType);
            return (IController)container.GetInstance(controllerType);
        }
    }
}
