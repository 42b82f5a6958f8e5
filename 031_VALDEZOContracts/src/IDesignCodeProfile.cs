/*
 * A profile bound to one design code, extending IProfile with that EDesignCode.
 */
namespace VALDEZO.Contracts
{
    public interface IDesignCodeProfile : IProfile
    {
        EDesignCode DesignCode { get; }
    }
}
