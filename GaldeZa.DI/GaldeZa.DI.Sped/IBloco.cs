/*
 * Extends IBlocoArquivo with its own record list and redeclares AppendBlock with the same
 * signature, so one public method satisfies both interfaces.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sintegra;

namespace GaldeZa.DI.Sped
{
    public interface IBloco : IBlocoArquivo
    {
        IList<IRegistro> Registros { get; set; }

        void AppendBlock(IStringBuilder stringBuilder);
    }
}
