/*
 * Writes one 1000 line per stock item that has qualifying outputs in the period, each followed by
 * that item's child records. Append loads the company database of the store's establishment,
 * copies each store item into an Item, and fills a missing ICMS rate from the U_TX_AliqIcms item
 * column when that column exists. It then gathers the item's consumer-final, internal and
 * out-of-state outputs, and skips items with none. The field objects are shared across items and
 * rewritten for each one, and the chosen FECOP rate is also written into the store's
 * ParametrosItemRessarcimentoADRC before the children run.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST;
using GaldeZa.DI.RessarcimentoICMSADRCS.Bloco1;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Helpers;
using Obberel.DI;
using TaxOne.Tipos;
using System.Data;
using GaldeZa.DI.Entidades;
using System;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco1
{
    public class Registro1000 : Registro
    {
        private readonly IRessarcimentoADRCSTStore _ressarcimentoADRCSTfiscalStore;
        private readonly RessarcimentoIcmsADRCST _ressarcimentoICMSADRCST;

        /// <summary>
        /// These field objects are registered once by AddFields and reused for every item, so each
        /// Value must be reassigned on every pass or the previous item's value would be written
        /// again.
        /// </summary>
        private readonly Numerico _ind_FECOP = new Numerico("IND_FECOP", 1, true, false, 0);
        private readonly Alpha _cod_Item = new Alpha("COD_ITEM", 60, false, true);
        private readonly Numerico _cod_Barras = new Numerico("COD_BARRAS", 14, false, scale: 0);
        private readonly Numerico _cod_ANP = new Numerico("COD_ANP", 9, false, true, 0);
        private readonly Numerico _ncm = new Numerico("NCM", 8, true, true, 0);
        private readonly Alpha _cest = new Alpha("CEST", 7, false, true);
        private readonly Alpha _descr_Item = new Alpha("DESCR_ITEM", 150, false, true);
        private readonly Alpha _unid_Item = new Alpha("UNID_ITEM", 10, false, true);
        private readonly Numerico _aliq_ICMS_Item = new Numerico("ALIQ_ICMS_ITEM", 1, true, false, 2); 
        private readonly Numerico _aliq_FECOP = new Numerico("ALIQ_FECOP", 1, false, false, 2);
        private readonly Numerico _qtd_Tot_Entrada = new Numerico("QTD_TOT_ENTRADA", 1, false, false, 3);
        private readonly Numerico _qtd_Tot_Saida = new Numerico("QTD_TOT_SAIDA", 1, false, false, 3);
        
        public Registro1000(IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore, RessarcimentoIcmsADRCST ressarcimentoICMSADRCST)
            : base("1000")
        {
            _ressarcimentoADRCSTfiscalStore = ressarcimentoADRCSTfiscalStore;
            _ressarcimentoICMSADRCST = ressarcimentoICMSADRCST;

            NotIncludeLineDelimiter = true;

            AddFields();
        }

        private void AddFields()
        {
            AddField<Numerico>(_ind_FECOP);
            AddField<Alpha>(_cod_Item);
            AddField<Numerico>(_cod_Barras);
            AddField<Numerico>(_cod_ANP);
            AddField<Numerico>(_ncm);
            AddField<Alpha>(_cest);
            AddField<Alpha>(_descr_Item);
            AddField<Alpha>(_unid_Item);
            AddField<Numerico>(_aliq_ICMS_Item);
            AddField<Numerico>(_aliq_FECOP);
            AddField<Numerico>(_qtd_Tot_Entrada);
            AddField<Numerico>(_qtd_Tot_Saida);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            int estabelecimentoId = _ressarcimentoADRCSTfiscalStore.EntidadeId;
            var entidade = DBTaxOne.GetByKey<Entidade>(estabelecimentoId);
            var companydb = entidade.CompanyDb;

            // Checked once per Append rather than per item; when the column is absent no per-item
            // query is made and a zero rate stays zero.
            var existeUserFieldAliqIcms = Connection.Instance.ExistsColumn(companydb, TableType.OITM, "U_TX_AliqIcms");

            // Each store item is copied into a new Item, and only AliquotaIcms can differ: a
            // nonzero store rate is kept, otherwise the rate comes from the U_TX_AliqIcms column
            // when it exists, otherwise 0. E.g. a store rate of 0 with the column holding 18 gives
            // 18.
            foreach (var adrcItens in _ressarcimentoADRCSTfiscalStore.Itens.Select(adrcItens => new Item
                {
                    EstabelecimentoId = adrcItens.EstabelecimentoId,
                    Codigo = adrcItens.Codigo,
                    Descricao = adrcItens.Descricao,
                    Unidade = adrcItens.Unidade,
                    CodigoAnterior = adrcItens.CodigoAnterior,
                    CodigoBarras = adrcItens.CodigoBarras,
                    TipoItem = adrcItens.TipoItem,
                    TipoIsencao = adrcItens.TipoIsencao,
                    Fonte = adrcItens.Fonte,
                    CodigoExIpi = adrcItens.CodigoExIpi,
                    CodigoNaturezaReceita = adrcItens.CodigoNaturezaReceita,
                    Genero = adrcItens.Genero,
                    CodigoServico = adrcItens.CodigoServico,
                    AliquotaIcms = adrcItens.AliquotaIcms.IsZero() == false ? adrcItens.AliquotaIcms : existeUserFieldAliqIcms? this.ObterAliqIcmsUserField(companydb, adrcItens) : 0,
                    CodigoNcm = adrcItens.CodigoNcm,
                    NcmDescription = adrcItens.NcmDescription,
                    CodigoServicoFornecimento = adrcItens.CodigoServicoFornecimento,
                    CodigoClassificacaoItem = adrcItens.CodigoClassificacaoItem,
                    CodigoAtividadeEconomica = adrcItens.CodigoAtividadeEconomica,
                    CodigoTabelaBebidas = adrcItens.CodigoTabelaBebidas,
                    CodigoGrupoBebidas = adrcItens.CodigoGrupoBebidas,
                    MarcaComercialBebidas = adrcItens.MarcaComercialBebidas,
                    TipoMedicamento = adrcItens.TipoMedicamento,
                    Cest = adrcItens.Cest,
                    CestItem = adrcItens.CestItem,
                    IndApuracaoEstimulo = adrcItens.IndApuracaoEstimulo,
                    ProdutoGnre = adrcItens.ProdutoGnre,
                    ItemClass = adrcItens.ItemClass,
                    CodigoDeAtividadeDaDecleracaoDeServico = adrcItens.CodigoDeAtividadeDaDecleracaoDeServico,
                    CodigoDeServicoDaDeclaracaoDeSercvico = adrcItens.CodigoDeServicoDaDeclaracaoDeSercvico,
                    CodCombAnp = adrcItens.CodCombAnp,
                    TipoUtilizacao = adrcItens.TipoUtilizacao
                }))
            {
                // When ROTSt is true this flag is false, so the Where below rejects every row and
                // consumer-final outputs never count for the item.
                var condicaoDeRessarcimentoSt = !_ressarcimentoICMSADRCST.ROTSt;

                // Consumer-final outputs of this item count only when a CPF or CNPJ is filled in;
                // they are ordered by Item.
                var listaItensSaida = _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST.RessarcimentoSaidas
                    .SomenteItensComCodigo(adrcItens.Codigo)
                    .PrimeiroDigitoCFOP(IcmsADRCSTConts.CFOPConsumidorFinal)
                    .Where(c => (c.CPF != string.Empty || c.CNPJ != string.Empty) && condicaoDeRessarcimentoSt)
                    .OrderBy(c => c.Item)
                    .ToList();

                // Internal outputs need a non-blank CNPJ and a SimplesNacional value other than
                // the non-opting constant.
                var saidasInternas = _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST.RessarcimentoSaidas
                    .SomenteItensComCodigo(adrcItens.Codigo)
                    .PrimeiroDigitoCFOP(IcmsADRCSTConts.CFOPInterno)
                    .Where(c => !string.IsNullOrWhiteSpace(c.CNPJ) && c.SimplesNacional != IcmsADRCSTConts.NaoOptanteSimplesNacional)
                    .OrderBy(c => c.DataMov)
                    .ToList();

                // Out-of-state outputs are taken with no buyer filter.
                var saidasPorForaDoEstado = _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST.RessarcimentoSaidas
                    .SomenteItensComCodigo(adrcItens.Codigo)
                    .PrimeiroDigitoCFOP(IcmsADRCSTConts.CFOPOutrosEstados)
                    .OrderBy(c => c.DataMov)
                    .ToList();

                // The lists are concatenated in this order, and both the first FECOP match and the
                // output total below are taken from the combined list.
                var listaItens = new List<RessarcimentoADRCSTSaida>();

                listaItens.AddRange(listaItensSaida);
                listaItens.AddRange(saidasInternas);
                listaItens.AddRange(saidasPorForaDoEstado);

                // An item with no qualifying output gets neither a 1000 line nor child records.
                if (listaItens.Any())
                {
                    var entradasItens = _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST.RessarcimentoEntradas
                        .Where(c => c.Item == adrcItens.Codigo)
                        .ToList();

                    var devolucaoEntradasItens = _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST.RessarcimentoDevolucoesEntradas
                        .Where(c => c.Item == adrcItens.Codigo)
                        .ToList();

                    // The first output in the combined order with a positive FCP rate decides both
                    // IND_FECOP and ALIQ_FECOP.
                    var listaItensComFcpIcms = listaItens.FirstOrDefault(c => c.AliqFcpIcms > 0);

                    _ind_FECOP.Value = listaItensComFcpIcms != null ? "1" : "0";
                    _cod_Item.Value = adrcItens.Codigo;

                    // The barcode is looked up only when the DefCodBarraReg1000 setting is "S";
                    // otherwise the field is cleared so an earlier item's code is not carried
                    // over.
                    if (_ressarcimentoICMSADRCST.DefCodBarraReg1000 == "S")
                    {
                        var codBarra = this.ObterCodigoDeBarras(companydb, adrcItens.Codigo);
                        _cod_Barras.Value = codBarra;
                    }
                    else
                    {
                        _cod_Barras.Value = null;
                    }

                    _cod_ANP.Value = string.Empty;
                    _ncm.Value = adrcItens.CodigoNcm.NoSimbols();
                    _cest.Value = adrcItens.Cest.NoSimbols().NoSpaces();
                    _descr_Item.Value = adrcItens.Descricao.NoAccents().NoSimbols();
                    _unid_Item.Value = adrcItens.Unidade.NoSpaces().NoSimbols().NoAccents();
                    _aliq_ICMS_Item.Value = adrcItens.AliquotaIcms;

                    if (listaItensComFcpIcms != null && listaItensComFcpIcms.AliqFcpIcms > 0)
                    {
                        _aliq_FECOP.Value = listaItensComFcpIcms.AliqFcpIcms;

                        // Stored on the shared parameters object and overwritten per item, so it
                        // holds this item's rate when AppendFilhos runs.
                        _ressarcimentoADRCSTfiscalStore.ParametrosItemRessarcimentoADRC.AliqFECOP = listaItensComFcpIcms.AliqFcpIcms;
                    }
                    else
                    {
                        _aliq_FECOP.Value = null;

                        // Reset to zero so a rate from an earlier item does not remain in the
                        // shared parameters.
                        _ressarcimentoADRCSTfiscalStore.ParametrosItemRessarcimentoADRC.AliqFECOP = 0.00m;
                    }

                    // Entry and returned-entry quantities are multiplied by ItensPorUnidade, while
                    // outputs are summed as stored. E.g. entries of 2×12=24 and a return of
                    // 1×12=12 give QTD_TOT_ENTRADA 12; outputs of 5 and 3 give QTD_TOT_SAIDA 8.
                    var qtdEntradaComConversao = entradasItens.Sum(c => c.Quantidade * c.ItensPorUnidade);
                    var qtdDevEntradaComConversao = devolucaoEntradasItens.Sum(c => c.Quantidade * c.ItensPorUnidade);
                    var qtdSaidaSemConversao = listaItens.Sum(c => c.Quantidade);

                    _qtd_Tot_Entrada.Value = qtdEntradaComConversao - qtdDevEntradaComConversao;
                    _qtd_Tot_Saida.Value = qtdSaidaSemConversao;
                    
                    // The line is written before the children, which receive the current Item as
                    // their key.
                    AppendLine(stringBuilder);

                    AppendFilhos(stringBuilder, adrcItens);
                }
            }
        }

        /// <summary>
        /// Reads the item's U_TX_AliqIcms from OITM in the given company database; brackets in the
        /// database name and quotes in the item code are doubled before they are placed in the SQL
        /// text.
        /// </summary>
        private decimal ObterAliqIcmsUserField(string companydb, Item item)
        {
            var sql = $@"SELECT 
                            it.[U_TX_AliqIcms]
                         FROM [{companydb?.Replace("]", "]]")}]..[OITM] it
                         WHERE
                            [ItemCode] = '{item.Codigo?.Replace("'", "''")}'
                        ".ConvertSql();


            return Connection.Instance.SqlExecuteScalar<decimal>(sql);
        }

        /// <summary>
        /// Reads U_TX_CodEANTrib for the item code from the company's OITM. Returns the first cell
        /// as a string, null when the query gives no table or no rows, and an empty string when any
        /// exception is thrown.
        /// </summary>
        public string ObterCodigoDeBarras(string companyDb, string itemCode)
        {
            try
            {
                string query = $@"

                select

                    [OITM].[U_TX_CodEANTrib]

                from [{companyDb?.Replace("]", "]]")}]..[OITM]
               
                where [OITM].[ItemCode] = '{itemCode?.Replace("'", "''")}'

                ";

                DataTable result = Connection.Instance.SqlServerQuery(query.ConvertSql());
                if (result != null && result.Rows.Count > 0)
                {
                    return result.Rows[0][0].To<string>();
                }
                return null;

            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
