/*
 * Internal record contract adding a settable Contador to IRegistroDaiSp's Append.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAI.GeracaoDeArquivo
{
    internal interface IRegistros : IRegistroDaiSp
    {
        int Contador { get; set; }
    }
}
