/*
 * Registers the CashOne import source. Each read of All builds a new list holding a single
 * CashOneMovImport.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.DataImport
{
    public class CashOneData : IData
    {
        public string Name
        {
            get
            {
                return "CashOne";
            }
        }

        public List<IImport> All
        {
            get
            {
                return new List<IImport>
                {
                    new CashOneMovImport()
                };
            }
        }
    }
}
