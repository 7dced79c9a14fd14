/*
 * Chooses the import groups for the current connection: two groups when Connection.Instance.IsHana
 * is set, four otherwise.
 */
using System.Collections.Generic;


namespace GaldeZa.DI.DataImport
{
    using Obberel.DI;

    public class ImportService
    {
        public List<IData> GetData()
        {
            // Builds a new list and new group objects on every call.
            return Connection.Instance.IsHana ? new List<IData>()
            {
                new SkillData(),
                new AglData()
            }
                : new List<IData>()
            {
                new SkillData(),
                new CashOneData(),
                new AglData(),
                new MasterMaqData()
            };
        }
    }
}
