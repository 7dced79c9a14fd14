/*
 * Builds ICMS adjustment movement records while a tax period is being closed, using the store's
 * document movements and its configured adjustment settings. The two grouping methods filter
 * movements, group them per document or per entity and posting date, and sum values per group.
 * Each group becomes a new adjustment record, which is added to the store's AjusteDaApuracaoMov
 * list and saved in one batch through IncluirEmLote. The FCP, additional and deduction methods
 * instead select configurations for the current entity and tax that take effect on or before the
 * period start. They pass each one, with its Sefaz code resolved for the establishment's UF, to
 * _servicoGeracaoAjusteApuracao.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FileHelpers;
using GaldeZa.DI.Apuracao.Ajustes;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Dominio.AjusteApuracaoMov;
using AjusteApuracaoMovimento = GaldeZa.Dominio.AjusteApuracaoMov.AjusteApuracaoMovimento;
using GaldeZa.Dominio.RegistrosEstabelecimento;
using GaldeZa.Dominio.SpedFiscal.Bloco_E.Apuracao;
using GaldeZa.Dominio.SpedFiscal.E100.ApuracaoDoIcms;
using GaldeZa.Sefaz.TabelaAjusteApuracao;
using GaldeZa.Tipos;
using GaldeZa.Dominio.Documentos;
using GaldeZa.DI.Sped.Documentos.Blocos.C.C190;
using GaldeZa.DI.Impostos.Icms;
using System.Data;
using GaldeZa.Dominio.ApuracaoReinf;
using FileHelpers.RunTime;
using GaldeZa.Dominio.Entidade;
using GaldeZa.Dominio.SpedFiscal.H;
using GaldeZa.DI.SpedFiscal.Bloco_H;
using GaldeZa.Dominio.SpedFiscal.G126;
using GaldeZa.DI.Apuracao.ApuracaoImpostos.Icms;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        #region Métodos

        /// <summary>
        /// Creates one adjustment per document and CFOP, or per document, CFOP and item when
        /// DestacarItem is set. Only movements of the ModelosCat66SP models that are not cancelled
        /// and have ICMS outras, isentas, ST shown without ST value, or IPI shown are grouped.
        /// </summary>
        private static void GerarAjustesVinculadoPorCFOPCAT66ICMSOutras(IApuracaoStore _ApuracaoStore, MovimentoAjusteVinculado movVinculado)
        {
            string ufEstabelecimento = _ApuracaoStore.Estabelecimento.UF;

            /* Verifica se existem movimentos que contenham os CFOPs dos ajustes sendo : * 
             -- ValorIcmsOutras > 0 ou ValorIcsmIsentas > 0 ou ValorICMSSTDestacado > 0 sem ValorIcmsSt ou ValorIpiDestacado > 0 */

            var gruposDeMovimentacoes = _ApuracaoStore.Movimentos.SomenteModelos(ModelosCat66SP)
                                        .SomenteNaoCancelados().Where(c => c.ValorIcmsOutras > 0 || c.ValorIcsmIsentas > 0 || (c.ValorICMSSTDestacado > 0 && c.ValorIcmsSt == 0) || c.ValorIpiDestacado > 0)
                                        .OrderBy(c => c.DataEntradaSaida)
                                        .GroupBy(c => movVinculado.DestacarItem ? new
                                        {
                                            c.IndOper,
                                            c.Entidade,
                                            c.DocLanc,
                                            c.ObjType,
                                            c.DocEntry,
                                            c.Model,
                                            c.Serial,
                                            c.ChaveNfe,
                                            c.SeriesStr,
                                            c.SubStr,
                                            c.Cfop,
                                            c.ItemCode,
                                        } : new
                                        {
                                            c.IndOper,
                                            c.Entidade,
                                            c.DocLanc,
                                            c.ObjType,
                                            c.DocEntry,
                                            c.Model,
                                            c.Serial,
                                            c.ChaveNfe,
                                            c.SeriesStr,
                                            c.SubStr,
                                            c.Cfop,
                                            ItemCode = string.Empty
                                        });

            // Deferred projection of every configured CFOP and entity pair, regardless of tax
            // category; each Any call below enumerates ImpostosMovimentoAjuste again.
            var cfopsDoAjuste = _ApuracaoStore.ImpostosMovimentoAjuste.Select(x => new { x.CFOP, x.EntidadeId });
            var grupos = gruposDeMovimentacoes.Where(x => cfopsDoAjuste.Any(a => a.CFOP == x.Key.Cfop && a.EntidadeId == x.Key.Entidade));
            // If any group matches a configured pair, only the matching groups are used; otherwise
            // every group is used. Example: with CFOP 5102 configured for entity 10, groups
            // 5102/10 and 6102/10 reduce to 5102/10 alone, but with no match both stay. Both
            // queries are lazy, so Any and the loop each re-run the grouping.
            var gruposAtivos = grupos.Any() ? grupos : gruposDeMovimentacoes;


            string desc = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, movVinculado.CodAjusteId, ufEstabelecimento);
            // True only when the resolved Sefaz code is longer than 8 characters and the UF is
            // "SP"; the code must be non-null because its Length is read.
            bool incluirCompSubserie = desc.Length > 8 && _ApuracaoStore.Estabelecimento.UF == "SP" ? true : false;

            List<AjusteApuracaoMovimento> ajustesCat666 = new List<AjusteApuracaoMovimento>();
            foreach (var grupo in gruposAtivos)
            {
                // A new record from ObterNovoMovimentoAjusteVinculado, filled below from the group
                // key and the linked configuration.
                AjusteApuracaoMovimento movAjuste = ObterNovoMovimentoAjusteVinculado(_ApuracaoStore);
                movAjuste.CodigoAjusteSefaz = desc;
                movAjuste.DataDocumento = grupo.Key.DocLanc;
                movAjuste.ObjType = grupo.Key.ObjType;
                movAjuste.DocEntry = grupo.Key.DocEntry;
                movAjuste.Serie = grupo.Key.SeriesStr;
                movAjuste.SubSerie = grupo.Key.SubStr;
                movAjuste.NumeroDocumento = grupo.Key.Serial.To<string>();
                movAjuste.ChaveAcesso = grupo.Key.ChaveNfe;
                movAjuste.AjusteApuracao = movVinculado.CodAjusteId;
                var codAju = movVinculado.CodAjusteId.ToString();
                // The GIA code depends only on the adjustment id and UF, so each iteration gets
                // the same value.
                int gia = ObterCodigoGia(_ApuracaoStore, codAju, ufEstabelecimento);
                movAjuste.GIA = gia;
                // Base and rate stay zero for these records; ValorOutros is reset and then
                // replaced by the group's summed ICMS outras.
                movAjuste.ValorOutros = 0M;
                movAjuste.BaseImposto = 0M;
                movAjuste.AliqImposto = 0M;
                movAjuste.ValorOutros = grupo.Sum(c => c.ValorIcmsOutras);
                var outrasDe = grupo.Sum(c => c.ValorContabil) - (grupo.Sum(c => c.BaseIcms) + grupo.Sum(c => c.ValorIcmsOutras) + grupo.Sum(c => c.ValorIcsmIsentas) + grupo.Sum(c => c.ValorICMSSTDestacado));
                movAjuste.Cfop = grupo.Key.Cfop;
                // The CFOP is added to the text, for example "Texto CFOP:5102".
                movAjuste.Complemento = movVinculado.Complemento + " CFOP:" + movAjuste.Cfop;
                // Empty when DestacarItem is false, because the grouping key then uses
                // string.Empty for the item.
                movAjuste.Item = grupo.Key.ItemCode;
                // Cat66Sp only under the SP condition computed above, otherwise Indefinido.
                movAjuste.TipoAjuste = (incluirCompSubserie == true) ? TipoAjusteEnum.Cat66Sp.To<int>() : TipoAjusteEnum.Indefinido.To<int>();
                movAjuste.TipoImposto = 1;
                // AliqImposto is always zero here, so a group is skipped when Valor, as set by
                // ObterNovoMovimentoAjusteVinculado, and summed ICMS outras are both zero. This
                // happens, for example, when a group qualified only through isentas or IPI.
                if (movAjuste.Valor == 0 && movAjuste.ValorOutros == 0 && movAjuste.AliqImposto == 0)
                    continue;


                ajustesCat666.Add(movAjuste);
                // Kept in the store's list as well as the local batch, so later closing steps see
                // the new records.
                _ApuracaoStore.AjusteDaApuracaoMov.Add(movAjuste);
            }

            // Runs once per call, even when no group produced a record and the array is empty.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(ajustesCat666.ToArray());
        }

        /// <summary>
        /// Creates one adjustment per entity and posting date for the DIFAL, DIFAL return,
        /// anticipated ST or anticipated FCP ST category of movVinculado; tipoImposto is stored on
        /// every record.
        /// </summary>
        private void GerarAjusteVinculadoAgrupado(IApuracaoStore _ApuracaoStore, MovimentoAjusteVinculado movVinculado, int tipoImposto)
        {
            // Starts as an empty grouping, so a category that matches none of the branches below
            // produces no records and an empty batch.
            var gruposDeMovimentacoes = new List<Movimento>().GroupBy(c => new { EntidadeId = c.Entidade, DataLancamento = c.DocLanc });

            string ufEstabelecimento = _ApuracaoStore.Estabelecimento.UF;

            // DIFAL uses incoming, non-service movements that have ICMS Dif; a non-zero
            // utilization code also restricts them to that code.
            if (movVinculado.CatImposto == Impostos.TipoImpostoEnum.IcmsDifAliquota.To<int>() && movVinculado.CodigoUtilizacao != 0)
                gruposDeMovimentacoes = _ApuracaoStore.Movimentos.SomenteEntradas().SomenteSemModelos(ModelosDocumentoServico).Where(c => c.ValorICMSDif > 0M && c.Utilizacao == movVinculado.CodigoUtilizacao)
                .GroupBy(c => new { EntidadeId = c.Entidade, DataLancamento = c.DocLanc });

            else if (movVinculado.CatImposto == Impostos.TipoImpostoEnum.IcmsDifAliquota.To<int>())
                gruposDeMovimentacoes = _ApuracaoStore.Movimentos.SomenteEntradas().SomenteSemModelos(ModelosDocumentoServico).Where(c => c.ValorICMSDif > 0M)
                .GroupBy(c => new { EntidadeId = c.Entidade, DataLancamento = c.DocLanc });

            // The DIFAL return category uses the same filters applied to outgoing movements
            // instead of incoming ones.
            if (movVinculado.CatImposto == Impostos.TipoImpostoEnum.IcmsDifAliquotaDevolucao.To<int>() && movVinculado.CodigoUtilizacao != 0)
                gruposDeMovimentacoes = _ApuracaoStore.Movimentos.SomenteSaidas().SomenteSemModelos(ModelosDocumentoServico).Where(c => c.ValorICMSDif > 0M && c.Utilizacao == movVinculado.CodigoUtilizacao)
                .GroupBy(c => new { EntidadeId = c.Entidade, DataLancamento = c.DocLanc });

            else if (movVinculado.CatImposto == Impostos.TipoImpostoEnum.IcmsDifAliquotaDevolucao.To<int>())
                gruposDeMovimentacoes = _ApuracaoStore.Movimentos.SomenteSaidas().SomenteSemModelos(ModelosDocumentoServico).Where(c => c.ValorICMSDif > 0M)
                .GroupBy(c => new { EntidadeId = c.Entidade, DataLancamento = c.DocLanc });

            // Both anticipated categories use incoming, non-service movements with a positive
            // value in the matching field.
            if (movVinculado.CatImposto == Impostos.TipoImpostoEnum.IcmsStAnt.To<int>())
                gruposDeMovimentacoes = _ApuracaoStore.Movimentos.SomenteEntradas().SomenteSemModelos(ModelosDocumentoServico).Where(c => c.ValorICMSStAntecipado > 0M)
                .GroupBy(c => new { EntidadeId = c.Entidade, DataLancamento = c.DocLanc });
            else if (movVinculado.CatImposto == Impostos.TipoImpostoEnum.FCPStAntecipado.To<int>())
                gruposDeMovimentacoes = _ApuracaoStore.Movimentos.SomenteEntradas().SomenteSemModelos(ModelosDocumentoServico).Where(c => c.ValorFCPSTAnt > 0M)
                .GroupBy(c => new { EntidadeId = c.Entidade, DataLancamento = c.DocLanc });

            string desc = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, movVinculado.CodAjusteId, ufEstabelecimento);

            List<AjusteApuracaoMovimento> ajustesgrupo = new List<AjusteApuracaoMovimento>();
            foreach (var grupo in gruposDeMovimentacoes)
            {
                // Repeated for every group with the same arguments.
                var gia = ObterCodigoGia(_ApuracaoStore, movVinculado.CodAjusteId, _ApuracaoStore.Estabelecimento.UF);

                AjusteApuracaoMovimento movAjuste = ObterNovoMovimentoAjusteVinculado(_ApuracaoStore);
                movAjuste.DataDocumento = grupo.Key.DataLancamento;
                // Defaults to the ICMS Dif sum; the checks below replace it with the field that
                // matches the category. Example: for anticipated ST, movements of 30 and 45 on one
                // date give 75.
                movAjuste.Valor = grupo.Sum(c => c.ValorICMSDif);

                if (movVinculado.CatImposto == Impostos.TipoImpostoEnum.IcmsDifAliquota.To<int>())
                    movAjuste.Valor = grupo.Sum(c => c.ValorICMSDif);

                if (movVinculado.CatImposto == Impostos.TipoImpostoEnum.IcmsDifAliquotaDevolucao.To<int>())
                    movAjuste.Valor = grupo.Sum(c => c.ValorICMSDif);

                if (movVinculado.CatImposto == Impostos.TipoImpostoEnum.IcmsStAnt.To<int>())
                    movAjuste.Valor = grupo.Sum(c => c.ValorICMSStAntecipado);

                if (movVinculado.CatImposto == Impostos.TipoImpostoEnum.FCPStAntecipado.To<int>())
                    movAjuste.Valor = grupo.Sum(c => c.ValorFCPSTAnt);

                movAjuste.AjusteApuracao = movVinculado.CodAjusteId;
                movAjuste.Complemento = movVinculado.Complemento;
                movAjuste.NumeroDeclaracao = movVinculado.NumeroDeclaracao;
                movAjuste.CodigoAjusteSefaz = desc;
                movAjuste.TipoImposto = tipoImposto;
                movAjuste.CodigoObrigacao = movVinculado.CodigoObrigacao;
                movAjuste.CodigoReceita = movVinculado.CodigoReceita;
                movAjuste.DiasVencimento = movVinculado.DiasVencimento;
                // Copies the category from the configuration so later steps can tell these records
                // apart.
                movAjuste.CatImposto = movVinculado.CatImposto.To<int>();
                movAjuste.GIA = gia;
                ajustesgrupo.Add(movAjuste);
                _ApuracaoStore.AjusteDaApuracaoMov.Add(movAjuste);
            }
            // Saves all records of this call in one batch.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(ajustesgrupo.ToArray());
        }

        #region Métodos ICMS FCP e ICMS Adicional
        /// <summary>
        /// Every ICMS additional FCP configuration of the current entity and tax that is already in
        /// effect at the period start is used, oldest first. Each one produces its own adjustments
        /// through _servicoGeracaoAjusteApuracao.
        /// </summary>
        private void GerarAjustesICMSAdicionalFCP(IApuracaoStore apuracaoStore)
        {
            var adicionaisFCP = apuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == apuracaoStore.EntidadeId
                        && c.ImpostoId == apuracaoStore.ImpostoId
                        && c.CatImposto == Impostos.TipoImpostoEnum.ICMSAdicionalFCP.To<int>()
                        && (c.DataVigencia <= apuracaoStore.DataInicio)).OrderBy(c => c.DataVigencia).ToList();
            // Returning early gives the same result as an empty loop.
            if (!adicionaisFCP.Any())
            {
                return;
            }

            foreach (var adicionalFCP in adicionaisFCP)
            {
                _servicoGeracaoAjusteApuracao.AdicionarAjustesICMSAdicionalFCP(apuracaoStore, adicionalFCP, ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, adicionalFCP.CodAjusteId, apuracaoStore.Estabelecimento.UF));
            }
        }
        /// <summary>
        /// Same selection as the additional FCP method, but for the ICMS FCP category.
        /// </summary>
        private void GerarAjustesFCPICMS(IApuracaoStore apuracaoStore)
        {
            // Without ToList the query is evaluated once by Any and again by the loop.
            var lstFCPICMS = apuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == apuracaoStore.EntidadeId
                        && c.ImpostoId == apuracaoStore.ImpostoId
                        && c.CatImposto == Impostos.TipoImpostoEnum.ICMSFCombatePobreza.To<int>()
                        && (c.DataVigencia <= apuracaoStore.DataInicio)).OrderBy(c => c.DataVigencia);
            if (!lstFCPICMS.Any())
            {
                return;
            }

            foreach (var fcp in lstFCPICMS)
            {
                _servicoGeracaoAjusteApuracao.AdicionarAjustesFCPICMS(apuracaoStore, fcp, ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, fcp.CodAjusteId, apuracaoStore.Estabelecimento.UF));
            }
        }
        /// <summary>
        /// Same selection for the plain ICMS category, handing each configuration to
        /// AdicionarAjustesICMS.
        /// </summary>
        private void GerarAjustesICMS(IApuracaoStore apuracaoStore)
        {

            var lstICMS = apuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == apuracaoStore.EntidadeId
                        && c.ImpostoId == apuracaoStore.ImpostoId
                        && c.CatImposto == Impostos.TipoImpostoEnum.Icms.To<int>()
                        && (c.DataVigencia <= apuracaoStore.DataInicio)).OrderBy(c => c.DataVigencia).ToList();
            if (!lstICMS.Any())
            {
                return;
            }

            foreach (var icms in lstICMS)
            {
                _servicoGeracaoAjusteApuracao.AdicionarAjustesICMS(apuracaoStore, icms, ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, icms.CodAjusteId, apuracaoStore.Estabelecimento.UF));
            }
        }

        #endregion


        /// <summary>
        /// Adds the single FECOP deduction adjustment. Establishments in PE or RJ are skipped
        /// before any configuration is read.
        /// </summary>
        private void GerarAjustesFECOPDecucao(IApuracaoStore apuracaoStore)
        {
            var listaUfNaoPermitida = new List<string> { "PE", "RJ" };
            if (listaUfNaoPermitida.Contains(apuracaoStore.Estabelecimento.UF))
            {
                return;
            }

            // Configurations that take effect on or before the period start for this entity and
            // tax, in the deduction category.
            var ajustesFECOP = apuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == apuracaoStore.EntidadeId
                        && c.ImpostoId == apuracaoStore.ImpostoId
                        && c.CatImposto == Impostos.TipoImpostoEnum.AdicionalFECOPDeducao.To<int>()
                        && (c.DataVigencia <= apuracaoStore.DataInicio)).OrderBy(c => c.DataVigencia).ToList();
            if (!ajustesFECOP.Any())
            {
                return;
            }

            // Only one configuration may apply. Two configurations with different effective dates
            // both on or before the period start also raise this exception.
            if (ajustesFECOP.Count > 1)
            {
                throw new Exception("Existem duas configurações para FCP ICMS Dedução nas configurações do imposto do GaldeZa.");
            }

            // With exactly one element, First and FirstOrDefault return the same configuration.
            _servicoGeracaoAjusteApuracao.AdicionarAjusteFECOPDecucaoOuDebitoEspecial(apuracaoStore, ajustesFECOP.First(), ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, ajustesFECOP.FirstOrDefault().CodAjusteId, apuracaoStore.Estabelecimento.UF));
        }

        #endregion
    }
}
