/*
 * Options object passed to IFactoryService.createRails(ICreateRailOptions).
 */
using SellaVia.Data;

namespace VALDEZO.Contracts
{
    public interface ICreateRailOptions
    {
        /// <summary>
        /// Nullable, so besides true and false it has a third, unset state.
        /// </summary>
        bool? ManualHnom { get; set; }

        bool IsProfilOverridden { get; set; }

        string Profil { get; set; }
    }
}
