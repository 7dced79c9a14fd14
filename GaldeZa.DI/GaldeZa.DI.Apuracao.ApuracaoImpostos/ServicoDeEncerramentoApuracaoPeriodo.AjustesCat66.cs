/*
 * Turns linked adjustment definitions into per-document adjustment movements for the period close.
 * The first method picks entry or exit movements that carry a positive tax value for a given tax
 * category and groups them per document item. The two static methods group movements of the
 * ModelosCat66SP models by document and CFOP and create one adjustment per group for each linked
 * adjustment, filling document data, value, SEFAZ and GIA codes. Each created adjustment goes into
 * the store's AjusteDaApuracaoMov as it is built, and all of them are then batch-added to the
 * shared `_todosOsAjustesApuracaoMovimento` collection.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Obberel.DI.Framework;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Impostos.ApuracaoDSmovimentoProcessor;
using GaldeZa.Dominio.AjustesEditados.Mensagens;
using GaldeZa.Dominio.AjusteApuracaoMov;
using AjusteApuracaoMovimento = GaldeZa.Dominio.AjusteApuracaoMov.AjusteApuracaoMovimento;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Dominio;
using GaldeZa.Dominio.Comum;
using GaldeZa.Dominio.Empresa;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Wrappers;
using GaldeZa.Dominio.Entidade.Tabelas;
using GaldeZa.Dominio.EstruturaApuracao;
using GaldeZa.Dominio.IPIApuracao;
using GaldeZa.Dominio.RepriseModel;
using GaldeZa.Dominio.AjusteApuracaoMov.Extentions;
using GaldeZa.Dominio.Entidade;
using TaxOne.Tipos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        /// <summary>
        /// Chooses the movement query by the linked adjustment's tax category and returns it
        /// grouped per document item. Categories without a case fall through to the empty default,
        /// so the caller gets a sequence with no groups, never null.
        /// </summary>
        private IEnumerable<IGrouping<dynamic, Movimento>> ObterMovimentosAgrupadosPeloTipoDeImposto(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movVinculado)
        {
            // GroupBy over an empty list yields zero groups, so this is the result for any
            // unmatched category; the anonymous key type differs from the branch keys, which is
            // why the variable is typed with an object key.
            IEnumerable<IGrouping<object, Movimento>> queryMovimentos = new List<Movimento>().GroupBy(c => new { });

            // CatImposto is an integer, so the value is cast to the enum for the switch.
            switch ((TipoImpostoEnum)movVinculado.CatImposto)
            {
                case TipoImpostoEnum.ICMSIsentas:
                    // A CodigoUtilizacao of zero means no utilization filter, so every entry with
                    // a positive ValorICMSDif is taken.
                    if (movVinculado.CodigoUtilizacao != 0)
                    {
                        // The key has no LineNum, so several lines of the same item in one
                        // document fall into one group.
                        queryMovimentos = apuracaoStore.Movimentos.SomenteEntradas().Where(c => c.ValorICMSDif > 0 && c.Utilizacao == movVinculado.CodigoUtilizacao).
                            GroupBy(c => new
                            {
                                c.Entidade,
                                c.DocLanc,
                                c.ObjType,
                                c.DocEntry,
                                c.Model,
                                c.Serial,
                                c.ChaveNfe,
                                c.SeriesStr,
                                c.SubStr,
                                c.Item,
                                c.SimplesNacional
                            });
                    }
                    else
                    {
                        queryMovimentos = apuracaoStore.Movimentos.SomenteEntradas().Where(c => c.ValorICMSDif > 0).
                            GroupBy(c => new
                            {
                                c.Entidade,
                                c.DocLanc,
                                c.ObjType,
                                c.DocEntry,
                                c.Model,
                                c.Serial,
                                c.ChaveNfe,
                                c.SeriesStr,
                                c.SubStr,
                                c.Item,
                                c.SimplesNacional
                            });
                    }
                    break;

                // Exits are used here, and LineNum is part of the key, so each document line forms
                // its own group instead of being merged per item.
                case TipoImpostoEnum.ICMSOutras:
                    if (movVinculado.CodigoUtilizacao != 0)
                    {
                        queryMovimentos = apuracaoStore.Movimentos.SomenteSaidas().Where(c => c.ValorICMSDif > 0 && c.Utilizacao == movVinculado.CodigoUtilizacao).
                            GroupBy(c => new
                            {
                                c.Entidade,
                                c.DocLanc,
                                c.ObjType,
                                c.DocEntry,
                                c.Model,
                                c.Serial,
                                c.ChaveNfe,
                                c.SeriesStr,
                                c.SubStr,
                                c.Item,
                                c.SimplesNacional,
                                c.LineNum
                            });
                    }
                    else
                    {
                        queryMovimentos = apuracaoStore.Movimentos.SomenteSaidas().Where(c => c.ValorICMSDif > 0).
                            GroupBy(c => new
                            {
                                c.Entidade,
                                c.DocLanc,
                                c.ObjType,
                                c.DocEntry,
                                c.Model,
                                c.Serial,
                                c.ChaveNfe,
                                c.SeriesStr,
                                c.SubStr,
                                c.Item,
                                c.SimplesNacional,
                                c.LineNum
                            });
                    }
                    break;

                // Both categories share this branch: entries filtered on ValorICMSDif and grouped
                // down to LineNum.
                case TipoImpostoEnum.OutrosImpostos:
                case TipoImpostoEnum.ICMSStDestacado:
                    // As above, zero means the utilization code is not used as a filter.
                    if (movVinculado.CodigoUtilizacao != 0)
                    {
                        queryMovimentos = apuracaoStore.Movimentos.SomenteEntradas().Where(c => c.ValorICMSDif > 0 && c.Utilizacao == movVinculado.CodigoUtilizacao).
                            GroupBy(c => new
                            {
                                c.Entidade,
                                c.DocLanc,
                                c.ObjType,
                                c.DocEntry,
                                c.Model,
                                c.Serial,
                                c.ChaveNfe,
                                c.SeriesStr,
                                c.SubStr,
                                c.Item,
                                c.SimplesNacional,
                                c.LineNum
                            });
                    }
                    else
                    {
                        queryMovimentos = apuracaoStore.Movimentos.SomenteEntradas().Where(c => c.ValorICMSDif > 0).
                            GroupBy(c => new
                            {
                                c.Entidade,
                                c.DocLanc,
                                c.ObjType,
                                c.DocEntry,
                                c.Model,
                                c.Serial,
                                c.ChaveNfe,
                                c.SeriesStr,
                                c.SubStr,
                                c.Item,
                                c.SimplesNacional,
                                c.LineNum
                            });
                    }
                    break;

                // No utilization filter applies to this case; only entries with a positive
                // ValorICMSStAntecipado are grouped, per item without LineNum.
                case TipoImpostoEnum.ICMSStAntecipada:
                    queryMovimentos = apuracaoStore.Movimentos.SomenteEntradas().Where(c => c.ValorICMSStAntecipado > 0).
                        GroupBy(c => new
                        {
                            c.Entidade,
                            c.DocLanc,
                            c.ObjType,
                            c.DocEntry,
                            c.Model,
                            c.Serial,
                            c.ChaveNfe,
                            c.SeriesStr,
                            c.SubStr,
                            c.Item,
                            c.SimplesNacional
                        });
                    break;

                // Same pattern keyed on a positive ValorFCPSTAnt, per item without LineNum.
                case TipoImpostoEnum.FcpStAntecipadoRecolher:
                    queryMovimentos = apuracaoStore.Movimentos.SomenteEntradas().Where(c => c.ValorFCPSTAnt > 0).
                        GroupBy(c => new
                        {
                            c.Entidade,
                            c.DocLanc,
                            c.ObjType,
                            c.DocEntry,
                            c.Model,
                            c.Serial,
                            c.ChaveNfe,
                            c.SeriesStr,
                            c.SubStr,
                            c.Item,
                            c.SimplesNacional
                        });
                    break;

                // Same pattern keyed on a positive ValorICMSAnt, per item without LineNum.
                case TipoImpostoEnum.ICMSAntecipado:
                    queryMovimentos = apuracaoStore.Movimentos.SomenteEntradas().Where(c => c.ValorICMSAnt > 0).
                        GroupBy(c => new
                        {
                            c.Entidade,
                            c.DocLanc,
                            c.ObjType,
                            c.DocEntry,
                            c.Model,
                            c.Serial,
                            c.ChaveNfe,
                            c.SeriesStr,
                            c.SubStr,
                            c.Item,
                            c.SimplesNacional
                        });
                    break;

            }

            // GroupBy is deferred, so the grouping runs only when the caller enumerates the
            // result, and again on each enumeration.
            return queryMovimentos;
        }
        /// <summary>
        /// For each linked adjustment, creates one adjustment movement per document and CFOP group,
        /// with its value set by the processor that matches the adjustment's tax category.
        /// </summary>
        private static void GerarAjustesVinculadoPorCFOPCAT66(IApuracaoStore _ApuracaoStore, List<MovimentoAjusteVinculado> movVinculado)
        {
            // The establishment's UF drives both the SEFAZ code and the GIA code lookups below.
            var uf = _ApuracaoStore.Estabelecimento.UF;

            // A movement qualifies if it has other or exempt ICMS, IPI, or ST highlighted with no
            // ST charged. Sorting by date first makes the groups come out in order of their
            // earliest movement. IndOper is in the key, so an entry and an exit with the same
            // document and CFOP stay apart.
            var movimentosCFOP = _ApuracaoStore.Movimentos.SomenteModelos(ModelosCat66SP).SomenteNaoCancelados()
            .Where(c => c.ValorIcmsOutras > 0 || c.ValorIcsmIsentas > 0 || (c.ValorICMSSTDestacado > 0 && c.ValorIcmsSt == 0) || c.ValorIpiDestacado > 0)
            .OrderBy(c => c.DataEntradaSaida)
            .GroupBy(c => new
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
                c.Cfop
            });

            // filtra os movimentos somente pelo movimento do ajuste vinculado
            // ex: existirão CFOP's comuns entre entradas e saídas, como no caso o 5926 e 1152
            // sendo assim devemos obter os movimentos específicos vinculados ao ajuste para não distorcer o cálculo dos impostos

            var ajusteMovImposto = _ApuracaoStore.ImpostosMovimentoAjuste.Select(x => new { x.CFOP, x.EntidadeId });

            // Keeps only groups whose CFOP and entity both match a row of ImpostosMovimentoAjuste;
            // for example, with a row for CFOP 5926 and entity X, only groups of X with 5926
            // remain.
            var movimentosCFOPVinculado = movimentosCFOP.Where(x => ajusteMovImposto.Any(a => a.CFOP == x.Key.Cfop && a.EntidadeId == x.Key.Entidade));
            // When no group matches, all qualifying groups are used instead. The query stays
            // deferred, so it is regrouped on each pass of the outer loop.
            movimentosCFOP = movimentosCFOPVinculado.Any() ? movimentosCFOPVinculado : movimentosCFOP;

            var ajusteMovimentos = new List<AjusteApuracaoMovimento>();

            // Laço para inclusão dos ajustes separados por CFOP de movimento
            foreach (var movAjuste in movVinculado)
            {
                // Looked up once per linked adjustment, since it depends only on the adjustment
                // code and UF.
                var codigoSefaz = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, movAjuste.CodAjusteId, uf);

                #region Verifica se é CAT66SP

                // True only when the SEFAZ code is longer than eight characters and the
                // establishment is in SP; it sets TipoAjuste below.
                var isCAT66SP = codigoSefaz.Length > 8 && _ApuracaoStore.Estabelecimento.UF == "SP";

                #endregion

                // Every linked adjustment is crossed with every group, so two adjustments and
                // three groups give up to six adjustment movements.
                foreach (var movimentos in movimentosCFOP)
                {
                    var novoAjuste = ObterNovoMovimentoAjusteVinculado(_ApuracaoStore);
                    novoAjuste.DataDocumento = movimentos.Key.DocLanc;
                    novoAjuste.ObjType = movimentos.Key.ObjType;
                    novoAjuste.DocEntry = movimentos.Key.DocEntry;
                    novoAjuste.Serie = movimentos.Key.SeriesStr;
                    novoAjuste.SubSerie = movimentos.Key.SubStr;
                    // The document number is the group's Serial converted to string.
                    novoAjuste.NumeroDocumento = movimentos.Key.Serial.To<string>();
                    novoAjuste.ChaveAcesso = movimentos.Key.ChaveNfe;
                    novoAjuste.AjusteApuracao = movAjuste.CodAjusteId;

                    var codigoAjuste = movAjuste.CodAjusteId.ToString();

                    // The GIA code is fetched from the adjustment code as a string together with
                    // the UF, once per group.
                    var codigoGia = ObterCodigoGia(_ApuracaoStore, codigoAjuste, uf);
                    novoAjuste.GIA = codigoGia;

                    // ValorOutros starts at zero before the category processor runs.
                    novoAjuste.ValorOutros = 0;

                    #region Cálculo

                    #region Outros

                    // Adiciona os ajustes de outros valores vinculados aos cfops (regras de distribuições vinculadas ao código do ajuste):
                    var catImposto = movAjuste.CatImposto;

                    // Only these four categories have a processor; for any other category none
                    // runs, so no value is set here for the group. OutrosImpostos also receives
                    // the linked adjustment itself.
                    if (catImposto == TipoImpostoEnum.ICMSStDestacado.To<int>())
                    {
                        ProcessarICMSStDestacado(novoAjuste, movimentos);
                    }
                    else if (catImposto == TipoImpostoEnum.ICMSOutras.To<int>())
                    {
                        ProcessarICMSOutras(novoAjuste, movimentos);
                    }
                    else if (catImposto == TipoImpostoEnum.ICMSIsentas.To<int>())
                    {
                        ProcessarICMSIsentas(novoAjuste, movimentos);
                    }
                    else if (catImposto == TipoImpostoEnum.OutrosImpostos.To<int>())
                    {
                        ProcessarOutrosImpostos(novoAjuste, movimentos, movAjuste);
                    }

                    // The CFOP is set after processing and appended to the complement, so a
                    // complement "Ajuste" with CFOP 5926 becomes "Ajuste CFOP:5926".
                    novoAjuste.Cfop = movimentos.Key.Cfop;
                    novoAjuste.Complemento = movAjuste.Complemento + " CFOP:" + novoAjuste.Cfop;

                    #endregion

                    #endregion

                    novoAjuste.CodigoAjusteSefaz = codigoSefaz;
                    // Marks the adjustment Cat66Sp only when isCAT66SP holds; otherwise it is
                    // Indefinido.
                    novoAjuste.TipoAjuste = isCAT66SP ? TipoAjusteEnum.Cat66Sp.To<int>() : TipoAjusteEnum.Indefinido.To<int>();
                    novoAjuste.TipoImposto = 1;

                    // Runs after every field is filled, so a skipped adjustment is left out of
                    // both the local list and the store.
                    if (DeveIgnorarAjuste(novoAjuste))
                        continue;

                    // Added to the local list for the batch insert at the end and to the store's
                    // adjustment list.
                    ajusteMovimentos.Add(novoAjuste);
                    _ApuracaoStore.AjusteDaApuracaoMov.Add(novoAjuste);
                }
            }

            // Inclui os ajustes dos movimentos por cfop na lista de ajustes.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(ajusteMovimentos.ToArray());
        }

        /// <summary>
        /// Variant for exempt ICMS that filters movements per linked adjustment by optional CFOP
        /// and utilization code, and sets each group's value to the sum of its exempt ICMS. Unlike
        /// the general method, it sets no TipoAjuste and skips no adjustment.
        /// </summary>
        private static void GerarAjustesVinculadoPorCFOPCAT66ICMSIsentas(IApuracaoStore _ApuracaoStore, List<MovimentoAjusteVinculado> movVinculado)
        {
            var uf = _ApuracaoStore.Estabelecimento.UF;
            var ajusteMovimentos = new List<AjusteApuracaoMovimento>();

            // Laço para inclusão dos ajustes separados por CFOP de movimento
            foreach (var movAjuste in movVinculado)
            {
                // The query is rebuilt inside the loop, so the CFOP and utilization filters of one
                // adjustment do not carry over to the next.
                var movimentosCFOP = _ApuracaoStore.Movimentos.SomenteModelos(ModelosCat66SP).SomenteNaoCancelados().Where(c => c.ValorIcsmIsentas > 0);

                // A null, empty or blank CFOP leaves every CFOP in.
                if (!string.IsNullOrWhiteSpace(movAjuste.CFOP))
                    movimentosCFOP = movimentosCFOP.Where(c => c.Cfop == movAjuste.CFOP);

                // Zero means the utilization code is not used as a filter.
                if (movAjuste.CodigoUtilizacao != 0)
                {
                    movimentosCFOP = movimentosCFOP.Where(c => c.Utilizacao == movAjuste.CodigoUtilizacao);
                }

                // Utilizacao is part of the key, so when no utilization filter applies, rows of
                // one document and CFOP with different utilization codes become separate
                // adjustments.
                var movimentosVinculados = movimentosCFOP.OrderBy(c => c.DataEntradaSaida)
                                            .GroupBy(c => new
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
                                                c.Utilizacao
                                            });

                // Looked up once per adjustment, outside the group loop.
                var codigoSefaz = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, movAjuste.CodAjusteId, uf);

                foreach (var movimentos in movimentosVinculados)
                {
                    var novoAjuste = ObterNovoMovimentoAjusteVinculado(_ApuracaoStore);
                    novoAjuste.DataDocumento = movimentos.Key.DocLanc;
                    novoAjuste.ObjType = movimentos.Key.ObjType;
                    novoAjuste.DocEntry = movimentos.Key.DocEntry;
                    novoAjuste.Serie = movimentos.Key.SeriesStr;
                    novoAjuste.SubSerie = movimentos.Key.SubStr;
                    novoAjuste.NumeroDocumento = movimentos.Key.Serial.To<string>();
                    novoAjuste.ChaveAcesso = movimentos.Key.ChaveNfe;
                    novoAjuste.AjusteApuracao = movAjuste.CodAjusteId;

                    var codigoAjuste = movAjuste.CodAjusteId.ToString();

                    var codigoGia = ObterCodigoGia(_ApuracaoStore, codigoAjuste, uf);
                    novoAjuste.GIA = codigoGia;

                    novoAjuste.ValorOutros = 0;

                    #region Cálculo

                    // Base and rate are zeroed, so the adjustment carries only an amount.
                    novoAjuste.BaseImposto = 0;
                    novoAjuste.AliqImposto = 0;
                    // The amount is the group's total exempt ICMS; rows of 100.00 and 50.00 give
                    // 150.00.
                    novoAjuste.Valor = movimentos.Sum(c => c.ValorIcsmIsentas);

                    #endregion

                    // TipoImposto is set to 1, and no TipoAjuste is set here.
                    novoAjuste.CodigoAjusteSefaz = codigoSefaz;
                    novoAjuste.TipoImposto = 1;
                    novoAjuste.Cfop = movimentos.Key.Cfop;
                    novoAjuste.Complemento = movAjuste.Complemento + " CFOP:" + novoAjuste.Cfop;

                    // With no ignore check, every group becomes an adjustment in both the local
                    // list and the store.
                    ajusteMovimentos.Add(novoAjuste);
                    _ApuracaoStore.AjusteDaApuracaoMov.Add(novoAjuste);
                }
            }

            // Inclui os ajustes dos movimentos por cfop na lista de ajustes.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(ajusteMovimentos.ToArray());
        }       
    }
}
