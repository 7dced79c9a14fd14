/*
 * Imports Cat52 fiscal printer (ECF) memory files into MovEcf headers, MovEcfItem lines and
 * MovEcfImposto tax rows. A FileHelpers MultiRecordEngine reads the file and picks a record class
 * for each line from its three-character prefix and from the layout version read on the E01 line.
 * Layout 2 records are then copied into the standard classes, so one path handles both layouts.
 * ImportFile finds the entity by CNPJ and gets or creates the ECF. It builds one MovEcf per E12 Z
 * reduction, items from E15 lines with their E14 receipt headers, and tax rows from E13 lines,
 * then saves everything inside one transaction. All state is static: the settings loaded by the
 * constructor, the layout version set while reading, and the partner catalog cache, so an instance
 * must be constructed before any import.
 */
using FileHelpers;
using Obberel.DI;
using Obberel.DI.B1.Itens;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Financeiro;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat;
using TaxOne.Tipos;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.Cat52
{
    /// <summary>
    /// Holds no instance state; every field is static and shared by all instances and all imports.
    /// </summary>
    public class Cat52ImportService
    {
        private static readonly ILog LOG = LogFactory.GetLog<Cat52ImportService>();
        private static readonly FileService _fileService = new FileService();
        private static readonly ItemService _itemService = new ItemService();
        /// <summary>
        /// Set by GetRecordSelectorCat52 when it meets an E01 line and read by VerifyRecord for the
        /// E12, E14, E15, E16 and E21 lines that follow. Being static, it keeps the last file's
        /// value until another E01 line is read.
        /// </summary>
        private static string _layoutVersion = string.Empty;
        /// <summary>
        /// Null until the constructor runs. The totalizer lookups (GetNumeroTotalizador,
        /// GetAliquotaIcms, GetCat52SettingFromItem) scan it in list order and use the first
        /// setting whose regular expression matches.
        /// </summary>
        private static List<Cat52Setting> _cat52SettingList;
        /// <summary>
        /// Filled by CarregarItensDoCatalogo and read by ObterItemCode; it is cleared and reloaded
        /// for each file that uses the partner catalog.
        /// </summary>
        private static List<CatalogoItem> _items = new List<CatalogoItem>();

        public Cat52ImportService()
        {
            // Reloads the shared settings for every instance, because the field is static.
            _cat52SettingList = DBTaxOne.GetAll<Cat52Setting>();
            // Replaces each lowercase 'n' with '0' in every setting's Codigo.
            _cat52SettingList.ForEach(v => v.Codigo = v.Codigo.Replace('n', '0'));
        }

        /// <summary>
        /// Unattended entry point. On success the file is moved to the imported folder; on any
        /// exception the message is logged and the file is moved to the error folder, so nothing
        /// propagates to the caller.
        /// </summary>
        public void ImportFromFileService(string fileName)
        {
            var engine = GetEngineCat52();
            // The selector must be set before ReadFile so that each line is typed by
            // GetRecordSelectorCat52 rather than by the engine's defaults.
            engine.RecordSelector = new RecordTypeSelector(GetRecordSelectorCat52);

            try
            {
                // ReadFile returns the parsed records in file order, one object per accepted line.
                object[] file = (object[])engine.ReadFile(fileName);

                ImportFile(file, fileName, true);

                _fileService.MoveToImportado(fileName);
            }
            catch (Exception ex)
            {
                LOG.DebugFormat(ex.Message);
                _fileService.MoveToError(fileName);
            }
        }

        /// <summary>
        /// Interactive entry point: exceptions reach the caller and the file is not moved. The
        /// catch only rethrows NullValueNotFoundException unchanged, and every other exception also
        /// propagates because there is no other handler.
        /// </summary>
        public void ImportFromFile(string pFullPath)
        {
            var engine = GetEngineCat52();
            engine.RecordSelector = new RecordTypeSelector(GetRecordSelectorCat52);

            try
            {
                object[] file = (object[])engine.ReadFile(pFullPath);

                ImportFile(file, pFullPath);
            }
            catch (NullValueNotFoundException)
            {
                throw;
            }
        }

        /// <summary>
        /// Groups the records by exact type, then builds and saves headers, items and taxes in a
        /// fixed order: headers first, so their IDs can be copied into items and taxes; items
        /// before taxes, because tax rows sum item values; totals after both. When
        /// importarViaServico is true, a missing entity moves the file aside instead of throwing.
        /// </summary>
        static void ImportFile(object[] file, string fileName, bool importarViaServico = false)
        {
            #region Pralela com as informações do arquivo

            // Both records are read below without null checks, so the file must contain an E01 and
            // an E02 line.
            E01_IdentificacaoEcf e01 = file.FirstOrDefault(f => f.GetType() == typeof(E01_IdentificacaoEcf)) as E01_IdentificacaoEcf;
            E02_IndenticicaoAtualContribuinteUsuario e02 = file.FirstOrDefault(f => f.GetType() == typeof(E02_IndenticicaoAtualContribuinteUsuario)) as E02_IndenticicaoAtualContribuinteUsuario;

            // The types are compared exactly, so layout 2 subclasses or siblings are not picked up
            // here. When no standard E12 exists, the layout 2 E12 records are converted instead;
            // the same applies to E14 and E15 below. These Where queries are lazy and are
            // re-evaluated each time they are enumerated.
            var e12List = file.Where(f => f.GetType() == typeof(E12_RelacaoReducaoZ));
            if (e12List.IsEmpty())
            {
                e12List = ConventeEmListaDeE12(file.Where(f => f.GetType() == typeof(E12_RelacaoReducaoZ_Layout2)));
            }

            // E13 has a single layout, so no conversion is attempted.
            var e13List = file.Where(f => f.GetType() == typeof(E13_DetalheReducaoZ));

            var e14List = file.Where(f => f.GetType() == typeof(E14_CupomFiscal));
            if (e14List.IsEmpty())
            {
                e14List = ConventeEmListaDeE14(file.Where(f => f.GetType() == typeof(E14_CupomFiscal_Layout2)));
            }

            var e15List = file.Where(f => f.GetType() == typeof(E15_DetalheCupomFiscal));
            if (e15List.IsEmpty())
            {
                e15List = ConventeEmListaDeE15(file.Where(f => f.GetType() == typeof(E15_DetalheCupomFiscal_Layout2)));
            }

            #endregion Pralela com as informações do arquivo
            // Complete is called only at the very end; the early returns for a missing entity or
            // an already imported Z reduction leave without calling it.
            using (var transManager = TransManager.GetTrans(isFreeTrans: true))
            {
                // GetEntityFromCnpj compares against the CNPJ exactly as read from the E01 line.
                var entity = GetEntityFromCnpj(e01.Cnpj);
                if (entity is null)
                {
                    if (importarViaServico)
                    {
                        _fileService.MoveToDidntFindEntity(fileName);
                        return;
                    }
                    throw new Exception(String.Format("Não encontrado entidade com o CNPJ {0}", e01.Cnpj));
                }

                var ecf = GetOrSaveEcf(e01, entity);

                // importado becomes true as soon as one Z reduction of this ECF is already stored;
                // the method then returns before anything else is saved.
                List<MovEcf> movEcfList = GetOrSaveMovEcf(ecf, e12List, e01, e02, out bool importado);

                List<MovEcfItem> movEcfItemList;
                List<MovEcfImposto> movEcfImpostoList;
                // With no E12 at all, a single header is built from E01/E02 with zero sales.
                // Because VendaBruta is 0, the item and tax builders skip it, so only the header
                // is saved. The grand total is the same at start and end.
                if (movEcfList.Count == 0)
                {
                    var dataEmissao = e01.DataInicial;
                    var contadorReducaoZ = e01.ContadorReducaoZInicioPeriodo;
                    var contadorReinicioOperacao = e02.ContadorReinicioOperacao;
                    var movEcf = new MovEcf
                    {
                        ECF = ecf.ID,
                        DataEmissao = dataEmissao,
                        ContadorReducaoZ = contadorReducaoZ,
                        COOReinicio = contadorReinicioOperacao,
                        COOInicial = e01.ContadorReducaoZInicioPeriodo,
                        COOFinal = e01.ContadorReducaoZFinalPeriodo,
                        GrandeTotalInicial = e02.GrantTotalGeral,
                        GrandeTotalFinal = e02.GrantTotalGeral,
                        VendaBruta = 0,
                        Desconto = 0,
                        Acresimcos = 0,
                        Cancelamentos = 0,
                        SubstituicaoTributaria = 0,
                        Isentos = 0,
                        CupomCancelado = false,
                        EcfOrigemImportacaoEnum = EcfOrigemImportacaoEnum.Cat52,
                    };
                    movEcfList.Add(movEcf);
                }

                if (importado)
                {
                    return;
                }

                // Headers are saved before items and taxes are built, because those copy movEcf.ID
                // into MovEcfId and MovECF.
                DBTaxOne.SaveLines<MovEcf>(movEcfList);
                movEcfItemList = GetOrSaveMovEcfItem(ecf, movEcfList, e15List, e14List);

                movEcfImpostoList = GetOrSaveMovEcfImposto(ecf, movEcfList, movEcfItemList, e13List);

                // In Truncate mode the tax rows already hold the truncation difference in
                // ValorDiferenca (set by GetImpostoTruncate), and AjustarLinhasDoImposto spreads
                // that difference over the item ICMS values.
                if(ecf.EcfTipoImpostoEnum == EcfTipoImpostoEnum.Truncate)
                {
                    AjustarLinhasDoImposto(movEcfItemList, movEcfImpostoList);
                }

                // Overwrites the totalizer numbers parsed from the E13 codes with 1, 2, 3... in
                // ascending rate order.
                UpdateTotalizadorImposto(movEcfImpostoList);

                // Skipped when no items were built, for example when every header has VendaBruta
                // 0.
                if (movEcfItemList.Count > 0)
                {
                    UpdateFieldsMovEcf(movEcfList, movEcfItemList, e14List, e13List);
                }

                // For each header, the entity is reloaded and the whole item list of the file, not
                // only that header's items, is passed to UpdateItemsByDetermination.
                if (ecf.AtualizarAutomaticamente)
                {
                    foreach (var movECF in movEcfList)
                    {
                        var entidade = DBTaxOne.GetByKey<Entidade>(ecf.Entidade);
                        var movEcfService = new MovEcfService();

                        movEcfService.UpdateItemsByDetermination(ecf, entidade, movECF, movEcfItemList, ecf.Parceiro, ecf.Utilizacao);
                    }
                }

                // Items and taxes are saved last, so the saved rows carry the distributed
                // discounts, the truncation adjustments, the renumbered totalizers and any
                // determination changes.
                DBTaxOne.SaveLines(movEcfItemList);

                DBTaxOne.SaveLines(movEcfImpostoList);

                transManager.Complete();
            }
        }

        /// <summary>
        /// Copies each layout 2 E15 field by field into a standard E15_DetalheCupomFiscal. The
        /// typed foreach casts every element, so the input must hold only
        /// E15_DetalheCupomFiscal_Layout2 objects, as the caller's type filter guarantees. The
        /// result is returned as IEnumerable&lt;object&gt; so it can replace the caller's query.
        /// </summary>
        private static IEnumerable<object> ConventeEmListaDeE15(IEnumerable<object> enumerable)
        {
            var e15List = new List<E15_DetalheCupomFiscal>();
            foreach (E15_DetalheCupomFiscal_Layout2 e15_Layout2 in enumerable)
            {
                var e15 = new E15_DetalheCupomFiscal();
                e15.Tipo = e15_Layout2.Tipo;
                e15.NumeroFabricacao = e15_Layout2.NumeroFabricacao;
                e15.MfAdicional = e15_Layout2.MfAdicional;
                e15.ModeloEcf = e15_Layout2.ModeloEcf;
                e15.NumeroOrdemUsuarioEcf = e15_Layout2.NumeroOrdemUsuarioEcf;
                e15.NumeroContadorOrdemOperacao = e15_Layout2.NumeroContadorOrdemOperacao;
                e15.NumeroContadorRespectivoDocumentoEmitido = e15_Layout2.NumeroContadorRespectivoDocumentoEmitido;
                e15.NumeroItem = e15_Layout2.NumeroItem;
                e15.CodigoProdutoOuServico = e15_Layout2.CodigoProdutoOuServico;
                e15.DescricaoProdutoOuServico = e15_Layout2.DescricaoProdutoOuServico;
                e15.Quantidade = e15_Layout2.Quantidade;
                e15.Unidade = e15_Layout2.Unidade;
                e15.ValorUnitario = e15_Layout2.ValorUnitario;
                e15.ValorDescontoItem = e15_Layout2.ValorDescontoItem;
                e15.ValorAcrescimoItem = e15_Layout2.ValorAcrescimoItem;
                e15.ValorTotalLiquido = e15_Layout2.ValorTotalLiquido;
                e15.CodigoTotalizadorParcial = e15_Layout2.CodigoTotalizadorParcial;
                e15.IndicadorCancelamento = e15_Layout2.IndicadorCancelamento;
                e15.QuantidadeCancelada = e15_Layout2.QuantidadeCancelada;
                e15.ValorCancelado = e15_Layout2.ValorCancelado;
                e15.ValorCancelamentoAcrescimo = e15_Layout2.ValorCancelamentoAcrescimo;
                e15.IndicadorArredondamento = e15_Layout2.IndicadorArredondamento;
                e15.QuantidadeCasasDecimaisQuantidade = e15_Layout2.QuantidadeCasasDecimaisQuantidade;
                e15.QuantidadeCasasDecimaisValorUnitario = e15_Layout2.QuantidadeCasasDecimaisValorUnitario;
                e15List.Add(e15);
            }
            return e15List;
        }

        /// <summary>
        /// Same copy for E14 receipt headers: each E14_CupomFiscal_Layout2 becomes an
        /// E14_CupomFiscal with the listed fields.
        /// </summary>
        private static IEnumerable<object> ConventeEmListaDeE14(IEnumerable<object> enumerable)
        {
            var e14List = new List<E14_CupomFiscal>();
            foreach (E14_CupomFiscal_Layout2 e14_Layout2 in enumerable)
            {
                var e14 = new E14_CupomFiscal();
                e14.Tipo = e14_Layout2.Tipo;
                e14.NumeroFabricacao = e14_Layout2.NumeroFabricacao;
                e14.MfAdicional = e14_Layout2.MfAdicional;
                e14.ModeloEcf = e14_Layout2.ModeloEcf;
                e14.NumeroOrdemUsuarioEcf = e14_Layout2.NumeroOrdemUsuarioEcf;
                e14.NumeroContadorRespectivoDocumentoEmitido = e14_Layout2.NumeroContadorRespectivoDocumentoEmitido;
                e14.NumeroContadorOrdemProducao = e14_Layout2.NumeroContadorOrdemProducao;
                e14.DataInicioEmissao = e14_Layout2.DataInicioEmissao;
                e14.SubTotalDocumento = e14_Layout2.SubTotalDocumento;
                e14.DescontoSubTotal = e14_Layout2.DescontoSubTotal;
                e14.IndicadorTipoDesconto = e14_Layout2.IndicadorTipoDesconto;
                e14.AcrescimoSubTotal = e14_Layout2.AcrescimoSubTotal;
                e14.IndicadorTipoAcrescimo = e14_Layout2.IndicadorTipoAcrescimo;
                e14.ValorTotalLiquido = e14_Layout2.ValorTotalLiquido;
                e14.IndicadorCancelamento = e14_Layout2.IndicadorCancelamento;
                e14.CancelamentoAcrescimoSubTotal = e14_Layout2.CancelamentoAcrescimoSubTotal;
                e14.OrdemAplicacaoDescontoAcrescimo = e14_Layout2.OrdemAplicacaoDescontoAcrescimo;
                e14.NomeAdquirente = e14_Layout2.NomeAdquirente;
                e14.CnpjOrCpf = e14_Layout2.CnpjOrCpf;
                e14List.Add(e14);
            }
            return e14List;
        }

        /// <summary>
        /// Same copy for E12 Z reduction records: each E12_RelacaoReducaoZ_Layout2 becomes an
        /// E12_RelacaoReducaoZ with the listed fields.
        /// </summary>
        private static IEnumerable<object> ConventeEmListaDeE12(IEnumerable<object> enumerable)
        {
            var e12List = new List<E12_RelacaoReducaoZ>();
            foreach (E12_RelacaoReducaoZ_Layout2 e12_Layout2 in enumerable)
            {
                var e12 = new E12_RelacaoReducaoZ();
                e12.Tipo = e12_Layout2.Tipo;
                e12.NumeroFabricacao = e12_Layout2.NumeroFabricacao;
                e12.MfAdicional = e12_Layout2.MfAdicional;
                e12.ModeloEcf = e12_Layout2.ModeloEcf;
                e12.NumeroOrdemUsuarioEcf = e12_Layout2.NumeroOrdemUsuarioEcf;
                e12.NumeroContadorReducaoZ = e12_Layout2.NumeroContadorReducaoZ;
                e12.NumeroContadorOrdemOperacao = e12_Layout2.NumeroContadorOrdemOperacao;
                e12.NumeroContadorReinicioOperacao = e12_Layout2.NumeroContadorReinicioOperacao;
                e12.DataMovimento = e12_Layout2.DataMovimento;
                e12.DataEmissao = e12_Layout2.DataEmissao;
                e12.HoraEmissao = e12_Layout2.HoraEmissao;
                e12.VendaBrutaDia = e12_Layout2.VendaBrutaDia;
                e12.IncidenciaDescontoIssqn = e12_Layout2.IncidenciaDescontoIssqn;
                e12List.Add(e12);
            }
            return e12List;
        }

        /// <summary>
        /// For each tax row, walks all items, not only those of its rate, and touches only items
        /// whose ValorIcms has more than two decimals. The first such item is set to its truncated
        /// value. Later items become their original value minus the difference still open, which
        /// shrinks by each item's truncated amount until it reaches zero or below. Example:
        /// difference 0.015; item 1.234 becomes 1.23 and 0.011 stays open; the next item 2.345
        /// becomes 2.334 and 0.006 stays open.
        /// </summary>
        private static void AjustarLinhasDoImposto(List<MovEcfItem> movEcfItemList, List<MovEcfImposto> movEcfImpostoList)
        {
            foreach (var movEcfImposto in movEcfImpostoList)
            {
                // Starts from the tax row's truncation difference, which is zero or positive.
                decimal valorDiferenca = movEcfImposto.ValorDiferenca;
                bool primeiraIteracao = true;
                foreach (var movEcfItem in movEcfItemList)
                {
                    // Items changed by an earlier tax row are seen again by the next row, because
                    // the check reads the current ValorIcms.
                    if (HasMoreThanTwoDecimalPlaces(movEcfItem.ValorIcms) == false)
                    {
                        continue;
                    }
                    movEcfItem.ValorIcmsOriginal = movEcfItem.ValorIcms;
                    // Truncates toward zero to two places: 4.6764 becomes 4.67, and
                    // ValorIcmsDiferenca is -0.0064.
                    movEcfItem.ValorIcms = (Math.Truncate(100 * movEcfItem.ValorIcmsOriginal)) / 100;
                    movEcfItem.ValorIcmsDiferenca = movEcfItem.ValorIcms - movEcfItem.ValorIcmsOriginal;

                    decimal diferenca = movEcfItem.ValorIcmsDiferenca;

                    if (primeiraIteracao == true)
                    {
                        movEcfItem.ValorIcms = movEcfItem.ValorIcmsOriginal + diferenca;
                    }
                    else
                    {
                        movEcfItem.ValorIcms = movEcfItem.ValorIcmsOriginal - valorDiferenca;
                    }

                    valorDiferenca -= Math.Abs(diferenca);
                    primeiraIteracao = false;

                    // Checked only after an item is processed, so even a row whose difference is
                    // zero changes the first qualifying item.
                    if (valorDiferenca <= 0)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Numbers the rows 1, 2, 3... by ascending Aliquota, across all headers together. Example:
        /// rates 18, 7 and 12 get 3, 1 and 2.
        /// </summary>
        private static void UpdateTotalizadorImposto(IEnumerable<MovEcfImposto> movEcfImpostoList)
        {
            var i = 1;
            foreach (var movEcfImposto in movEcfImpostoList.OrderBy(v => v.Aliquota))
            {
                movEcfImposto.NTotalizador = i;
                i++;
            }
        }

        /// <summary>
        /// Recomputes each header's totals from its own items, where Situacao "02" marks a
        /// cancelled item. Substitution and exempt totals are net values (line total minus discount
        /// plus surcharge) of non-cancelled items; cancellations add line total plus surcharge.
        /// Example: a non-cancelled substitution item of 10 with discount 1 adds 9; a cancelled
        /// item of 5 with surcharge 0.5 adds 5.5 to Cancelamentos.
        /// </summary>
        private static void UpdateFieldsMovEcf(IEnumerable<MovEcf> movEcfList, IEnumerable<MovEcfItem> movEcfItemList, IEnumerable<object> e14List, IEnumerable<object> e13List)
        {
            var e14ListApenasE14 = e14List.Cast<E14_CupomFiscal>().ToList();
            foreach (var movEcf in movEcfList)
            {
                var movEcfItensDoMovEcfEncontrado = movEcfItemList.Where(v => v.MovEcfId == movEcf.ID).ToList();

                var substituicaoTributaria = movEcfItensDoMovEcfEncontrado.Where(v => v.Substituicao && v.Situacao != "02").Sum(v => v.PrecoItem - v.ValorDesconto + v.ValorAcrescimos);
                var isentos = movEcfItensDoMovEcfEncontrado.Where(v => v.Isento && v.Situacao != "02").Sum(v => v.PrecoItem - v.ValorDesconto + v.ValorAcrescimos);
                var cancelamento = movEcfItensDoMovEcfEncontrado.Where(v => v.Situacao == "02").Sum(v => v.PrecoItem + v.ValorAcrescimos);
                var desconto = movEcfItensDoMovEcfEncontrado.Where(v => v.Situacao != "02").Sum(v => v.ValorDesconto);
                var acrescimo = movEcfItensDoMovEcfEncontrado.Where(v => v.Situacao != "02").Sum(v => v.ValorAcrescimos);

                movEcf.SubstituicaoTributaria = substituicaoTributaria;
                movEcf.Cancelamentos = cancelamento;
                movEcf.Desconto = desconto;
                movEcf.Acresimcos = acrescimo;
                movEcf.Isentos = isentos;
                // The end total is the start total plus this header's gross sales, as set in
                // GetOrSaveMovEcf.
                movEcf.GrandeTotalFinal = movEcf.GrandeTotalInicial + movEcf.VendaBruta;
                // Uses the lowest document counter over all E14 receipts in the file, so every
                // header gets the same starting COO.
                movEcf.COOInicial = e14ListApenasE14.Min(v => v.NumeroContadorRespectivoDocumentoEmitido);
                movEcf.Update();
            }
        }

        /// <summary>
        /// Builds one tax row per E13 line of each header with positive gross sales, matched by Z
        /// reduction counter. An E13 whose code matches no taxed setting yields totalizer 0 and is
        /// skipped. A row already stored for the same header and rate is reused as it is. Rows
        /// built in this run are not in the database yet, so two E13 lines with the same rate each
        /// produce a new row.
        /// </summary>
        private static List<MovEcfImposto> GetOrSaveMovEcfImposto(ECF ecf, IEnumerable<MovEcf> movEcfList, List<MovEcfItem> movEcfItemList, IEnumerable<object> e13List)
        {
            var movEcfImpostoList = new List<MovEcfImposto>();

            foreach (var movEcf in movEcfList)
            {
                if (movEcf.VendaBruta <= 0)
                {
                    continue;
                }
                #region Totalizador

                foreach (var e13 in e13List.Where(v => ((E13_DetalheReducaoZ)v).NumeroContadorReducaoZ == movEcf.ContadorReducaoZ))
                {
                    var numeroTotalizador = GetNumeroTotalizador(((E13_DetalheReducaoZ)e13).CodigoTotalizadorParcial);
                    var aliquotaIcms = GetAliquotaIcms(((E13_DetalheReducaoZ)e13).CodigoTotalizadorParcial);
                    if (numeroTotalizador != 0)
                    {
                        var movEcfImposto = DBTaxOne
                            .GetAll<MovEcfImposto>(
                                new KeyValuePair<string, object>(MovEcfImposto.FieldsName.MovECF, movEcf.ID),
                                new KeyValuePair<string, object>(MovEcfImposto.FieldsName.Aliquota, aliquotaIcms)
                            )
                            .FirstOrDefault();

                        if (movEcfImposto is not null)
                        {
                            movEcfImpostoList.Add(movEcfImposto);
                            continue;
                        }

                        // Sums only non-cancelled items of the same header, issue date and rate.
                        // BaseIcms and ValorIcms at this point already include the receipt
                        // discounts and surcharges distributed by GetOrSaveMovEcfItem.
                        var movEcfItemLista = movEcfItemList.Where(v => v.MovEcfId == movEcf.ID && v.DataEmissao == movEcf.DataEmissao && v.AliqIcms == aliquotaIcms && v.Situacao != "02");
                        var baseCalculo = movEcfItemLista.Sum(v => v.BaseIcms);
                        var valorImposto = movEcfItemLista.Sum(v => v.ValorIcms);

                        movEcfImposto = new MovEcfImposto
                        {
                            MovECF = movEcf.ID,
                            BaseCalculo = baseCalculo,
                            Aliquota = aliquotaIcms,
                            ValorImpostoOriginal = valorImposto,
                            NTotalizador = numeroTotalizador,
                        };
                        // The ECF's mode decides Imposto: None keeps the raw sum; Round uses
                        // Math.Round to two places, which rounds midpoints to even; Truncate also
                        // fills ValorDiferenca. Only Truncate sets ValorDiferenca here.
                        switch (ecf.EcfTipoImpostoEnum)
                        {
                            case EcfTipoImpostoEnum.None:
                                movEcfImposto.Imposto = valorImposto;
                                break;
                            case EcfTipoImpostoEnum.Round:
                                movEcfImposto.Imposto = Math.Round(valorImposto, 2);
                                break;
                            case EcfTipoImpostoEnum.Truncate:
                                GetImpostoTruncate(movEcfImposto);
                                break;
                        }
                        movEcfImpostoList.Add(movEcfImposto);
                    }
                }

                #endregion Totalizador
            }
            return movEcfImpostoList;
        }

        /// <summary>
        /// Example: an original of 12.3456 gives Imposto 12.34 and ValorDiferenca 0.0056. Values
        /// with two decimals or fewer are kept, with a zero difference.
        /// </summary>
        static void GetImpostoTruncate(MovEcfImposto movEcfImposto)
        {
            if (HasMoreThanTwoDecimalPlaces(movEcfImposto.ValorImpostoOriginal))
            {
                var imposto = (Math.Truncate(100 * movEcfImposto.ValorImpostoOriginal)) / 100;
                movEcfImposto.ValorDiferenca = movEcfImposto.ValorImpostoOriginal - imposto;
                movEcfImposto.Imposto = imposto;
            }
            else
            {
                movEcfImposto.ValorDiferenca = 0;
                movEcfImposto.Imposto = movEcfImposto.ValorImpostoOriginal;
            }
        }

        /// <summary>
        /// Uses the first taxed setting whose regular expression matches. The code is split on
        /// every character of SubCodigo and the first part is parsed as the totalizer number.
        /// Example: if SubCodigo were "T", the code 01T1800 would give 1 here and 18 in
        /// GetAliquotaIcms. No match gives 0; a non-numeric part makes Convert throw.
        /// </summary>
        private static int GetNumeroTotalizador(string pCodigoTotalizador)
        {
            foreach (var item in _cat52SettingList.Where(v => v.Tributado))
            {
                var regularExpression = new Regex(item.ExpressaoRegular);
                if (regularExpression.IsMatch(pCodigoTotalizador))
                {
                    return Convert.ToInt32(pCodigoTotalizador.Split(item.SubCodigo.ToArray())[0]);
                }
            }

            return 0;
        }

        /// <summary>
        /// Same match as GetNumeroTotalizador, but parses the second part and divides it by 100, so
        /// four digits carry two implied decimals. Returns 0 when no taxed setting matches.
        /// </summary>
        private static decimal GetAliquotaIcms(string pCodigoTotalizador)
        {
            foreach (var item in _cat52SettingList.Where(v => v.Tributado))
            {
                var regularExpression = new Regex(item.ExpressaoRegular);
                if (regularExpression.IsMatch(pCodigoTotalizador))
                {
                    return Convert.ToDecimal(pCodigoTotalizador.Split(item.SubCodigo.ToArray())[1]) / 100;
                }
            }

            return 0;
        }

        /// <summary>
        /// Assigns each E15 line to the header with the smallest COOFinal above the line's
        /// operation counter. Example: headers closing at 100 and 250; a line at 120 goes to the
        /// second, a line at 90 to the first. Lines at or above every COOFinal, or owned by a
        /// header with zero sales, produce no item. An E15 without a matching E14 gets an empty,
        /// non-cancelled header.
        /// </summary>
        private static List<MovEcfItem> GetOrSaveMovEcfItem(ECF ecf, IEnumerable<MovEcf> movEcfList, IEnumerable<object> e15List, IEnumerable<object> e14List)
        {
            var e14ListApenasE14s = e14List.Cast<E14_CupomFiscal>().ToList();
            var e15ListApenasE15s = e15List.Cast<E15_DetalheCupomFiscal>().ToList();
            // The catalog must be loaded before items are built, because GetMovEcfItemFromFile
            // reads _items through ObterItemCode.
            CarregarItensDoCatalogo(ecf, e15ListApenasE15s);

            var movEcfItemList = new List<MovEcfItem>();
            var listaDeCupomFiscalComDescontoOuAcrescimos = new List<E14_CupomFiscal>();
            foreach (var movECF in movEcfList.Where(c => c.VendaBruta > 0))
            {
                foreach (var e15 in e15ListApenasE15s.Where(v => movEcfList.Where(m => m.COOFinal > v.NumeroContadorOrdemOperacao).OrderBy(m => m.COOFinal).FirstOrDefault() == movECF))
                {
                    var e14 = e14ListApenasE14s.FirstOrDefault(v => v.NumeroContadorRespectivoDocumentoEmitido == e15.NumeroContadorRespectivoDocumentoEmitido);
                    if (e14 == null)
                    {
                        e14 = new E14_CupomFiscal { IndicadorCancelamento = false };
                    }

                    var movEcfItem = GetMovEcfItemFromFile(ecf, movECF, e14, e15);

                    movEcfItemList.Add(movEcfItem);
                }
            }

            // Receipts with both a discount and a surcharge are listed once, taken from the
            // discount set.
            var e14CupomFiscalComDesconto = e14ListApenasE14s.Where(v => v.DescontoSubTotal > 0);
            var e14CupomFiscalComAcrescimo = e14ListApenasE14s.Where(v => v.AcrescimoSubTotal > 0);
            listaDeCupomFiscalComDescontoOuAcrescimos.AddRange(e14CupomFiscalComDesconto);
            listaDeCupomFiscalComDescontoOuAcrescimos.AddRange(e14CupomFiscalComAcrescimo.Except(e14CupomFiscalComDesconto));
            foreach (var cupomFiscal in listaDeCupomFiscalComDescontoOuAcrescimos)
            {
                // Items are linked to their receipt because GetMovEcfItemFromFile stores the E15
                // operation counter in CupomFiscal.
                var movEcfItemListDaEmissaoDoCupomFiscal = movEcfItemList.Where(v => v.CupomFiscal == cupomFiscal.NumeroContadorOrdemProducao);

                foreach (var movEsfItemDaListaDaEmissaoDoCupomFiscal in movEcfItemListDaEmissaoDoCupomFiscal)
                {
                    var cancelado = movEsfItemDaListaDaEmissaoDoCupomFiscal.Situacao == "02";
                    // Surcharges go to every item, cancelled ones included, shared by all items'
                    // line totals. BaseIcms grows by the share, and ValorIcms is recomputed at the
                    // item's rate, which stays 0 for cancelled or untaxed items.
                    if (ecf.DistribuirAcrescimo && cupomFiscal.AcrescimoSubTotal > 0)
                    {
                        var acrescimoCupom = CalcularAcrescimoCupomFiscalLinha(cupomFiscal, movEcfItemListDaEmissaoDoCupomFiscal.Count(),
                            movEcfItemListDaEmissaoDoCupomFiscal.Sum(v => v.PrecoItem), movEsfItemDaListaDaEmissaoDoCupomFiscal.PrecoItem);
                        movEsfItemDaListaDaEmissaoDoCupomFiscal.ValorAcrescimos += acrescimoCupom;
                        movEsfItemDaListaDaEmissaoDoCupomFiscal.BaseIcms += acrescimoCupom;
                        movEsfItemDaListaDaEmissaoDoCupomFiscal.ValorIcms = movEsfItemDaListaDaEmissaoDoCupomFiscal.BaseIcms * Convert.ToDecimal(movEsfItemDaListaDaEmissaoDoCupomFiscal.AliqIcms) / 100;
                    }

                    // Discounts skip cancelled items. The line count excludes cancelled items,
                    // while the total of line values includes them. BaseIcms and ValorIcms are
                    // reduced only when the base is positive.
                    if (ecf.DistribuirDesconto && cupomFiscal.DescontoSubTotal > 0 && !cancelado)
                    {
                        var descontoCupom = CalculaDescontoCupomFiscalLinha(
                            cupomFiscal,
                            movEcfItemListDaEmissaoDoCupomFiscal.Count(c => c.Situacao != "02"),
                            movEcfItemListDaEmissaoDoCupomFiscal.Sum(v => v.PrecoItem),
                            movEsfItemDaListaDaEmissaoDoCupomFiscal.PrecoItem
                        );
                        movEsfItemDaListaDaEmissaoDoCupomFiscal.ValorDesconto += descontoCupom;
                        if (movEsfItemDaListaDaEmissaoDoCupomFiscal.BaseIcms > 0)
                        {
                            movEsfItemDaListaDaEmissaoDoCupomFiscal.BaseIcms -= descontoCupom;
                            movEsfItemDaListaDaEmissaoDoCupomFiscal.ValorIcms = movEsfItemDaListaDaEmissaoDoCupomFiscal.BaseIcms * Convert.ToDecimal(movEsfItemDaListaDaEmissaoDoCupomFiscal.AliqIcms) / 100;
                        }
                    }
                }
            }

            return movEcfItemList;
        }

        /// <summary>
        /// Runs only when the ECF takes item codes from the partner catalog, and throws when the
        /// entity has no CardCode. The raw product codes of all E15 lines are looked up, before any
        /// zero stripping. Each key is stored with its first item, or with a placeholder item whose
        /// CardCode is empty.
        /// </summary>
        private static void CarregarItensDoCatalogo(ECF ecf, List<E15_DetalheCupomFiscal> itensCuponsFiscais)
        {
            if (ecf.ItemPorCatalogoDoParceiro == false)
            {
                return;
            }
            var entidade = DBTaxOne.GetByKey<Entidade>(ecf.Entidade);
            if (string.IsNullOrEmpty(entidade.CardCode))
            {
                throw new Exception("Parceiro de negócios não foi informado no cadastro de entidades");
            }
            var cardCode = entidade.CardCode;

            var itemsId = itensCuponsFiscais.Select(c => c.CodigoProdutoOuServico).ToArray();

            var items = _itemService.ObterItemDoCatalogo(entidade.CompanyDb, cardCode, true, itemsId);

            _items.Clear();

            foreach (var item in items)
            {
                _items.Add
                (
                    new CatalogoItem
                    {
                        ItemCode = item.Key,
                        Item = item.Value.FirstOrDefault() ?? new Item() { CardCode = string.Empty }
                    }
                );
            }
        }

        /// <summary>
        /// Returns the receipt surcharge share of one line: all of it when the receipt has one
        /// line, otherwise surcharge × line value ÷ total of line values. Example: surcharge 3 on
        /// lines of 10 and 20 gives 1 and 2. With several lines and a total of 0, decimal division
        /// throws.
        /// </summary>
        private static decimal CalcularAcrescimoCupomFiscalLinha(E14_CupomFiscal cupomFiscal, int quantidadeLinhasCupom, decimal valorTotalLinhas, decimal valorLinha)
        {
            var valorDescontoOuAcrescimo = cupomFiscal.AcrescimoSubTotal;

            if (valorDescontoOuAcrescimo == 0)
            {
                return 0;
            }

            if (quantidadeLinhasCupom == 1)
            {
                return valorDescontoOuAcrescimo;
            }

            var valorAdicionarNoImposto = (valorDescontoOuAcrescimo * valorLinha) / valorTotalLinhas;

            return valorAdicionarNoImposto;
        }


        /// <summary>
        /// Same split for the receipt discount. Example: discount 3 on non-cancelled lines of 10
        /// and 20 gives 1 and 2. A single non-cancelled line takes the whole discount.
        /// </summary>
        private static decimal CalculaDescontoCupomFiscalLinha(E14_CupomFiscal cupomFiscal, int quantidadeLinhasCupom, decimal valorTotalLinhas, decimal valorLinha)
        {
            var valorDescontoOuAcrescimo = cupomFiscal.DescontoSubTotal;

            if (valorDescontoOuAcrescimo == 0)
            {
                return 0;
            }

            if (quantidadeLinhasCupom == 1)
            {
                return valorDescontoOuAcrescimo;
            }

            var valorAdicionarNoImposto = (valorDescontoOuAcrescimo * valorLinha) / valorTotalLinhas;

            return valorAdicionarNoImposto;
        }
        /// <summary>
        /// Builds one item from an E15 line. Quantity and unit price are stored as integers scaled
        /// by powers of ten. Example: Quantidade 2000 with 3 decimals gives 2; ValorUnitario 1299
        /// with 2 decimals gives 12.99. Item discount and surcharge are used unscaled. The item is
        /// cancelled ("02") when either the receipt or the line is flagged.
        /// </summary>
        private static MovEcfItem GetMovEcfItemFromFile(ECF ecf, MovEcf movECF, E14_CupomFiscal e14, E15_DetalheCupomFiscal e15)
        {
            var decimalQuantidade = (decimal)Math.Pow(10, e15.QuantidadeCasasDecimaisQuantidade);
            var decimalValorUnitario = (decimal)Math.Pow(10, e15.QuantidadeCasasDecimaisValorUnitario);

            var cancelado = e14.IndicadorCancelamento.GetValueOrDefault() || e15.IndicadorCancelamento.GetValueOrDefault();

            var movEcfItem = new MovEcfItem
            {
                MovEcfId = movECF.ID,
                CupomFiscal = e15.NumeroContadorOrdemOperacao,
                Quantidade = e15.Quantidade / decimalQuantidade,
                DataEmissao = movECF.DataEmissao,
                PrecoItem = e15.ValorUnitario / decimalValorUnitario,
                ValorPis = 0,
                ValorCofins = 0,
                Modelo = ecf.ModeloDocumentos,
                Situacao = cancelado ? "02" : "00",
                CpfCnpj = string.Empty,
                Nome = string.Empty,
                ValorDesconto = e15.ValorDescontoItem,
                ValorIcmsSt = 0,
                ValorAcrescimos = e15.ValorAcrescimoItem,
                ObjTypeId = 13,
                DocEntry = 0,
                CstCofins = "07",
                CstPis = "07",
                CodigoTotalizador = e15.CodigoTotalizadorParcial,
                ContaContabil = ecf.ContaContabil,
            };

            // TrimStart removes every leading zero, so 000123 becomes 123 and a code of only zeros
            // becomes empty.
            movEcfItem.ItemCode = ecf.RemoverZeroEsquerda ? e15.CodigoProdutoOuServico.TrimStart('0') : e15.CodigoProdutoOuServico;
            if (ecf.ItemPorCatalogoDoParceiro)
            {
                movEcfItem.ItemCodeArquivo = movEcfItem.ItemCode;
                // The code kept in ItemCodeArquivo is the stripped one, but the catalog is
                // searched with the raw E15 code.
                movEcfItem.ItemCode = ObterItemCode(e15, movEcfItem.ItemCode);
            }

            movEcfItem.Unidade = string.IsNullOrWhiteSpace(e15.Unidade) ? "UN" : e15.Unidade.Trim();

            var cat52Setting = GetCat52SettingFromItem(e15.CodigoTotalizadorParcial);
            // A "0" is prefixed to the setting's CST, so 60 becomes 060 and 40 becomes 040, which
            // set Substituicao and Isento below. The fallback setting's "000" becomes "0000".
            movEcfItem.CstIcms = "0" + cat52Setting.CstIcms;
            movEcfItem.Cfop = cat52Setting.Cfop;

            movEcfItem.AliqIcms = movEcfItem.Situacao == "02" ? 0 : GetAliquotaIcms(e15.CodigoTotalizadorParcial);
            // Must run while PrecoItem is still the unit price, because GetBaseIcms multiplies it
            // by the quantity. Example: 2 × 12.99 gives a base of 25.98 and, at 18, ValorIcms
            // 4.6764.
            movEcfItem.BaseIcms = movEcfItem.Situacao == "02" ? 0 : GetBaseIcms(movEcfItem);
            movEcfItem.ValorIcms = movEcfItem.Situacao == "02" ? 0 : (movEcfItem.BaseIcms * Convert.ToDecimal(movEcfItem.AliqIcms)) / 100;

            // From here on, PrecoItem holds the line total; every later sum and distribution uses
            // it.
            movEcfItem.PrecoItem = movEcfItem.Quantidade * movEcfItem.PrecoItem;
            movEcfItem.Isento = movEcfItem.CstIcms == "040";
            movEcfItem.Substituicao = movEcfItem.CstIcms == "060";

            return movEcfItem;
        }

        /// <summary>
        /// Looks up the catalog entry by the raw E15 code. A missing entry, or one whose item has
        /// an empty ItemCode, falls back to the code passed in.
        /// </summary>
        private static string ObterItemCode(E15_DetalheCupomFiscal e15, string itemCode)
        {
            var catalogoItem = _items.Where(c => c.ItemCode == e15.CodigoProdutoOuServico).FirstOrDefault();
            if (catalogoItem == null)
            {
                catalogoItem = new CatalogoItem()
                {
                    ItemCode = string.Empty,
                    Item = new Item()
                    {
                        ItemCode = itemCode
                    }
                };
            }

            if (string.IsNullOrEmpty(catalogoItem.Item.ItemCode))
            {
                return itemCode;
            }

            return catalogoItem.Item.ItemCode;
        }

        /// <summary>
        /// Formats the decimal with a dot separator and checks whether the text after the last dot
        /// has more than two characters. Example: 4.6764 gives true and 12.34 gives false. Trailing
        /// zeros kept by the decimal's scale count as places.
        /// </summary>
        private static bool HasMoreThanTwoDecimalPlaces(decimal pValue)
        {
            string[] stringOriginalValor = pValue.ToString(new System.Globalization.CultureInfo("en-US")).Split('.');
            if (stringOriginalValor.Count() == 0)
            {
                return false;
            }
            return stringOriginalValor.LastOrDefault().Length > 2;
        }

        /// <summary>
        /// Unlike the totalizer lookups, this one also considers untaxed settings. Without any
        /// match it uses CST 000 and CFOP 5102.
        /// </summary>
        private static Cat52Setting GetCat52SettingFromItem(string pCodigoTotalizador)
        {
            foreach (var item in _cat52SettingList)
            {
                var regularExpression = new Regex(item.ExpressaoRegular);
                if (regularExpression.IsMatch(pCodigoTotalizador))
                {
                    return item;
                }
            }

            return new Cat52Setting { CstIcms = "000", Cfop = "5102" };
        }

        /// <summary>
        /// Returns 0 for a rate of 0. Otherwise it computes unit price × quantity − discount +
        /// surcharge and rounds to two places, rounding midpoints to even.
        /// </summary>
        private static decimal GetBaseIcms(MovEcfItem movEcfItem)
        {
            decimal baseCalculo = 0;
            if (movEcfItem.AliqIcms == 0)
            {
                return baseCalculo;
            }

            baseCalculo =
                (movEcfItem.PrecoItem * movEcfItem.Quantidade)
                - movEcfItem.ValorDesconto
                + movEcfItem.ValorAcrescimos;

            return Math.Round(baseCalculo, 2);
        }

        /// <summary>
        /// Builds one header per E12. A year of 2000 in the movement date is replaced by the E01
        /// start date, and zero counters by the E01/E02 values. Example: E02 grand total 10000 and
        /// day sales 800 give a start of 9200 and an end of 10000. COOFinal comes from the E12
        /// operation counter, which GetOrSaveMovEcfItem uses to assign E15 lines.
        /// </summary>
        static List<MovEcf> GetOrSaveMovEcf(ECF ecf, IEnumerable<object> e12List, E01_IdentificacaoEcf e01, E02_IndenticicaoAtualContribuinteUsuario e02, out bool importado)
        {
            List<MovEcf> movEcfList = new List<MovEcf>();
            importado = false;
            foreach (E12_RelacaoReducaoZ e12 in e12List)
            {
                var dataEmissao = e12.DataMovimento.Year == 2000 ? e01.DataInicial : e12.DataMovimento;
                var contadorReducaoZ = e12.NumeroContadorReducaoZ == 0 ? e01.ContadorReducaoZInicioPeriodo : e12.NumeroContadorReducaoZ;
                var contadorReinicioOperacao = e12.NumeroContadorReinicioOperacao == 0 ? e02.ContadorReinicioOperacao : e12.NumeroContadorReinicioOperacao;

                // SingleOrDefault throws when two stored headers share this ECF and counter.
                var jaDurament = DBTaxOne.GetAll<MovEcf>(
                    new KeyValuePair<string, object>(MovEcf.FieldsName.ECF, ecf.ID),
                    new KeyValuePair<string, object>(MovEcf.FieldsName.ContadorReducaoZ, contadorReducaoZ)
                ).SingleOrDefault();

                // Stops at the first Z reduction already stored and returns with importado set;
                // the headers built so far stay in the list, and the remaining E12 records are not
                // read.
                if(jaDurament is not null)
                {
                    movEcfList.Add(jaDurament);
                    importado = true;
                    return movEcfList;
                }

                var movEcf = new MovEcf
                {
                    ECF = ecf.ID,
                    DataEmissao = dataEmissao,
                    ContadorReducaoZ = contadorReducaoZ,
                    COOReinicio = contadorReinicioOperacao,
                    COOInicial = e01.ContadorReducaoZInicioPeriodo,
                    COOFinal = e12.NumeroContadorOrdemOperacao,
                    GrandeTotalInicial = e02.GrantTotalGeral - e12.VendaBrutaDia,
                    GrandeTotalFinal = e02.GrantTotalGeral,
                    VendaBruta = e12.VendaBrutaDia,
                    Desconto = 0,
                    Acresimcos = 0,
                    Cancelamentos = 0,
                    SubstituicaoTributaria = 0,
                    Isentos = 0,
                    CupomCancelado = false,
                    EcfOrigemImportacaoEnum = EcfOrigemImportacaoEnum.Cat52,
                };
                movEcfList.Add(movEcf);
            }
            return movEcfList;
        }

        /// <summary>
        /// Matches the ECF by entity and serial number, taken from NumeroFabricacao. More than one
        /// match throws, one is returned, and none creates and saves a new ECF. The new ECF gets
        /// fixed values for agency, register and document model, its store and ECF number from the
        /// E01 sequence number, and the entity's UF. Its other settings keep their defaults.
        /// </summary>
        static ECF GetOrSaveEcf(E01_IdentificacaoEcf e01, Entidade entity)
        {
            var ecfEncontrados = DBTaxOne.GetAll<ECF>(
                new KeyValuePair<string, object>(ECF.FieldsName.Entidade, entity.ID),
                new KeyValuePair<string, object>(ECF.FieldsName.NSerie, e01.NumeroFabricacao)
            );

            if (ecfEncontrados.Count > 1)
            {
                throw new Exception(
                    String.Format("Foi encontrado 2 ECF's na entidade [{0}] com o mesmo número de série[{1}]",
                    entity.ID,
                    e01.NumeroFabricacao)
                    );
            }

            var ecfEncontrado = ecfEncontrados.FirstOrDefault();
            if (ecfEncontrado is not null)
            {
                return ecfEncontrado;
            }

            var ecf = new ECF
            {
                Entidade = entity.ID,
                Agencia = "123",
                Caixa = 123,
                ModeloEcf = e01.ModeloEcf,
                ModeloDocumentos = "2D",
                Loja = e01.NumeroSequenciaEcf,
                NECF = e01.NumeroSequenciaEcf,
                UF = entity.UF,
                NSerie = e01.NumeroFabricacao
            };

            DBTaxOne.Save(ecf);

            return ecf;
        }

        /// <summary>
        /// Loads every entity and returns the first whose CNPJ, passed through NoSimbols, equals
        /// the value from the file, or null when none does.
        /// </summary>
        static Entidade GetEntityFromCnpj(string pCnpj)
        {
            return DBTaxOne.GetAll<Entidade>().FirstOrDefault(e => e.CNPJ.NoSimbols() == pCnpj);
        }

        /// <summary>
        /// Called by FileHelpers for each line, in file order. Blank lines return null, which makes
        /// the engine skip them. A non-blank line shorter than three characters makes Substring
        /// throw. An E01 line must be at least 166 characters long, because the layout version is
        /// read at offset 158.
        /// </summary>
        static Type GetRecordSelectorCat52(MultiRecordEngine engine, string recordString)
        {
            if (string.IsNullOrWhiteSpace(recordString))
            {
                return null;
            }

            string registro = recordString.Substring(0, 3);
            if (registro == "E01")
            {
                _layoutVersion = recordString.Substring(158, 8);
            }

            return VerifyRecord(registro);
        }

        /// <summary>
        /// Maps a record prefix to its class. For E12, E14, E15, E16 and E21 the layout 2 class is
        /// chosen when the version is exactly 02.00.00. Unknown prefixes return null, so those
        /// lines are skipped.
        /// </summary>
        static Type VerifyRecord(string recordType)
        {
            switch (recordType)
            {
                case "E00":
                    return typeof(E00_IdentificacaoSoftwareHouse);

                case "E01":
                    return typeof(E01_IdentificacaoEcf);

                case "E02":
                    return typeof(E02_IndenticicaoAtualContribuinteUsuario);

                case "E12":
                    if (_layoutVersion == "02.00.00")
                        return typeof(E12_RelacaoReducaoZ_Layout2);

                    return typeof(E12_RelacaoReducaoZ);

                case "E13":
                    return typeof(E13_DetalheReducaoZ);

                case "E14":
                    if (_layoutVersion == "02.00.00")
                        return typeof(E14_CupomFiscal_Layout2);

                    return typeof(E14_CupomFiscal);

                case "E15":
                    if (_layoutVersion == "02.00.00")
                        return typeof(E15_DetalheCupomFiscal_Layout2);

                    return typeof(E15_DetalheCupomFiscal);

                case "E16":
                    if (_layoutVersion == "02.00.00")
                        return typeof(E16_DemaisDocumentos_Layout2);

                    return typeof(E16_DemaisDocumentos);

                case "E21":
                    if (_layoutVersion == "02.00.00")
                        return typeof(E21_MeioPagamento_Layout2);

                    return typeof(E21_MeioPagamento);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Every class VerifyRecord can return must be registered here. A new engine is created on
        /// each call.
        /// </summary>
        static MultiRecordEngine GetEngineCat52()
        {
            var engine = new MultiRecordEngine(
                typeof(E00_IdentificacaoSoftwareHouse),
                typeof(E01_IdentificacaoEcf),
                typeof(E02_IndenticicaoAtualContribuinteUsuario),
                typeof(E12_RelacaoReducaoZ),
                typeof(E12_RelacaoReducaoZ_Layout2),
                typeof(E14_CupomFiscal),
                typeof(E14_CupomFiscal_Layout2),
                typeof(E13_DetalheReducaoZ),
                typeof(E15_DetalheCupomFiscal),
                typeof(E15_DetalheCupomFiscal_Layout2),
                typeof(E16_DemaisDocumentos),
                typeof(E16_DemaisDocumentos_Layout2),
                typeof(E21_MeioPagamento),
                typeof(E21_MeioPagamento_Layout2)
            );
            return engine;
        }
    }
}
