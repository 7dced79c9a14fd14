/*
 * Adds a settable link to the PR GIA store on top of the shared record contract.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaPR
{
    public interface IRegistroGiaPR : IRegistro
    {
        IStoreGiaPR ParametroGiaPR { get; set; }
    }
}
