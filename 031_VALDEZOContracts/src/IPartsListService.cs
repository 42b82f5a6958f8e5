/*
 * Exposes the current parts list and a Show entry point that takes an untyped parameter.
 */
namespace VALDEZO.Contracts
{
    public interface IPartsListService : IService
    {
        IPartsList PartsList { get; }

        void Show(object parameter);
    }
}
