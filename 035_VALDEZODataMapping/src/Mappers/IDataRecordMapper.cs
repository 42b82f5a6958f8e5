using System.Data;

namespace VALDEZO.Data.Mapping.Mappers
{
    /// <summary>
    ///  Create a custom <see cref="IDataRecordMapper{EntityType}"/> to map one or multiple <see cref="IDataRecord"/> to a <typeparamref name="EntityType"/>.
    ///  Each tuple of <see cref="IDataRecord"/> values returned by the database is a single instance.
    /// </summary>
    /// <typeparam name="EntityType">The object type of the mapped object.</typeparam>
    public interface IDataRecordMapper<EntityType>
    {
        /// <summary>
        /// Custom implement the <see cref="Map(IDataRecord)"/> function to map a <see cref="IDataRecord"/> to an object.
        /// </summary>
        /// <param name="record">Record containing the data.</param>
        /// <returns>Return a the mapped <typeparamref name="EntityType"/> object.</returns>
        EntityType Map(IDataRecord record);
    }
}
