/*
 * A DCTF block extends IBlocoArquivo with its record list and a method to append the whole block.
 */
using GaldeZa.DI.Sped;
using System.Collections.Generic;

namespace GaldeZa.DI.DCTF.Layout
{
    public interface IBlocoDctf : IBlocoArquivo
    {
        IList<IRegistroDctf> Registros { get; set; }
        void AppendBlock(IStringBuilder stringBuilder);
    }
}
