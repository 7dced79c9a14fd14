/*
 * File block for the SP GIA that holds the SP record tree.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaSP
{
    public interface IBlocoGia : IBlocoArquivo
    {
        IList<IRegistroGia> Registros { get; set; }
    }
}
