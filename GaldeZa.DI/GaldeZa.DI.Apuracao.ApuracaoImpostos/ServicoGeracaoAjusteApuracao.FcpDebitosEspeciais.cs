/*
 * Builds FCP ICMS adjustment movements and the special-debits period detail for one tax assessment
 * held in an IApuracaoStore. GerarAjusteApuracaoMovimentoFCPICMS groups the movements linked to an
 * adjustment and turns each group into an AjusteApuracaoMovimento. Groups with a nonzero value are
 * added to the store's AjusteDaApuracaoMov and saved in one batch, and the method returns the
 * summed value. GerarApuracaoPeriodoDetalheDebitosEspeciais takes a supplied positive value, or
 * else totals the stored special-debit adjustments. It then adds a period detail when that total
 * is positive. Entity, period, tax and date range all come from the shared store.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using GaldeZa.DI.Apuracao.ApuracaoRelatorio;
using GaldeZa.DI.Apuracao.ApuracaoRelatorio.Interface;
using GaldeZa.DI.Apuracao.Interface;
using GaldeZa.DI.ConstrutorAjustesApuracao;
using GaldeZa.DI.Contabil.Calculos;
using GaldeZa.DI.Flow.OFS;
using GaldeZa.DI.Flow.Spec;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Impostos.Calculos;
using GaldeZa.DI.Interface;
using GaldeZa.DI.NFeECTe;
using GaldeZa.DI.Sped;
using GaldeZa.Dominio.AjusteApuracaoApp.Interfaces;
using GaldeZa.Dominio.AjusteApuracaoMov;
using GaldeZa.Dominio.ApuracaoRelatorioOperacoes;
using GaldeZa.Dominio.Comum;
using GaldeZa.Dominio.Enum;
using GaldeZa.Dominio.Helpers;
using GaldeZa.Dominio.NFeECT;
using TaxOne.Infra.AjusteApuracao;
using TaxOne.Infra.AjusteApuracaoAmparo;
using TaxOne.Infra.AjusteApuracaoMatriz;
using TaxOne.Infra.AjusteApuracaoMatrizApuracao;
using TaxOne.Infra.AjusteApuracaoMov;
using TaxOne.Infra.ApuracaoRelatorioOperacoes;
using TaxOne.Infra.Comum;
using TaxOne.Infra.Entidade;
using TaxOne.Infra.ImpostoCFOP;
using TaxOne.Infra.NFeECT;
using TaxOne.Infra.NFeXML;
using TaxOne.Infra.OFS;
using TaxOne.Infra.ProdutoProduto;
using TaxOne.Tipos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoGeracaoAjusteApuracao
    {
        /// <summary>
        /// The out value is the sum over every group. Zero-valued groups add nothing, so it equals
        /// the total of the saved movements.
        /// </summary>
        private void GerarAjusteApuracaoMovimentoFCPICMS(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado, out decimal valorajustefcp, string codigoSefaz)
        {
            var listaMovAgrupada = ObterMovimentosFCPICMSAgrupados(apuracaoStore, movimentoAjusteVinculado);

            var list = new List<AjusteApuracaoMovimento>();

            valorajustefcp = 0;
            foreach (var movimento in listaMovAgrupada)
            {
                var ajusteApuracaoMovimento = new AjusteApuracaoMovimento
                {
                    Entidade = apuracaoStore.EntidadeId,
                    PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId,
                    Imposto = apuracaoStore.ImpostoId,
                    UF = apuracaoStore.Estabelecimento.UF,
                    OrigemMovimentoAjuste = true,
                    AjusteApuracao = movimentoAjusteVinculado.CodAjusteId.ToString(),
                    ObjType = movimento.Key.ObjType,
                    DocEntry = movimento.Key.DocEntry,
                    DataDocumento = movimento.Key.DocLanc,
                    CodigoAjusteSefaz = codigoSefaz,                    
                    TipoImposto = 1,
                    Serie = movimento.Key.SeriesStr,
                    SubSerie = movimento.Key.SubStr,
                    NumeroDocumento = movimento.Key.Serial.ToString(),
                    ChaveAcesso = movimento.First().ChaveNfe,
                    NumeroDeclaracao = movimentoAjusteVinculado.NumeroDeclaracao
                };

                // With InformarNotaNaObservacao set, the document number follows the complement
                // after one space. For example, complement "Ajuste" and number 123 give "Ajuste
                // 123".
                ajusteApuracaoMovimento.Complemento = movimentoAjusteVinculado.InformarNotaNaObservacao ? $"{movimentoAjusteVinculado.Complemento} {ajusteApuracaoMovimento.NumeroDocumento}" : movimentoAjusteVinculado.Complemento;

                if (movimentoAjusteVinculado.DestacarItem)
                    ajusteApuracaoMovimento.Item = movimento.Key.ItemCode;

                // A group's value is the sum of ValorFcpIcms over its rows. Document fields come
                // from the group key, and the access key comes from the first row.
                ajusteApuracaoMovimento.Valor = movimento.Sum(c => c.ValorFcpIcms);

                valorajustefcp = valorajustefcp + ajusteApuracaoMovimento.Valor;
                // Only zero is filtered out, so negative group values are kept and saved.
                if(ajusteApuracaoMovimento.Valor != 0)
                {
                    list.Add(ajusteApuracaoMovimento);
                    apuracaoStore.AjusteDaApuracaoMov.Add(ajusteApuracaoMovimento);
                }
            }
                       
            // The list holds only the movements also added to the store, so the store and the
            // batch insert stay in step.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(list.ToArray());
        }

        private void GerarApuracaoPeriodoDetalheDebitosEspeciais(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado, decimal valorajuste = 0)
        {
            var valorTotalAjusteApuracado = default(decimal);

            // A positive valorajuste is used as is, and the store is left unchanged. Zero or a
            // negative value falls back to the query, and only that path updates ValorAJusteFCP.
            // For example, 150 adds a detail of 150, while 0 stores the queried total and adds a
            // detail only if that total exceeds zero.
            if (valorajuste > 0)
                valorTotalAjusteApuracado = valorajuste;
            else
            {
                valorTotalAjusteApuracado = ObterTotalAjustesApuracaoPorGrupoECodigoAjuste(Consts.DebitoEspeciais, movimentoAjusteVinculado, apuracaoStore);
                apuracaoStore.ValorAJusteFCP = valorTotalAjusteApuracado;
            }

            if (valorTotalAjusteApuracado > 0)
            {
                AdicionarApuracaoPeriodoDetalhe(apuracaoStore, movimentoAjusteVinculado, valorTotalAjusteApuracado);
            }
        }

        public decimal ObterTotalAjustesApuracaoPorGrupo(string Grupo, IApuracaoStore apuracaoStore)
        {
            // Cross-joins movements, taxes and adjustments, keeping movements of the store's
            // entity and tax whose adjustment is in Grupo. Document dates must fall between
            // DataInicio and DataFinal, both inclusive. No matches give 0.
            return (from a in apuracaoStore.AjusteDaApuracaoMov
                    from i in apuracaoStore.Impostos
                    from aj in apuracaoStore.AjusteDaApuracao
                    where a.Imposto == i.ID &&
                          a.Entidade == apuracaoStore.EntidadeId &&
                          i.ID == apuracaoStore.ImpostoId &&
                          aj.ID == a.AjusteApuracao &&
                          aj.Grupo == Grupo &&
                          a.DataDocumento >= apuracaoStore.DataInicio &&
                          a.DataDocumento <= apuracaoStore.DataFinal
                    select new { a.Valor }).Sum(c => c.Valor);
        }
    }
}
