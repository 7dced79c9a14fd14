/*
 * Turns configured presumed-ICMS adjustments into per-document adjustment records for one entity
 * and one indicator, and stores them. Matching configurations are read from the store in
 * effective-date order. For each one, movements are joined to items and either kept row by row or
 * summed per date, direction, entity and indicator. The configuration's category and each
 * document's direction decide which records are built and which amounts they carry. Every record
 * is appended to the store's AjusteDaApuracaoMov as it is built and gathered in a local list,
 * which is then bulk-inserted in a single call at the end.
 */
using Obberel.Extensoes;
using Obberel.Injecao;
using SAPbobsCOM;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Impostos.ApuracaoImcs;
using GaldeZa.DI.Impostos.ApuracaoIpi;
using GaldeZa.DI.Impostos.CST;
using GaldeZa.DI.Impostos.CST.ICMS;
using GaldeZa.DI.Impostos.Registros;
using GaldeZa.DI.Impostos.Tabelas;
using GaldeZa.DI.Impostos.Utilitarios;
using GaldeZa.DI.Sped;
using GaldeZa.Dominio;
using GaldeZa.Dominio.AjusteApuracaoMov;
using TaxOne.Temos;
using TaxOne.Tipos;
using TaxOne.Tipos.Temos;
using GaldeZa.Dominio.ConfiguracaoEFD;
using GaldeZa.Dominio.Impostos.Tabelas;
using GaldeZa.Dominio.ParametroGeral;
using GaldeZa.Dominio.ParametroPostoFiscal;
using GaldeZa.Dominio.Sped.SpedPisCofins.M115;
using GaldeZa.Dominio.Sped.SpedPisCofins.M500;
using GaldeZa.Dominio.Sped.SpedPisCofins.PisCofins;
using GaldeZa.Dominio.Sped.StatusSped;
using TaxOne.Infra.Dados.Consultas.MapeamentoCFOP;
using TaxOne.Infra.Dados.Impostos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        /// <summary>
        /// Reads all of its inputs from _ApuracaoStore and writes to it as it goes: each record it
        /// builds is appended to AjusteDaApuracaoMov. Running it twice on the same store for the
        /// same entity and indicator appends and inserts a second set of identical records, because
        /// nothing checks for records already present. An entity or indicator with no matching
        /// configuration produces an empty batch.
        /// </summary>
        private static void GerarAjusteCreditoPresumidoSC(IApuracaoStore _ApuracaoStore, int entidadeid, int indicadorApuracao)
        {
            // These store values are read once and copied into every record. UF is also the key
            // passed to ObterCodigoSefazConformeCodAjusteEUf for each record.
            var impostoIcmsId = _ApuracaoStore.ImpostoId;
            var PeriodoApuracao = _ApuracaoStore.ApuracaoPeriodoId;
            var UF = _ApuracaoStore.Estabelecimento.UF;

            // Keeps configurations of the five presumed categories whose effective date is on or
            // before the period start, sorted oldest first. Nothing keeps only the latest one per
            // category or adjustment code. If two configurations of the same category are both in
            // force, both are processed, and each document gets one record from each. The query is
            // deferred and is enumerated only by the foreach below.
            var ImpostosMovimentoAjusteAvaliar = _ApuracaoStore.ImpostosMovimentoAjuste.Where(
                c => c.EntidadeId == entidadeid &&
                     c.ImpostoId == impostoIcmsId &&
                     c.IndicadorApuracaoICMSid == indicadorApuracao &&
                     (c.CatImposto == TipoImpostoEnum.ICMSCreditoPresumido.To<int>() ||
                     c.CatImposto == TipoImpostoEnum.ICMSEstornoCreditoPresumido.To<int>() ||
                     c.CatImposto == TipoImpostoEnum.ICMSEstornoDebitoPresumido.To<int>() ||
                     c.CatImposto == TipoImpostoEnum.ICMSCreditoCompensarPresumido.To<int>() ||
                     c.CatImposto == TipoImpostoEnum.ICMSEstornoDebitoCompensarPresumido.To<int>()) &&
                     c.DataVigencia <= _ApuracaoStore.DataInicio).OrderBy(c => c.DataVigencia);


            // Holds only the records built in this call, so the batch insert at the end sends
            // exactly those. The store list gets the same instances as they are built.
            var listaAjusteApuracaoMovimento = new List<AjusteApuracaoMovimento>();
            // The movement join below runs again for each configuration, so the cost grows with
            // the number of configurations times the number of movements.
            foreach (var movCredPresumido in ImpostosMovimentoAjusteAvaliar)
            {
                // Both branches must yield an anonymous type with the same property names, types
                // and order, or the conditional would not compile. A change to one projection must
                // be made in the other as well. The inner join on item code drops movements with
                // no matching item and repeats a movement once for each item that shares its code.
                // The item's IndApuracaoEstimulo is compared as text with the configuration's
                // indicator. A row survives only when both ValorIcms and ValorIcmsPresumido are
                // above zero. In the grouped branch, bases and values are summed, while rates come
                // from the group's first row. For example, two exit rows on the same date with
                // ValorIcms 10 and 15 become one row with ValorIcms 25. Document identity fields
                // come out as zero or empty strings, and Cfop empty with Utilizacao 0 is what the
                // CFOP filter later receives.
                var documentosDeInteresse = (movCredPresumido.Agrupa ? _ApuracaoStore.Movimentos.Join(_ApuracaoStore.Items, m => m.Item, i => i.Codigo, (m, i) => new { m, i })
                                                                                    .Where(a => a.i.IndApuracaoEstimulo == movCredPresumido.IndicadorApuracaoICMSid.To<string>() && a.m.ValorIcms > 0 && a.m.ValorIcmsPresumido > 0)
                                                                                    .GroupBy(a => new { a.m.DocLanc, a.m.IndicadorOperacao, a.m.Entidade, a.i.IndApuracaoEstimulo }, a => new { a.m, a.i })
                                                                                    .Select(g => new
                                                                                    {
                                                                                        DocLanc = g.Key.DocLanc,
                                                                                        ObjType = 0,
                                                                                        IndicadorOperacao = g.Key.IndicadorOperacao,
                                                                                        Entidade = g.Key.Entidade,
                                                                                        DocEntry = 0,
                                                                                        Model = string.Empty,
                                                                                        SeriesStr = string.Empty,
                                                                                        SubStr = string.Empty,
                                                                                        Serial = 0,
                                                                                        ChaveNfe = string.Empty,
                                                                                        Cfop = string.Empty,
                                                                                        Utilizacao = 0,
                                                                                        Item = string.Empty,
                                                                                        BaseIcms = g.Sum(c => c.m.BaseIcms),
                                                                                        AliqIcms = g.First().m.AliqIcms,
                                                                                        ValorIcms = g.Sum(c => c.m.ValorIcms),
                                                                                        IndApuracaoEstimulo = g.Key.IndApuracaoEstimulo,
                                                                                        BaseIcmsPresumido = g.Sum(c => c.m.BaseIcmsPresumido),
                                                                                        AliqIcmsPresumido = g.First().m.AliqIcmsPresumido,
                                                                                        ValorIcmsPresumido = g.Sum(c => c.m.ValorIcmsPresumido),
                                                                                        AliqIcmsDestacado = g.First().m.AliqIcmsDestacado,
                                                                                        ValorIcmsDestacado = g.Sum(c => c.m.ValorIcmsDestacado),
                                                                                        BaseIcmsDestacado = g.Sum(c => c.m.BaseIcmsDestacado),
                                                                                        ValorFcpIcms = g.Sum(c => c.m.ValorFcpIcms)
                                                                                    }).ToList() :
                                                                            _ApuracaoStore.Movimentos.Join(_ApuracaoStore.Items, m => m.Item, i => i.Codigo, (m, i) => new { m, i })
                                                                                    .Where(a => a.i.IndApuracaoEstimulo == movCredPresumido.IndicadorApuracaoICMSid.To<string>() && a.m.ValorIcms > 0 && a.m.ValorIcmsPresumido > 0)
                                                                                    .Select(a => new
                                                                                    {
                                                                                        DocLanc = a.m.DocLanc,
                                                                                        ObjType = a.m.ObjType,
                                                                                        IndicadorOperacao = a.m.IndicadorOperacao,
                                                                                        Entidade = a.m.Entidade,
                                                                                        DocEntry = a.m.DocEntry,
                                                                                        Model = a.m.Model,
                                                                                        SeriesStr = a.m.SeriesStr,
                                                                                        SubStr = a.m.SubStr,
                                                                                        Serial = a.m.Serial,
                                                                                        ChaveNfe = a.m.ChaveNfe,
                                                                                        Cfop = a.m.Cfop,
                                                                                        Utilizacao = a.m.Utilizacao,
                                                                                        Item = a.m.Item,
                                                                                        BaseIcms = a.m.BaseIcms,
                                                                                        AliqIcms = a.m.AliqIcms,
                                                                                        ValorIcms = a.m.ValorIcms,
                                                                                        IndApuracaoEstimulo = a.i.IndApuracaoEstimulo,
                                                                                        BaseIcmsPresumido = a.m.BaseIcmsPresumido,
                                                                                        AliqIcmsPresumido = a.m.AliqIcmsPresumido,
                                                                                        ValorIcmsPresumido = a.m.ValorIcmsPresumido,
                                                                                        AliqIcmsDestacado = a.m.AliqIcmsDestacado,
                                                                                        ValorIcmsDestacado = a.m.ValorIcmsDestacado,
                                                                                        BaseIcmsDestacado = a.m.BaseIcmsDestacado,
                                                                                        ValorFcpIcms = a.m.ValorFcpIcms
                                                                                    }).ToList());

                // Only these three categories build records from exit documents. The entry loop
                // further down runs for every category, but its checks only match the two
                // compensation categories, so these three never produce records from entries.
                if (movCredPresumido.CatImposto == TipoImpostoEnum.ICMSCreditoPresumido.To<int>() ||
                    movCredPresumido.CatImposto == TipoImpostoEnum.ICMSEstornoCreditoPresumido.To<int>() ||
                    movCredPresumido.CatImposto == TipoImpostoEnum.ICMSEstornoDebitoPresumido.To<int>())
                {
                    //SE FOR ANOTACAO DE DEBITO PRESUMIDO DE SAIDA'S ANOTA COMO DEBITO PRESUMIDO
                    foreach (var doc in documentosDeInteresse.Where(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Saida))
                    {
                        // Reverse presumed debit: records the document's own ICMS with the
                        // document's normal ICMS base. The category alone selects this branch, so
                        // for a given configuration only this block or the next one runs.
                        if (movCredPresumido.CatImposto == TipoImpostoEnum.ICMSEstornoDebitoPresumido.To<int>())
                        {
                            var ajusteAnotacaoMovimento = new AjusteApuracaoMovimento();
                            ajusteAnotacaoMovimento.Entidade = entidadeid;
                            ajusteAnotacaoMovimento.Imposto = _ApuracaoStore.ImpostoId;
                            ajusteAnotacaoMovimento.PeriodoApuracao = _ApuracaoStore.ApuracaoPeriodoId;
                            ajusteAnotacaoMovimento.UF = UF;
                            ajusteAnotacaoMovimento.DataDocumento = doc.DocLanc;
                            ajusteAnotacaoMovimento.ObjType = doc.ObjType;
                            ajusteAnotacaoMovimento.DocEntry = doc.DocEntry;
                            ajusteAnotacaoMovimento.Serie = doc.SeriesStr;
                            ajusteAnotacaoMovimento.ModeloFiscal = doc.Model;
                            ajusteAnotacaoMovimento.SubSerie = doc.SubStr;
                            ajusteAnotacaoMovimento.NumeroDocumento = doc.Serial.To<string>();
                            ajusteAnotacaoMovimento.ChaveAcesso = doc.ChaveNfe;
                            ajusteAnotacaoMovimento.Item = doc.Item;
                            ajusteAnotacaoMovimento.BaseImposto = doc.BaseIcms;
                            // The SEFAZ code is looked up again for every document, although the
                            // adjustment code and UF stay the same for the whole configuration.
                            ajusteAnotacaoMovimento.CodigoAjusteSefaz = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, movCredPresumido.CodAjusteId, UF);
                            ajusteAnotacaoMovimento.TipoImposto = 8;
                            // When FCP is present, the highlighted rate and value replace the
                            // plain ICMS ones, while the base stays BaseIcms. For example, with
                            // ValorFcpIcms 2, ValorIcmsDestacado 100 and ValorIcms 120, the
                            // record's Valor is 100.
                            ajusteAnotacaoMovimento.AliqImposto = doc.ValorFcpIcms > 0 ? doc.AliqIcmsDestacado : doc.AliqIcms;
                            ajusteAnotacaoMovimento.Valor = doc.ValorFcpIcms > 0 ? doc.ValorIcmsDestacado : doc.ValorIcms;
                            ajusteAnotacaoMovimento.AjusteApuracao = movCredPresumido.CodAjusteId.To<string>();
                            ajusteAnotacaoMovimento.Complemento = movCredPresumido.Complemento;
                            ajusteAnotacaoMovimento.IndApuracaoICMSid = movCredPresumido.IndicadorApuracaoICMSid;
                            ajusteAnotacaoMovimento.IndicadorOperacao = IndicadorOperacaoEnum.Saida.To<int>();
                            ajusteAnotacaoMovimento.OrigemMovimentoAjuste = true;
                            listaAjusteApuracaoMovimento.Add(ajusteAnotacaoMovimento);
                            // Adding to the store here makes the record visible to anything else
                            // that reads AjusteDaApuracaoMov from this store before the batch
                            // insert runs.
                            _ApuracaoStore.AjusteDaApuracaoMov.Add(ajusteAnotacaoMovimento);
                        }
                        //SE FOR ANOTACAO DE CREDITO PRESUMIDO ANOTA COMO CRÉDITO PRESUMIDO
                        if (movCredPresumido.CatImposto == TipoImpostoEnum.ICMSCreditoPresumido.To<int>() ||
                            movCredPresumido.CatImposto == TipoImpostoEnum.ICMSEstornoCreditoPresumido.To<int>())
                        {
                            // Credit and credit-reversal records take base, rate and value from
                            // the presumed fields, not from the ICMS fields.
                            var ajusteAnotacaoMovimento = new AjusteApuracaoMovimento();
                            ajusteAnotacaoMovimento.Entidade = entidadeid;
                            ajusteAnotacaoMovimento.Imposto = _ApuracaoStore.ImpostoId;
                            ajusteAnotacaoMovimento.PeriodoApuracao = _ApuracaoStore.ApuracaoPeriodoId;
                            ajusteAnotacaoMovimento.UF = UF;
                            ajusteAnotacaoMovimento.DataDocumento = doc.DocLanc;
                            ajusteAnotacaoMovimento.ObjType = doc.ObjType;
                            ajusteAnotacaoMovimento.DocEntry = doc.DocEntry;
                            ajusteAnotacaoMovimento.Serie = doc.SeriesStr;
                            ajusteAnotacaoMovimento.ModeloFiscal = doc.Model;
                            ajusteAnotacaoMovimento.SubSerie = doc.SubStr;
                            ajusteAnotacaoMovimento.NumeroDocumento = doc.Serial.To<string>();
                            ajusteAnotacaoMovimento.ChaveAcesso = doc.ChaveNfe;
                            ajusteAnotacaoMovimento.Item = doc.Item;
                            ajusteAnotacaoMovimento.BaseImposto = doc.BaseIcmsPresumido;
                            ajusteAnotacaoMovimento.AliqImposto = doc.AliqIcmsPresumido;
                            ajusteAnotacaoMovimento.Valor = doc.ValorIcmsPresumido;
                            ajusteAnotacaoMovimento.AjusteApuracao = movCredPresumido.CodAjusteId.To<string>();
                            ajusteAnotacaoMovimento.Complemento = movCredPresumido.Complemento;
                            // The SEFAZ code and the constant below are set the same way as in the
                            // reverse-debit branch.
                            ajusteAnotacaoMovimento.CodigoAjusteSefaz = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, movCredPresumido.CodAjusteId, UF);
                            ajusteAnotacaoMovimento.TipoImposto = 8;
                            // Only the plain credit category copies the indicator and declaration
                            // number, and it marks the record as an entry even though the source
                            // document is an exit.
                            if (movCredPresumido.CatImposto == TipoImpostoEnum.ICMSCreditoPresumido.To<int>())
                            {
                                ajusteAnotacaoMovimento.IndApuracaoICMSid = movCredPresumido.IndicadorApuracaoICMSid;
                                ajusteAnotacaoMovimento.IndicadorOperacao = IndicadorOperacaoEnum.Entrada.To<int>();
                                ajusteAnotacaoMovimento.NumeroDeclaracao = movCredPresumido.NumeroDeclaracao;
                            }
                            else
                            {
                                // The reversal gets indicator 0, and it sets neither
                                // IndicadorOperacao nor NumeroDeclaracao, so both keep whatever
                                // default AjusteApuracaoMovimento gives them.
                                ajusteAnotacaoMovimento.IndApuracaoICMSid = 0;
                            }
                            // OrigemMovimentoAjuste is set to true on every record built here.
                            ajusteAnotacaoMovimento.OrigemMovimentoAjuste = true;
                            listaAjusteApuracaoMovimento.Add(ajusteAnotacaoMovimento);
                            _ApuracaoStore.AjusteDaApuracaoMov.Add(ajusteAnotacaoMovimento);
                        }
                    }
                }

                //SE CRED PRESUMIDO A COMPENSAR, ANOTA COMO DÉBITO PRESUMIDO NAS ENTRADAS
                foreach (var doc in documentosDeInteresse.Where(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Entrada))
                {
                    // Credit to compensate: the amount is the document's tax minus its presumed
                    // ICMS. The highlighted value is used as the tax when FCP is present, and
                    // ValorIcms otherwise. For example, ValorIcms 100 and ValorIcmsPresumido 70
                    // with no FCP give 30. Presumed ICMS of 100 or more gives zero or less, and no
                    // record is built.
                    if (movCredPresumido.CatImposto == TipoImpostoEnum.ICMSCreditoCompensarPresumido.To<int>())
                    {
                        var AnotacaoCreditoCompensarPresumido = (doc.ValorFcpIcms > 0 ? doc.ValorIcmsDestacado : doc.ValorIcms) - doc.ValorIcmsPresumido;
                        if (AnotacaoCreditoCompensarPresumido > 0)
                        {
                            var ajusteAnotacaoMovimento = new AjusteApuracaoMovimento();
                            ajusteAnotacaoMovimento.Entidade = entidadeid;
                            ajusteAnotacaoMovimento.Imposto = _ApuracaoStore.ImpostoId;
                            ajusteAnotacaoMovimento.PeriodoApuracao = _ApuracaoStore.ApuracaoPeriodoId;
                            ajusteAnotacaoMovimento.UF = UF;
                            ajusteAnotacaoMovimento.DataDocumento = doc.DocLanc;
                            ajusteAnotacaoMovimento.ObjType = doc.ObjType;
                            ajusteAnotacaoMovimento.DocEntry = doc.DocEntry;
                            ajusteAnotacaoMovimento.Serie = doc.SeriesStr;
                            ajusteAnotacaoMovimento.ModeloFiscal = doc.Model;
                            ajusteAnotacaoMovimento.SubSerie = doc.SubStr;
                            ajusteAnotacaoMovimento.NumeroDocumento = doc.Serial.To<string>();
                            ajusteAnotacaoMovimento.ChaveAcesso = doc.ChaveNfe;
                            ajusteAnotacaoMovimento.Item = doc.Item;
                            // Only the difference is recorded, so base and rate are written as
                            // zero.
                            ajusteAnotacaoMovimento.BaseImposto = 0.00M;
                            ajusteAnotacaoMovimento.AliqImposto = 0.00M;
                            ajusteAnotacaoMovimento.Valor = AnotacaoCreditoCompensarPresumido;
                            ajusteAnotacaoMovimento.AjusteApuracao = movCredPresumido.CodAjusteId.To<string>();
                            ajusteAnotacaoMovimento.Complemento = movCredPresumido.Complemento;
                            // This record carries the configuration's declaration number and
                            // indicator and is marked as an entry.
                            ajusteAnotacaoMovimento.NumeroDeclaracao = movCredPresumido.NumeroDeclaracao;
                            ajusteAnotacaoMovimento.IndApuracaoICMSid = movCredPresumido.IndicadorApuracaoICMSid;
                            ajusteAnotacaoMovimento.IndicadorOperacao = IndicadorOperacaoEnum.Entrada.To<int>();
                            ajusteAnotacaoMovimento.OrigemMovimentoAjuste = true;
                            ajusteAnotacaoMovimento.CodigoAjusteSefaz = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, movCredPresumido.CodAjusteId, UF);
                            ajusteAnotacaoMovimento.TipoImposto = 8;
                            listaAjusteApuracaoMovimento.Add(ajusteAnotacaoMovimento);
                            _ApuracaoStore.AjusteDaApuracaoMov.Add(ajusteAnotacaoMovimento);
                        }
                    }
                    //SE DEBITO PRESUMIDO A COMPENSAR, ANOTA COMO DEBITO NAS ENTRADAS
                    if (movCredPresumido.CatImposto == TipoImpostoEnum.ICMSEstornoDebitoCompensarPresumido.To<int>())
                    {
                        var AnotacaoDebitoCompensarPresumido = doc.ValorIcmsPresumido;
                        if (AnotacaoDebitoCompensarPresumido > 0)
                        {
                            var ajusteAnotacaoMovimento = new AjusteApuracaoMovimento();
                            // Returns true when the document should be left out, so a record is
                            // kept only when it returns false. The object created just above is
                            // dropped when the document is filtered out. With grouping on, this
                            // receives an empty Cfop and Utilizacao 0, since the grouped
                            // projection does not carry them.
                            var filtroRestringirCfop = FiltrarPorCfopOuUtilizacaoCasoExista(doc.Cfop, doc.Utilizacao, movCredPresumido);
                            if (!filtroRestringirCfop)
                            {
                                // Unlike the other branches, this record does not set
                                // IndApuracaoICMSid or IndicadorOperacao, so both keep their
                                // defaults.
                                ajusteAnotacaoMovimento.Entidade = entidadeid;
                                ajusteAnotacaoMovimento.Imposto = _ApuracaoStore.ImpostoId;
                                ajusteAnotacaoMovimento.PeriodoApuracao = _ApuracaoStore.ApuracaoPeriodoId;
                                ajusteAnotacaoMovimento.UF = UF;
                                ajusteAnotacaoMovimento.DataDocumento = doc.DocLanc;
                                ajusteAnotacaoMovimento.ObjType = doc.ObjType;
                                ajusteAnotacaoMovimento.DocEntry = doc.DocEntry;
                                ajusteAnotacaoMovimento.Serie = doc.SeriesStr;
                                ajusteAnotacaoMovimento.ModeloFiscal = doc.Model;
                                ajusteAnotacaoMovimento.SubSerie = doc.SubStr;
                                ajusteAnotacaoMovimento.NumeroDocumento = doc.Serial.To<string>();
                                ajusteAnotacaoMovimento.ChaveAcesso = doc.ChaveNfe;
                                ajusteAnotacaoMovimento.Item = doc.Item;
                                // The value carries the whole presumed amount, so base and rate
                                // are written as zero here too.
                                ajusteAnotacaoMovimento.BaseImposto = 0.00M;
                                ajusteAnotacaoMovimento.AliqImposto = 0.00M;
                                ajusteAnotacaoMovimento.Valor = AnotacaoDebitoCompensarPresumido;
                                ajusteAnotacaoMovimento.AjusteApuracao = movCredPresumido.CodAjusteId.To<string>();
                                ajusteAnotacaoMovimento.Complemento = movCredPresumido.Complemento;
                                ajusteAnotacaoMovimento.NumeroDeclaracao = movCredPresumido.NumeroDeclaracao;
                                ajusteAnotacaoMovimento.OrigemMovimentoAjuste = true;
                                ajusteAnotacaoMovimento.CodigoAjusteSefaz = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, movCredPresumido.CodAjusteId, UF);
                                ajusteAnotacaoMovimento.TipoImposto = 8;
                                // The record goes into the local batch and into the store in the
                                // same way as in the branches above.
                                listaAjusteApuracaoMovimento.Add(ajusteAnotacaoMovimento);
                                _ApuracaoStore.AjusteDaApuracaoMov.Add(ajusteAnotacaoMovimento);
                            }
                        }
                    }
                }
            }
            // Sends every record built in this call in a single call, and an empty array when
            // nothing matched. The records are already in the store's AjusteDaApuracaoMov before
            // this call. If the insert fails, they stay in the store.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(listaAjusteApuracaoMovimento.ToArray());
        }
    }
}
