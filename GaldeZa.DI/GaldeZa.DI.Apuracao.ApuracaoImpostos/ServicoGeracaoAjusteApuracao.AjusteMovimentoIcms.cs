/*
 * Builds ICMS adjustment records for one linked adjustment movement, creating one record per group
 * of movements returned by ObterMovimentosICMSAgrupados. Each record's value is the sum of its
 * group's highlighted ICMS, and the combined value of all groups goes back to the caller through
 * the out parameter. Records with a non-zero value are added to the store's adjustment list and
 * then saved together in one batch insert.
 */
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.Impostos;
using GaldeZa.Dominio.AjusteApuracaoMov;
using GaldeZa.Dominio.EntidadeMov;
using GaldeZa.Dominio.Modelo;
using GaldeZa.Dominio.Servicos;
using GaldeZa.Dominio.Validacao;
using TaxOne.Infra;
using TaxOne.Infra.AjusteApuracaoMov;
using TaxOne.Infra.EntidadeRep;
using TaxOne.Infra.ImpostoRep;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoGeracaoAjusteApuracao
    {

        private void GerarAjusteApuracaoMovimentoICMS(IApuracaoStore apuracaoStore,
                                               MovimentoAjusteVinculado movimentoAjusteVinculado,
                                               out decimal valorajusteicms,
                                               string codigoSefaz)
        {
            // The out parameter starts at zero and grows by each group's value.
            valorajusteicms = 0;
            var ajustesApuracaoMov = new List<AjusteApuracaoMovimento>();
            var movimentosclassificados = ObterMovimentosICMSAgrupados(apuracaoStore, movimentoAjusteVinculado);
            foreach (var movimentosGroup in movimentosclassificados)
            {
                var ajusteApuracaoMov = new AjusteApuracaoMovimento
                {
                    Entidade = apuracaoStore.EntidadeId,
                    PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId,
                    Imposto = apuracaoStore.ImpostoId,
                    UF = apuracaoStore.Estabelecimento.UF,
                    OrigemMovimentoAjuste = true,
                    CodigoAjusteSefaz = codigoSefaz,
                    TipoImposto = (int)TipoImpostoEnum.ICMS,
                    AjusteApuracao = movimentoAjusteVinculado.CodAjusteId.ToString()
                };

                // When movements are not grouped, each record points to a single document and, if
                // DestacarItem is set, to its item; grouped records leave these fields unset.
                if (!movimentoAjusteVinculado.Agrupa)
                {
                    ajusteApuracaoMov.ObjType = movimentosGroup.Key.ObjType;
                    ajusteApuracaoMov.DocEntry = movimentosGroup.Key.DocEntry;
                    ajusteApuracaoMov.Serie = movimentosGroup.Key.SeriesStr;
                    ajusteApuracaoMov.SubSerie = movimentosGroup.Key.SubStr;
                    ajusteApuracaoMov.NumeroDocumento = movimentosGroup.Key.Serial.ToString();
                    // The access key comes from the first movement in the group.
                    ajusteApuracaoMov.ChaveAcesso = movimentosGroup.First().ChaveNfe;
                    if (movimentoAjusteVinculado.DestacarItem)
                        ajusteApuracaoMov.Item = movimentosGroup.Key.ItemCode;
                }

                ajusteApuracaoMov.DataDocumento = movimentosGroup.Key.DocLanc;
                ajusteApuracaoMov.NumeroDeclaracao = movimentoAjusteVinculado.NumeroDeclaracao;
                // For example, Complemento "Ref" with document number 123 gives "Ref 123"; for
                // grouped records NumeroDocumento is unset, so only a trailing space is added.
                ajusteApuracaoMov.Complemento = movimentoAjusteVinculado.InformarNotaNaObservacao == true
                    ? movimentoAjusteVinculado.Complemento + " " + ajusteApuracaoMov.NumeroDocumento
                    : movimentoAjusteVinculado.Complemento;
                // For example, a group with values 10.50 and -2.50 gives 8.00.
                ajusteApuracaoMov.Valor = movimentosGroup.Sum(c => c.ValorIcmsDestacado);
                valorajusteicms += ajusteApuracaoMov.Valor;

                // A zero-sum group still counts toward the total, but it is neither stored nor
                // saved.
                if (ajusteApuracaoMov.Valor != 0)
                {
                    ajustesApuracaoMov.Add(ajusteApuracaoMov);
                    apuracaoStore.AjusteDaApuracaoMov.Add(ajusteApuracaoMov);
                }
            }
            // The batch insert runs even when no record was kept.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(ajustesApuracaoMov.ToArray());
        }
    }
}
