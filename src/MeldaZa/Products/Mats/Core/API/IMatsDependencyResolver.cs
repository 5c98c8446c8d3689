namespace MeldaZa.Products.Mats.Core.API
{
    /// <summary>
    /// The program's container: registers every service, then hands them out.
    /// </summary>
    internal interface IMatsDependencyResolver
    {
        void RegisterAll();

        TDependency Resolve<TDependency>() where TDependency : class;
    }
}
