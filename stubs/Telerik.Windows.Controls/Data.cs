// Stand-in for Telerik UI for WPF (commercial, not served): the Telerik.Windows.Data namespace,
// which 057's SummaryRailOccupancyPage imports without using a type of it.
namespace Telerik.Windows.Data
{
    /// <summary>Keeps the namespace present; nothing of it is called.</summary>
    internal static class NamespaceDoc
    {
    }
}
