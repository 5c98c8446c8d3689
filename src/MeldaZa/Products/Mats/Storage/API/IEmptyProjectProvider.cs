/*
 * Builds an empty MatsModel; it is internal, unlike the default-values provider.
 */
using MeldaZa.Products.Mats.Model;

namespace MeldaZa.Products.Mats.Storage.API
{
    interface IEmptyProjectProvider
    {
        MatsModel CreateEmptyProject();
    }
}
