/*
 * Looks up an anchor profile by id; it is marked obsolete and needed only for the database rework.
 */
using System;

namespace VALDEZO.Contracts
{
    [Obsolete("Interface sollte nicht verwendet werden, da es nur für den Datenbankumbau benötigt wird")]
    public interface IAnchorProfileFilter
    {
        IAnchorProfile FindById(long id);
    }
}
