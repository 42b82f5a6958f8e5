/*
 * Wraps an IDataReader in a typed enumerator, pairing it with the one IDataRecordMapper
 * implementation that reflection finds in the mapper interface's assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using VALDEZO.Data.Mapping.Enumerators;
using System.Reflection;
using VALDEZO.Data.Mapping.Mappers;

namespace VALDEZO.Data
{
    internal class RepositoryEnumeratorFactory
    {
        public IEnumerator<EntityType> CreateEnumerator<EntityType>(IDataReader reader)
        {
            return new DataReaderEnumeratorBase<EntityType>(reader, getDataRecordMapper<EntityType>());
        }


        protected IDataRecordMapper<EntityType> getDataRecordMapper<EntityType>()
        {
            Type interfaceType = typeof(IDataRecordMapper<EntityType>);

            // Single throws unless exactly one type there implements the mapper interface; every
            // call rescans the assembly and creates a new mapper.
            return (from type in interfaceType.Assembly.GetTypes()
                    where interfaceType.IsAssignableFrom(type)
                    select (IDataRecordMapper<EntityType>)Activator.CreateInstance(type)).Single();


        }

    }
}
