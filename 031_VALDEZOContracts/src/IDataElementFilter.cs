/*
 * Covariant (out T) lookup of one element by a long id.
 */
using SellaVia.Data;

namespace VALDEZO.Contracts
{
    public interface IDataElementFilter<out T>
    {
        T FindById(long id);
    }
}
