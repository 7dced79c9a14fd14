/*
 * Writes D697 lines, one for each state among the outgoing movements that carry other-UF ICMS.
 * Each line gives that state's summed other-UF base and ICMS. The three fields are registered once
 * and overwritten for each state before AppendLine. If no movement qualifies, nothing is written.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD697 : Registro, IRegistroMovimentoFilho
    {
        private readonly Alpha _uf = new Alpha("UF", 2, false);
        private readonly Numerico _baseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico _icms = new Numerico("VL_ICMS", 18, false, false, 2);

        public RegistroD697()
            : base("D697")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_uf);
            AddField(_baseIcms);
            AddField(_icms);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Only movements with ValorIcmsOutraUF above zero count. A state whose movements all
            // have zero or negative amounts gets no line.
            var movimentosAgrupados = movimentos.SomenteSaidas().Where(c => c.ValorIcmsOutraUF > 0).GroupBy(c => new { c.Estado });

            foreach (var grouping in movimentosAgrupados)
            {
                _uf.Value = grouping.Key.Estado;
                _baseIcms.Value = grouping.Sum(c => c.BaseIcmsOutraUF);
                _icms.Value = grouping.Sum(c => c.ValorIcmsOutraUF);
                AppendLine(stringBuilder);
            }
        }
    }
}
