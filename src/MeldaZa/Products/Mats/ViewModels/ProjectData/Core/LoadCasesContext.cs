/*
 * Tracks whether load cases were edited and whether the service and ultimate combination panels
 * have been visited since then. MarkAsModified clears both visited flags, so each edit requires
 * both panels to be visited again.
 */
namespace MeldaZa.Products.Mats.ViewModels.ProjectData.Core
{
    internal sealed class LoadCasesContext : ILoadCasesContext
    {
        public bool LoadCasesModified { get; set; }
        public bool ServiceLoadCombinationsVisited { get; set; }
        public bool UltimateLoadCombinationsVisited { get; set; }

        public void Reset()
        {
            this.LoadCasesModified = false;
            this.UltimateLoadCombinationsVisited = false;
            this.ServiceLoadCombinationsVisited = false;
        }

        public void MarkAsModified()
        {
            this.LoadCasesModified = true;
            this.ServiceLoadCombinationsVisited = false;
            this.UltimateLoadCombinationsVisited = false;
        }
    }
}
