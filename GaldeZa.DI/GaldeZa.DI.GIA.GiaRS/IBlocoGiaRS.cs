/*
 * A file block for the RS GIA that holds RS records; each record can hold child records, so
 * together they form a tree.
 */
using System.Collections.Generic;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaRS
{
    #region | Interface |

    public interface IBlocoGiaRS : IBlocoArquivo
    {
        IList<IRegistroGiaRS> Registros { get; set; }
    }

    #endregion
}
