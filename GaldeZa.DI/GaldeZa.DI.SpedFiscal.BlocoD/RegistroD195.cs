/*
 * Writes D195 observation lines for a parent's movements in two passes. The first pass looks up
 * adjustment groups in the fiscal store for each document (ObjType plus DocEntry), writes one line
 * per group and hands that group's adjustments to the child registers. The second pass writes
 * lines for observation codes carried on the movements, found by code in
 * InformacoesLancamentoFiscais. Both passes reuse the same two field objects, setting them before
 * each AppendLine, so a line holds only the values set just before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.SpedFiscal.Utils;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD195 : Registro, IRegistroMovimentoPai, IRegistroMovimentoFilho
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _codObs = new Alpha("COD_OBS", 6, false);
        private readonly Alpha _texto = new Alpha("TXT_COMPL", 255, false);

        private ILog log = LogFactory.GetLog<RegistroD195>();
        public RegistroD195(IFiscalStore fiscalStore) : base("D195")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        void AddFields()
        {
            AddField(_codObs);
            AddField(_texto);
        }
        /// <summary>
        /// The adjustment-based lines always come before the observation-code lines. Only this
        /// overload produces output.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            EscreverLinhaApartirDoAjusteApuracao(stringBuilder, movimentos);
            EscreverLinhaApartirObservacoesMovimento(stringBuilder, movimentos);
        }


        private void EscreverLinhaApartirDoAjusteApuracao(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Each distinct ObjType and DocEntry pair is queried once, however many movement lines
            // the document has.
            foreach (var docMovimento in movimentos.GroupBy(c => new { c.ObjType, c.DocEntry }))
            {
                log.Debug($"Inicio da Consulta de [{docMovimento.Key.DocEntry}]");
                ProgressoUtilsSingleton.Instance.ReportarProgresso("Arquivo Magético", $"Inicio da Consulta de [{docMovimento.Key.DocEntry}]", 0, 0);
                IEnumerable<IGrouping<string, GaldeZa.DI.ApuracaoAjustes.AjusteApuracaoMovimento>> ajustesApuracaoMovimentoAgrupados;
                // The lookup key is ObjType and DocEntry joined with no separator; for example,
                // "13" and 5 give "135". A missing key leaves the variable null, so the check
                // below skips that document.
                _fiscalStore.AjusteDaApuracaoMovAgrupado.TryGetValue($"{docMovimento.Key.ObjType}{docMovimento.Key.DocEntry}", out ajustesApuracaoMovimentoAgrupados);

                if (ajustesApuracaoMovimentoAgrupados != null)
                {
                    log.Debug($"Fim da Consulta de [{docMovimento.Key.DocEntry}]");
                    ProgressoUtilsSingleton.Instance.ReportarProgresso("Arquivo Magético", $"Fim da Consulta de [{docMovimento.Key.DocEntry}]", 0, 0);

                    foreach (var grupoDeAjustes in ajustesApuracaoMovimentoAgrupados)
                    {
                        _codObs.Value = grupoDeAjustes.Key;
                        // Max over strings takes the greatest complement under the default string
                        // ordering; between "A" and "B" it takes "B".
                        _texto.Value = grupoDeAjustes.Max(x => x.Complemento);
                        AppendLine(stringBuilder);
                        // The line is written before its children, so the child lines follow their
                        // D195 line in the output.
                        AppendFilhos(stringBuilder, grupoDeAjustes.ToArray());
                    }
                }
            }
        }

        private void EscreverLinhaApartirObservacoesMovimento(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Movements without a single observation code are dropped. Grouping by code and
            // DocEntry writes each code once per document. A code that is not found in
            // InformacoesLancamentoFiscais writes nothing.
            foreach (var movimento in movimentos.Where(c => !string.IsNullOrEmpty(c.CodObservacaoLancamentoFiscal)).GroupBy(c => new { c.CodObservacaoLancamentoFiscal, c.DocEntry }))
            {
                var obsLancamentoFiscal = _fiscalStore.InformacoesLancamentoFiscais.FirstOrDefault(c => c.Codigo.Equals(movimento.Key.CodObservacaoLancamentoFiscal));

                if (obsLancamentoFiscal != null)
                {
                    _codObs.Value = obsLancamentoFiscal.Codigo;
                    _texto.Value = obsLancamentoFiscal.Texto;
                    AppendLine(stringBuilder);

                }
            }

            // Only the first movement's code list is used for each group.
            foreach (var movimento in movimentos.Where(c => c.CodigosObservacaoLancamentoFiscal.Any()).GroupBy(c => new { c.CodObservacaoLancamentoFiscal, c.DocEntry }))
            {
                var observacoes = movimento.FirstOrDefault()?.CodigosObservacaoLancamentoFiscal ?? new List<string>();

                foreach (var codigoObservacao in observacoes)
                {
                    var informacaoLancaamentoFiscal = _fiscalStore.InformacoesLancamentoFiscais.FirstOrDefault(c => c.Codigo.Equals(codigoObservacao));

                    if (informacaoLancaamentoFiscal != null)
                    {
                        _codObs.Value = informacaoLancaamentoFiscal.Codigo;
                        _texto.Value = informacaoLancaamentoFiscal.Texto;
                        AppendLine(stringBuilder);

                    }
                }
            }

        }

        /// <summary>
        /// Does nothing. Output comes from the list-based Append.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
