/*
 * Builds a MatsModel filled with default values.
 */
using MeldaZa.Products.Mats.Model;

namespace MeldaZa.Products.Mats.Storage.API
{
    public interface IDefaultProjectProvider
    {
        MatsModel CreateProjectWithDefaultValues();
    }
}
