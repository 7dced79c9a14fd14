/*
 * Writes one 1360 line per seal of the pump passed down as the first key, as Registro1350's
 * per-pump loop does; it has no children. Each seal overwrites the two shared fields before its
 * line is appended.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.SpedFiscal1350;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1360 : Registro, IRegistroFilho
    {
        private readonly Alpha _numeroLacre = new Alpha("NUM_LACRE", 20);
        private readonly NumericoData _dataAplicacaoLacre = new NumericoData("DT_APLICACAO", true);

        public Registro1360() : base("1360")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numeroLacre);
            AddField(_dataAplicacaoLacre);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // With an empty key array, or a first key that is not a Bomba1350, the cast yields
            // null and nothing is written.
            var bomba = chaveRegistroSuperior.FirstOrDefault() as Bomba1350;
            if (bomba == null)
                return;

            Append(stringBuilder, bomba.LacreDaBomba1360S);
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // Only a List<LacreDaBomba1360> is accepted. Null, or any other sequence type, writes
            // nothing, and a pump with an empty list writes no lines.
            var lacresDaBomba = registros as List<LacreDaBomba1360>;

            if (lacresDaBomba == null)
                return;

            foreach (var lacreDaBomba in lacresDaBomba)
            {
                _numeroLacre.Value = lacreDaBomba.NumeroDoLacre;
                _dataAplicacaoLacre.Value = lacreDaBomba.DataDaAplicacao;

                AppendLine(stringBuilder);
            }
        }
    }
}
