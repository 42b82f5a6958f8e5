/*
 * Builds the design codes, and the concretes of one design code, from an IDataBaseConnection.
 * IFactoryService offers the same two calls without the connection argument.
 */
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    public interface IDesignCodeFactory
    {
        IEnumerable<IDesignCode> createDesignCodes(IDataBaseConnection connection);
        IReadOnlyConcreteCollection createConcretes(IDataBaseConnection connection, EDesignCode designCode);
    }
}
