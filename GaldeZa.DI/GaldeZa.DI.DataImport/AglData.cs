/*
 * Registers the AGL/Tax4All import source. Each read of All builds a new list holding a single
 * AglMovImport.
 */
namespace GaldeZa.DI.DataImport
{
    using System.Collections.Generic;


    public class AglData : IData
    {
        public string Name
        {
            get
            {
                return "AGL/Tax4All";
            }
        }

        public List<IImport> All
        {
            get
            {
                return new List<IImport>
                {
                    new AglMovImport()
                };
            }
        }

    }
}
