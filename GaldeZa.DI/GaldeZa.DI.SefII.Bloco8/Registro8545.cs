/*
 * Writes one 8545 line for each movimento in the list, with no grouping or filtering. The benefit
 * code comes from the movimento's CardCode, and both indicators are set to 1.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco8
{
	public class Registro8545 : Sped.Registro, IRegistroMovimentoFilho
    {
        private readonly Alpha _codBeneficiarioFiscal = new Alpha("COD_BF_ICMS", 5, isFixed: false);
        private readonly Numerico _indSubApuracao = new Numerico("IND_AP", 1, isFixed: false, scale: 2);

        private readonly Numerico _indIncentivo =
            new Numerico("IND_ESP", 1, isFixed: false, scale: 2);

        public Registro8545() : base("8545")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codBeneficiarioFiscal);
            AddField(_indSubApuracao);
            AddField(_indIncentivo);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // An empty list writes nothing, and duplicate CardCodes produce duplicate lines.
            foreach (var movimento in movimentos)
            {
                _codBeneficiarioFiscal.Value = movimento.CardCode;
                _indSubApuracao.Value = 1;
                _indIncentivo.Value = 1;

                AppendLine(stringBuilder);
            }
        }
    }
}
