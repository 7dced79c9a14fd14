/*
 * Writes D735 lines (COD_OBS, TXT_COMPL) for model 62 movements. Append filters the movements,
 * then writes adjustment lines and then observation lines. Adjustment lines come from the store's
 * apportionment adjustments and are each followed by AppendFilhos. Observation lines come from
 * codes looked up in the store's fiscal information list. Both field objects are shared and
 * overwritten before every AppendLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using TipoImposto = GaldeZa.DI.Impostos.ImpostoTipoEnum;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD735 : Registro, IRegistroMovimentoPai, IRegistroMovimentoFilho
    {
        /// <summary>
        /// Only movements of these models produce D735 lines. Append filters on this list.
        /// </summary>
        private static readonly string[] ModelosRegistroD735 = { "62" };

        private readonly IFiscalStore _fiscalStore;
        /// <summary>
        /// Each emitted line sets both field values just before AppendLine, so no value carries
        /// over between lines.
        /// </summary>
        private readonly Alpha _codObs = new Alpha("COD_OBS", 6, false, false, null);
        private readonly Alpha _texto = new Alpha("TXT_COMPL", 255, false, false, null);

        public RegistroD735(IFiscalStore fiscalStore)
            : base("D735")
        {
            _fiscalStore = fiscalStore;
            // The order of AddField fixes the column order: COD_OBS, then TXT_COMPL.
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codObs);
            AddField(_texto);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var movimentosModelos62 = movimentos.SomenteModelos(ModelosRegistroD735).ToList();
            // The order of these calls sets the output order: adjustment lines first, then
            // observation lines.
            EscreverLinhaApartirDoAjusteApuracao(stringBuilder, movimentosModelos62);
            EscreverLinhaApartirObservacoesMovimento(stringBuilder, movimentosModelos62);
        }

        private void EscreverLinhaApartirObservacoesMovimento(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Grouping by code and DocEntry writes one line per code per document. For example,
            // three movements of document 10 with code "A" yield a single line.
            foreach (var movimento in movimentos.Where(c => !string.IsNullOrEmpty(c.CodObservacaoLancamentoFiscal)).GroupBy(c => new { c.CodObservacaoLancamentoFiscal, c.DocEntry }))
            {
                // A code with no matching entry in the store writes nothing.
                var informacao = _fiscalStore.InformacoesLancamentoFiscais.FirstOrDefault(c => c.Codigo.Equals(movimento.Key.CodObservacaoLancamentoFiscal));
                if (informacao != null)
                {
                    _codObs.Value = informacao.Codigo;
                    _texto.Value = informacao.Texto;
                    AppendLine(stringBuilder);
                }
            }

            // Groups are keyed by the single-code property, and only the first movement's code
            // list in each group is written.
            foreach (var movimento in movimentos.Where(c => c.CodigosObservacaoLancamentoFiscal.Any()).GroupBy(c => new { c.CodObservacaoLancamentoFiscal, c.DocEntry }))
            {
                var movimentoOuNovo = movimento.FirstOrDefault() ?? new Movimento();

                foreach (var codigoObservacao in movimentoOuNovo.CodigosObservacaoLancamentoFiscal)
                {
                    var informacao = _fiscalStore.InformacoesLancamentoFiscais.FirstOrDefault(c => c.Codigo.Equals(codigoObservacao));
                    if (informacao != null)
                    {
                        _codObs.Value = informacao.Codigo;
                        _texto.Value = informacao.Texto;
                        AppendLine(stringBuilder);
                    }
                }
            }
        }




        private void EscreverLinhaApartirDoAjusteApuracao(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // One pass is made per document, identified by ObjType and DocEntry.
            foreach (var movimento in movimentos.GroupBy(c => new { c.ObjType, c.DocEntry }))
            {
                // Keeps this document's adjustments whose tax is ICMS or ICMS_ST, whose UF equals
                // the establishment's UF, and whose Sefaz code is longer than 8 characters.
                var ajusteDaApuracao = _fiscalStore.AjusteDaApuracaoMov.Where(x => x.ObjType == movimento.Key.ObjType && x.DocEntry == movimento.Key.DocEntry)
                .Join(_fiscalStore.Impostos, ajm => ajm.Imposto, i => i.ID, (ajm, i) => new { ajm, i })
                .Where(a => (a.i.Tipo == (int)TipoImposto.ICMS || a.i.Tipo == (int)TipoImposto.ICMS_ST) && a.ajm.UF == _fiscalStore.Estabelecimento.UF && a.ajm.CodigoAjusteSefaz.Length > 8);

                // Writes one line per CodigoComplemento. The text is the greatest Complemento by
                // string comparison, so "ABC" and "ABD" give "ABD".
                foreach (var ajusteCompleto in ajusteDaApuracao.GroupBy(a => a.ajm.CodigoComplemento, v => v.ajm))
                {
                    _codObs.Value = ajusteCompleto.Key;
                    _texto.Value = ajusteCompleto.Max(x => x.Complemento);
                    AppendLine(stringBuilder);

                    // The group's adjustments are passed to AppendFilhos right after their parent
                    // line.
                    AppendFilhos(stringBuilder, ajusteCompleto.ToArray());
                }
            }
        }

        /// <summary>
        /// Only the movement-list overload is supported. Calling this one throws.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new NotSupportedException();
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
