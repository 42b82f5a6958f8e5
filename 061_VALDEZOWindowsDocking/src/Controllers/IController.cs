/*
 * Defines a two-method contract, Start and Stop, taking no arguments.
 */
namespace VALDEZO.Windows.Docking.Controllers
{
    public interface IController
    {
        void Start();
        void Stop();
    }
}
