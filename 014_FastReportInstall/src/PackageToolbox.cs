/*
 * Registers a Visual Studio package that puts the toolbox items from the assembly containing
 * Report into a "FastReport.Net" toolbox tab. The constructor hooks the package's toolbox events:
 * on first initialization the items are added, and on upgrade they are removed and then added
 * again.
 */
using Microsoft.VisualStudio.Shell;
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Resources;
using System.Drawing.Design;

namespace FastReport.Install
{
    /// <summary>
    /// Raising the ProvideToolboxItems number makes the shell fire ToolboxUpgraded.
    /// </summary>
    [PackageRegistration(UseManagedResourcesOnly = true), DefaultRegistryRoot("Software\\Microsoft\\VisualStudio\\8.0"), ProvideLoadKey("Standard", "1.0", "FastReport.Net Toolbox Installer", "Example Software Inc.", 1), Guid("192CDEB1-A59A-407b-A2F6-D7D670F3A39A"), ProvideToolboxItems(2)]
    public class PackageToolbox : Package
    {
        private void InstallToolboxItems()
        {
            IToolboxService service = (IToolboxService)GetService(typeof(IToolboxService));
            // Install and remove run this same query, so both act on the same item set.
            ICollection items = ToolboxService.GetToolboxItems(typeof(Report).Assembly, null);
            foreach (ToolboxItem item in items)
            {
                service.AddToolboxItem(item, "FastReport.Net");
            }
        }

        private void RemoveToolboxItems()
        {
            IToolboxService service = (IToolboxService)GetService(typeof(IToolboxService));
            ICollection items = ToolboxService.GetToolboxItems(typeof(Report).Assembly, null);
            foreach (ToolboxItem item in items)
            {
                service.RemoveToolboxItem(item);
            }
        }

        private void PackageToolbox_ToolboxInitialized(object sender, EventArgs e)
        {
            InstallToolboxItems();
        }

        private void PackageToolbox_ToolboxUpgraded(object sender, EventArgs e)
        {
            // Removing first keeps the re-add from leaving duplicate entries.
            RemoveToolboxItems();
            InstallToolboxItems();
        }

        public PackageToolbox()
        {
            this.ToolboxInitialized += new EventHandler(PackageToolbox_ToolboxInitialized);
            this.ToolboxUpgraded += new EventHandler(PackageToolbox_ToolboxUpgraded);
        }
    }
}
