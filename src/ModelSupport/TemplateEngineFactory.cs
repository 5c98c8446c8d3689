/*
 * Builds a TemplateEngine from a template definition. The parser turns the definition into an edit
 * session for the given unit system, design code and language. The session then gets the group and
 * the group's name localized for that language, or null when there is no group. Finally the engine
 * is created over the session with the optional base-model supplier.
 */
#region Using Directives

using System;

using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;
using MeldaZa.CoreAssets.Units;

using OctagonalTemplates;

#endregion

namespace ModelSupport {
    internal static class TemplateEngineFactory {
        public static TemplateEngine Create(TemplateDefinition definition, TemplatesGroup group, UnitSystem unitSystem, DesignCodeId designCode, Func<MainStorageModel> baseModel, String language = "en-US") {
            TemplateParser parser = new TemplateParser();
            TemplateEditSession model = parser.Parse(definition, unitSystem, designCode, language);
            model.TemplatesGroup = group;
            model.GroupName = group != null ? TemplateSerializer.FindMessage(group.Name, language) : null;
            return new TemplateEngine(model, baseModel);
        }
    }
}
