/*
 * Contract for types that return their index-creation queries as string-to-string dictionary
 * entries.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.TabelasTemporarias
{
    public interface ICreateIndex
    {
        Dictionary<string, string> GetQueryForCreateIndex();
    }
}
