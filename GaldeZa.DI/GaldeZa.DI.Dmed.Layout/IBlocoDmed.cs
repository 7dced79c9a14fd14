/*
 * DMED counterpart of IBlocoDirf: an IBlocoArquivo with a settable record list and AppendBlock.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Dmed.Layout
{
    public interface IBlocoDmed:IBlocoArquivo
    {
        IList<IRegistroDmed> Registros { get; set; }
        void AppendBlock(IStringBuilder stringBuilder);
    }
}
