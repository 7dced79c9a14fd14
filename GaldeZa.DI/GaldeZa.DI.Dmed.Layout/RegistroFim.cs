/*
 * Writes the closing record, one field holding the FIMDmed marker. It is set on each Append and
 * written as a single line.
 */
using System.Collections.Generic;

using GaldeZa.DI.Dmed.Repositorio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.Dmed.Layout
{
    public class RegistroFim : RegistroDmed, IRegistroMovimentoDmed
    {
        readonly Alpha _DmedFim = new Alpha("Fim", 7, false, false);

        public RegistroFim()
        {
            AddField(_DmedFim);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            _DmedFim.Value = "FIMDmed";

            AppendLine(stringBuilder);
        }

        /// <summary>
        /// The list is ignored. This overload only satisfies IRegistroMovimentoDmed.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<MovimentoDmed> receitas)
        {
            Append(stringBuilder);
        }
    }
}
