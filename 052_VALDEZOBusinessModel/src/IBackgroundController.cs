/*
 * Contract for starting and stopping some background work through two parameterless calls.
 */
namespace VALDEZO.BusinessModel
{
    public interface IBackgroundController
    {
        void Start();

        void Stop();
    }
}
