/*
 * Both methods take the same unit system and design code pair: one returns a template stream, the
 * other an info string.
 */
using System.IO;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.Units;

namespace MeldaZa.Products.Mats.Storage.API
{
    public interface ITemplatesLoader
    {
        Stream GetTemplate(UnitSystem unitSystem, DesignCodeId designCode);
        string CreateTemplateInfo(UnitSystem unitSystem, DesignCodeId designCode);
    }
}
