/*
 * Writes the single-field PSS record line. The marker is set again on each Append.
 */
using System.Collections.Generic;

using GaldeZa.DI.Dmed.Repositorio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.Dmed.Layout.Registos
{

    public class RegistroPrestador : RegistroDmed, IRegistroMovimentoDmed
    {
        readonly Alpha _DmedPSS = new Alpha("PSS", 7, false, false);

        public RegistroPrestador()
        {
            AddField(_DmedPSS);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            _DmedPSS.Value = "PSS";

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
