/*
 * Reads design codes and their concretes from database tables. createDesignCodes builds one
 * DesignCode per row and then runs a separate concrete query for each code. Concretes are filtered
 * by their IsEnabled column and sorted by name length, then by name. They are returned read-only,
 * and the concrete class is chosen by design code.
 */
using VALDEZO.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Project
{
    internal class DesignCodeFactory : IDesignCodeFactory
    {
        public IReadOnlyConcreteCollection createConcretes(IDataBaseConnection connection, EDesignCode designCode)
        {
            IList<IConcrete> concretes = new List<IConcrete>();
            var table = connection.readDataTable(connection.getConcreteQuery(designCode), "concretes");
            if (table != null)
            {
                foreach (System.Data.DataRow row in table.Rows)
                {
                    // The direct bool cast throws InvalidCastException if the column holds DBNull
                    // or a non-bool value.
                    if ((bool)row["IsEnabled"])
                        concretes.Add(createConcrete(row, designCode));
                }
            }

            // Sorting by length first keeps numeric grades in order, so "C100", "C20" and "C8"
            // become "C8", "C20", "C100".
            concretes = concretes.OrderBy(n => n.Name.Length).ThenBy(n => n.Name).ToList();
            return new ReadOnlyConcreteCollection(concretes);
        }

        public IEnumerable<IDesignCode> createDesignCodes(IDataBaseConnection connection)
        {
            List<IDesignCode> codes = new List<IDesignCode>();
            var table = connection.readDataTable(connection.getDesignCodeQuery(), "designCodes");
            if (table != null)
            {
                foreach (System.Data.DataRow row in table.Rows)
                {
                    var designCode = createDesignCode(connection, row);
                    if (designCode != null)
                    {
                        codes.Add(designCode);
                    }
                }
            }
            return codes.AsReadOnly();
        }

        private IDesignCode createDesignCode(IDataBaseConnection connection, System.Data.DataRow row)
        {
            // The unboxing casts need exact column types: ID and CountryCode must hold int and
            // Enabled must hold bool, or the cast throws. Disabled design codes are still returned
            // and only carry their flag.
            DesignCode code = new DesignCode(
                (EDesignCode)row["ID"],
                row["Description"].ToString(),
                (int)row["CountryCode"],
                row["MainLinearUnit"].ToString(),
                row["MainPointLoadUnit"].ToString(),
                row["DefaultConcrete"].ToString(),
                (bool)row["Enabled"]);
            // Each design code runs its own concrete query, so N codes cause N extra reads.
            code.Concretes = createConcretes(connection, code.ID);
            return code;
        }

        private IConcrete createConcrete(System.Data.DataRow row, EDesignCode designCode)
        {
            IConcrete concrete;
            // Only ETACN uses ConcreteCN, and every other code uses Concrete with the same four
            // columns.
            if (designCode == EDesignCode.ETACN)
            {
                concrete = new ConcreteCN(row["Description"].ToString(), (double)row["EModul"], (double)row["FckCyl"], (double)row["FckCube"]);
            }
            else
            {
                concrete = new Concrete(row["Description"].ToString(), (double)row["EModul"], (double)row["FckCyl"], (double)row["FckCube"]);
            }
            return concrete;
        }
    }
}
