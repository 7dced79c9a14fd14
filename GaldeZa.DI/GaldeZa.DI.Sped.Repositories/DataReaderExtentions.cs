/*
 * Extension methods that read one column of the current IDataReader row and turn SQL NULL into a
 * fixed fallback. Field<T> looks up the column by name on every call. The typed Field* methods
 * instead take a name-to-ordinal dictionary built once per reader, as QueryOptionmized in
 * DataReaderRepositoryBase builds it, and pass the ordinal they find to the matching typed getter.
 * The reader must already be on a row through Read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TaxOne.Tipos;

namespace GaldeZa.DI.Sped.Repositories
{
    public static class DataReaderExtentions
    {
        /// <summary>
        /// Returns default(T) for NULL, which is 0, false, null or DateTime.MinValue. Otherwise the
        /// boxed value goes through the To&lt;T&gt; conversion from TaxOne.Tipos. GetOrdinal runs
        /// on every call, so each field of each row costs a name lookup.
        /// </summary>
        public static T Field<T>(this IDataReader dataReader, string fieldName)
        {
            int ordinal = dataReader.GetOrdinal(fieldName);
            return dataReader.IsDBNull(ordinal) ? default : dataReader.GetValue(ordinal).To<T>();
        }

        public static string FieldString(this IDataReader dataReader, string fieldName,
            ref Dictionary<string, int> columnOrdinalCached)
        {
            // A name missing from the cache throws a plain Exception that names the column; there
            // is no fallback to GetOrdinal. NULL yields null.
            if (columnOrdinalCached.TryGetValue(fieldName, value: out var ordinalId))
                return  dataReader.IsDBNull(ordinalId) ? null : dataReader.GetString(ordinalId);
            
            throw new Exception($"Não encontrado ordinalId com a coluna [{fieldName}]");
        }

        public static Int64 FieldInt64(this IDataReader dataReader, string fieldName,
            ref Dictionary<string, int> columnOrdinalCached)
        {
            if (columnOrdinalCached.TryGetValue(fieldName, value: out var ordinalId))
                return  dataReader.IsDBNull(ordinalId) ? 0 : dataReader.GetInt64(ordinalId);
            
            throw new Exception($"Não encontrado ordinalId com a coluna [{fieldName}]");
        }
        public static int FieldInt32(this IDataReader dataReader, string fieldName,
            ref Dictionary<string, int> columnOrdinalCached)
        {
            // Unlike the other typed readers, any failure here, including the missing-column
            // exception, is written to the console and then rethrown by the bare throw, which
            // keeps the original stack.
            try
            {
                if (columnOrdinalCached.TryGetValue(fieldName, value: out var ordinalId))
                    return  dataReader.IsDBNull(ordinalId) ? 0 : dataReader.GetInt32(ordinalId);
            
                throw new Exception($"Não encontrado ordinalId com a coluna [{fieldName}]");

            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        public static Int16 FieldInt16(this IDataReader dataReader, string fieldName,
            ref Dictionary<string, int> columnOrdinalCached)
        {
            if (columnOrdinalCached.TryGetValue(fieldName, value: out var ordinalId))
                return  dataReader.IsDBNull(ordinalId) ? (short)0 : dataReader.GetInt16(ordinalId);
            
            throw new Exception($"Não encontrado ordinalId com a coluna [{fieldName}]");
        }
        public static decimal FieldDecimal(this IDataReader dataReader, string fieldName,
            ref Dictionary<string, int> columnOrdinalCached)
        {
            if (columnOrdinalCached.TryGetValue(fieldName, value: out var ordinalId))
                return  dataReader.IsDBNull(ordinalId) ? 0.0m : dataReader.GetDecimal(ordinalId);
            
            throw new Exception($"Não encontrado ordinalId com a coluna [{fieldName}]");
        }
        public static bool FieldBool(this IDataReader dataReader, string fieldName,
            ref Dictionary<string, int> columnOrdinalCached)
        {
            // NULL reads as false, and the && short-circuit keeps GetBoolean from running on a
            // NULL column.
            if (columnOrdinalCached.TryGetValue(fieldName, value: out var ordinalId))
                return  !dataReader.IsDBNull(ordinalId) && dataReader.GetBoolean(ordinalId);
            
            throw new Exception($"Não encontrado ordinalId com a coluna [{fieldName}]");
        }

        /// <summary>
        /// The caller chooses the NULL fallback through defaulValue, which is DateTime.MinValue
        /// when it is omitted.
        /// </summary>
        public static DateTime FieldDateTime(this IDataReader dataReader, string fieldName,
            ref Dictionary<string, int> columnOrdinalCached, DateTime defaulValue = default)
        {
            if (columnOrdinalCached.TryGetValue(fieldName, value: out var ordinalId))
                return  dataReader.IsDBNull(ordinalId) ? defaulValue : dataReader.GetDateTime(ordinalId);

            throw new Exception($"Não encontrado ordinalId com a coluna [{fieldName}]");
        }
    }
}
