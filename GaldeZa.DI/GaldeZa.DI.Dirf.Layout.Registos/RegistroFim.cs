/*
 * Writes the single FIMDirf line that closes the file. The list of movements is accepted but
 * ignored, so each call writes exactly one line.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Dirf.Layout.Registos
{
    /// <summary>Registro FIMDirf: encerra o arquivo da DIRF.</summary>
    public class RegistroFim : RegistroDirf, IRegistroMovimentoDirf
    {
        private readonly Alpha _registro = new Alpha("FIMDirf", 7, false, false);

        public RegistroFim()
        {
            AddField(_registro);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // The value is set again on every call, right before the line is written.
            _registro.Value = "FIMDirf";
            AppendLine(stringBuilder);
        }

        public void Append(IStringBuilder stringBuilder, List<MovimentoDirf> receitas)
        {
            Append(stringBuilder);
        }

        /// <summary>
        /// This overload writes nothing.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] parametro)
        {
        }
    }
}
