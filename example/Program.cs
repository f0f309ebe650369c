using System;
using Enterprise.Antiphishing.Interop;
using Enterprise.Eka.Interfaces;

/// <summary>
/// The host's part: makes the component host's service locator (through the infrastructure), creates the
/// infrastructure and the facades over it, shows what the locator holds, disposes them and shows each release.
/// </summary>
internal static unsafe class Program
{
    private sealed class ObjectsCache : IObjectsCache { }

    private sealed class Tracer : IEkaTracer { }

    private static void Main()
    {
        AntiphishingInfrastructure infrastructure = new AntiphishingInfrastructure(new ObjectsCache(), new Tracer());
        eka.IServiceLocator* serviceLocator = (eka.IServiceLocator*)infrastructure.GetServiceLocator();
        IDisposable[] facades =
        {
            new AntiphishingMailCheckerFacade(serviceLocator),
            new AntiphishingUrlCheckerFacade(serviceLocator),
            new WmufUrlCheckerFacade(serviceLocator),
            new UrlNormalizer(serviceLocator),
        };
        Console.WriteLine("The service locator holds:");
        ComponentHost.Holdings(serviceLocator).ForEach(line => Console.WriteLine("  " + line));
        foreach (IDisposable facade in facades)
        {
            facade.Dispose();
        }
        infrastructure.Dispose();
        Console.WriteLine("Releases, in order:");
        ComponentHost.Log.ForEach(line => Console.WriteLine("  " + line));
    }
}
