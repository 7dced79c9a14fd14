/*
 * Writes one 8535 line per group of movimentos that share item, CFOP, ICMS rate and line number,
 * using only those left after the SomenteNaoCancelados filter. Within each group it sums the ICMS
 * base and the ICMS value. The item code is looked up in the store's Items list by the group's
 * item. The same field objects are reused for every group, so each iteration sets all of them
 * before AppendLine.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.Bloco8
{
	public class Registro8535 : Sped.Registro, IRegistroMovimentoFilho
    {
        private readonly IStoreSef _storeSef;

        private readonly Numerico _numSequencialItemDocFiscal = new Numerico("NUM_ITEM", 1, isFixed: false,
            scale: 2);

        private readonly Alpha _codItem = new Alpha("COD_ITEM", 28, isFixed: false);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, isFixed: true, scale: 0);
        private readonly Numerico _baseIcms = new Numerico("VL_BC_ICMS_I", 1, isFixed: false, scale: 2);
        private readonly Numerico _aliquotaIcms = new Numerico("ALIQ_ICMS", 1, isFixed: false, scale: 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS_I", 1, isFixed: false, scale: 2);
        private readonly Numerico _indSubApuracao = new Numerico("IND_AP", 1, isFixed: false, scale: 2);

        private readonly Numerico _indIncentivo =
            new Numerico("IND_ESP", 1, isFixed: false, scale: 2);

        public Registro8535(IStoreSef storeSef) : base("8535")
        {
            _storeSef = storeSef;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numSequencialItemDocFiscal);
            AddField(_codItem);
            AddField(_cfop);
            AddField(_baseIcms);
            AddField(_aliquotaIcms);
            AddField(_valorIcms);
            AddField(_indSubApuracao);
            AddField(_indIncentivo);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            foreach (var movimento in movimentos.SomenteNaoCancelados().GroupBy(c => new { c.Item, c.Cfop, c.AliqIcms, c.LineNum }))
            {
                // If no stored item matches, a new Item is used instead, so the code field takes
                // that Item's default Codigo rather than throwing.
                var item = _storeSef.Items.FirstOrDefault(c => c.Codigo == movimento.Key.Item) ?? new Item();
                _numSequencialItemDocFiscal.Value = movimento.Key.LineNum;
                _codItem.Value = item.Codigo;
                _cfop.Value = movimento.Key.Cfop;
                // Example: two movimentos in one group with BaseIcms 100 and 50 and ValorIcms 18
                // and 9 give VL_BC_ICMS_I 150 and VL_ICMS_I 27.
                _baseIcms.Value = movimento.Sum(c => c.BaseIcms);
                _aliquotaIcms.Value = movimento.Key.AliqIcms;
                _valorIcms.Value = movimento.Sum(c => c.ValorIcms);
                _indSubApuracao.Value = 1;
                _indIncentivo.Value = 1;

                AppendLine(stringBuilder);
            }
        }
    }
}
