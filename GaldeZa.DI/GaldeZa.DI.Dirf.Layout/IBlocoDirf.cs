/*
 * A DIRF block: an IBlocoArquivo with a settable record list and an AppendBlock method that writes
 * into an IStringBuilder.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Dirf.Layout
{
    public interface IBlocoDirf : IBlocoArquivo
    {
        IList<IRegistroDirf> Registros { get; set;}
        void AppendBlock(IStringBuilder stringBuilder);
    }
}
