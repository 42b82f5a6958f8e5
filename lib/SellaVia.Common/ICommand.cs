namespace SellaVia.Common
{
    /// <summary>
    /// A command of the framework; usable wherever a WPF command is bound.
    /// </summary>
    public interface ICommand : System.Windows.Input.ICommand
    {
    }
}
