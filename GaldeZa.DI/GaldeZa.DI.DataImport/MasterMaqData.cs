/*
 * Exposes one import, MasterMaqImport, under the group name MasterMaq, building a new list on each
 * read.
 */
namespace GaldeZa.DI.DataImport
{
    public class MasterMaqData : IData
    {
        public string Name => "MasterMaq";

        public System.Collections.Generic.List<IImport> All => new System.Collections.Generic.List<IImport> { new MasterMaqImport() };
    }
}
