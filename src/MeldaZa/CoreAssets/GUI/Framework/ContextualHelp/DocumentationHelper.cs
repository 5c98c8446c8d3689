/*
 * Resolves contextual help identifiers for a UI element and builds debug menu items and a ribbon
 * group for working with those identifiers. GetHelpInfo reads the element's own help ID and then
 * tries up to three lookups in turn for a parent help ID, stopping at the first that gives a
 * value. The two debug builders wrap the same two discovery service actions in commands from the
 * supplied factory. One returns them as context menu items, the other as ribbon buttons.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.GUI.DesktopControls.Menu;
using MeldaZa.CoreAssets.GUI.DesktopControls.Ribbon;
using MeldaZa.CoreAssets.GUI.SharedResources.Icons.Ribbon;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;

namespace MeldaZa.CoreAssets.GUI.Framework.ContextualHelp
{
    /// <summary>
    ///   Provides an easy way to retrieve contextual help info from an element
    /// </summary>
    public static class DocumentationHelper
    {
        /// <summary>
        ///   Returns the contextual help info for the specified element
        /// </summary>
        public static ElementHelpInfo GetHelpInfo(DependencyObject element)
        {
            ValidationHelper.IsNotNull(element, nameof(element), Component.GUIFramework, "{66C22985-D1DD-499F-B82E-D550B793BC86}");

            var elementHelpInfo = new ElementHelpInfo();
            // The element's own help ID is taken as is, and only the parent ID has fallbacks.
            elementHelpInfo.HelpID = DesktopControls.ContextualHelp.GetHelpID(element);

            // First choice: an explicitly set parent element, whose help ID becomes ParentHelpID.
            var parentElement = DesktopControls.ContextualHelp.GetParentElement(element);

            if (parentElement != null)
            {
                elementHelpInfo.ParentHelpID = DesktopControls.ContextualHelp.GetHelpID(parentElement);
            }

            // Second choice, reached only when the first gave no parent ID: a parent type set on
            // the element, matched against the element's ancestors.
            if (elementHelpInfo.ParentHelpID == null)
            {
                var parentHelpType = DesktopControls.ContextualHelp.GetParentElementType(element);

                if (parentHelpType != null)
                {
                    // Takes the first ancestor of that type in the order GetParents yields them.
                    // If none matches, ParentHelpID stays null.
                    parentElement = element.GetParents().FirstOrDefault(item => parentHelpType.IsInstanceOfType(item));

                    if (parentElement != null)
                    {
                        elementHelpInfo.ParentHelpID = DesktopControls.ContextualHelp.GetHelpID(parentElement);
                    }
                }
            }

            // Last choice is GetHelpIDTree on the element itself. It is also used when an explicit
            // parent exists but has no help ID of its own.
            if (elementHelpInfo.ParentHelpID == null)
            {
                elementHelpInfo.ParentHelpID = DesktopControls.ContextualHelp.GetHelpIDTree(element);
            }

            return elementHelpInfo;
        }

        /// <summary>
        ///   Creates context menu items needed for debugging help identifiers
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "MeldaZa.CoreAssets.GUI.DesktopControls.Menu.MenuItem.set_Text(System.String)")]
        public static IList<MenuItem> CreateDebugMenuItems(IHelpIdentifiersDiscoveryService helpIdentifiersDiscoveryService, ICommandFactory commandFactory)
        {
            // Both dependencies are checked before any item is built, each with its own identifier
            // string.
            ValidationHelper.IsNotNull(helpIdentifiersDiscoveryService, nameof(helpIdentifiersDiscoveryService), Component.GUIFramework, "{D4CB820E-A291-48CC-B9F7-FA0521E7048F}");
            ValidationHelper.IsNotNull(commandFactory, nameof(commandFactory), Component.GUIFramework, "{683B3AF2-202E-42A1-B14F-7EB56382FCB0}");

            return new List<MenuItem>()
            {
                new MenuItem()
                {
                    // The separator comes first, so the two debug commands form their own group
                    // after any preceding items.
                    IsSeparator = true
                },
                new MenuItem()
                {
                    Text = "Copy help identifiers to clipboard",
                    Command = commandFactory.Create(() => helpIdentifiersDiscoveryService.CopyIdentifiersToClipboard())
                },
                new MenuItem()
                {
                    Text = "Verify help file and copy missing identifiers",
                    Command = commandFactory.Create(helpIdentifiersDiscoveryService.OpenFileAndVerifyIdentifiers)
                }
            };
        }

        /// <summary>
        ///   Creates ribbon buttons needed for debugging help identifiers
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "MeldaZa.CoreAssets.GUI.DesktopControls.Ribbon.RibbonGroup.#ctor(System.String)")]
        public static RibbonGroup CreateDebugRibbonButtons(IHelpIdentifiersDiscoveryService helpIdentifiersDiscoveryService, ICommandFactory commandFactory)
        {
            ValidationHelper.IsNotNull(helpIdentifiersDiscoveryService, nameof(helpIdentifiersDiscoveryService), Component.GUIFramework, "{9A49FF2D-125E-4D14-A5CE-C58D72791EAF}");
            ValidationHelper.IsNotNull(commandFactory, nameof(commandFactory), Component.GUIFramework, "{5ED3334E-6F78-4544-A544-50720AF9CE7D}");

            // Holds the same two actions as the menu items, without a separator. Each button uses
            // the blank ribbon icon and the fixed constructor arguments shown.
            return new RibbonGroup("[Internal] Help Identifiers")
            {
                Buttons =
                {
                    new RibbonButton(RibbonIcons.Blank, "Copy IDs", true,
                        commandFactory.Create(() => helpIdentifiersDiscoveryService.CopyIdentifiersToClipboard()),
                        null, true),
                    new RibbonButton(RibbonIcons.Blank, "Verify help file", true,
                        commandFactory.Create(helpIdentifiersDiscoveryService.OpenFileAndVerifyIdentifiers),
                        null, true)
                }
            };
        }
    }

    /// <summary>
    ///   Encapsulates contextual help info about an element
    /// </summary>
    public sealed class ElementHelpInfo
    {
        /// <summary>
        /// Help identifier read directly from the element itself.
        /// </summary>
        public HelpID HelpID { get; set; }

        /// <summary>
        /// Parent context identifier, set by the first of GetHelpInfo's lookups that gives a
        /// non-null value. It stays null if the last lookup also gives none.
        /// </summary>
        public HelpID ParentHelpID { get; set; }
    }
}
