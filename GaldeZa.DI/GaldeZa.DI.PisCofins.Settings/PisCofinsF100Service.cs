/*
 * Builds PIS/COFINS F100 records for an apuração from several sources: fiscal movements,
 * accounting movements, SAP journal lines, SAP document lines chosen by per-entity document
 * settings, and Excel sheets. It also maintains the settings and the F1 modelo fiscal references
 * that those imports depend on. Each source is read, optionally merged into synthetic lines, and
 * mapped field by field into PisCofinsF100 objects; GetTipoOperacao and GetCst handle the CSTs,
 * and on the LCM and document paths ObterTipoDeCredito supplies the credit ids. The movement-based
 * import methods save their records and then call SaveDocumentsImported, which copies each
 * record's Id, so the save must come first; they also read the PisCofinsSetting property, so it
 * must be set beforehand for records to carry the apuração id. The LCM path returns records
 * unsaved, while the document and Excel paths save them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.ModelosFiscais;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;
using GaldeZa.DI.PisCofins.Settings.Repository.NaturezaTipoCredito;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis.LancamentosContabeisDoRegistroF120Contribuicoes;
using GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.SPEDContribuicoes;
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Accountings;
using Obberel.DI.B1.BusinessPartners;
using Obberel.DI.B1.Helpers;
using GaldeZa.DI.ModelosFiscais;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;
using GaldeZa.DI.PisCofins.Settings.Repository.NaturezaTipoCredito;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Dominio.Sbo.LancamentosContabeis;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;
using TaxOne.Tipos;
using TaxOne.Ecf.UI;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// Keeps repositories in fields, some created on first use, plus the PisCofinsSetting property
    /// read by the Import methods. Every write goes through the static DBTaxOne helper or the
    /// entity objects' own Add, Update and Remove.
    /// </summary>
    public class PisCofinsF100Service
    {
        /// <summary>
        /// Created by GetByMatrizConsolidadora only while still null, so an instance assigned
        /// earlier is kept for every later call.
        /// </summary>
        IEstabelecimentoRepository _estabelecimentoRepositorio;

        /// <summary>
        /// Created by GetMovimento only while still null and then reused for each establishment.
        /// </summary>
        IMovimentoRepository _movimentoRepository;

        /// <summary>
        /// Resolved by GetMovimentoContabil only while still null.
        /// </summary>
        IMovimentoContabilRepository _movimentoContabilRepository;
        /// <summary>
        /// Resolved once in the constructor; getAllLCM reads SAP journal lines for one account
        /// through it.
        /// </summary>
        private readonly ITodasAsLinhasDoLCMDoSAP _todosLCMs;
        /// <summary>
        /// Resolved once in the constructor; ObterMovimentosPorConfiguracao fetches the SAP
        /// document lines for each document setting through it.
        /// </summary>
        private readonly ITodasLinhasCabecalhosDocumentosSAPRegistroF100 _todasLinhasCabecalhosDocumentosSAPRegistroF100;

        /// <summary>
        /// Built with the service and used by ObterRegistrosF100PorLcm to fill NaturezaReceita on
        /// every generated record.
        /// </summary>
        private NaturezaReceitaRepositorioNovo _naturezaReceitaRepositorioNovo = new NaturezaReceitaRepositorioNovo();

        /// <summary>
        /// Key of the ModeloFiscal that SaveModeloFiscalReferencia creates and
        /// RemoveModeloFiscalReferencia deletes, and the ModeloFiscal value that
        /// GetModelosFiscaisF100 filters references by.
        /// </summary>
        private const string CodigoModeloFiscalF100 = "F1";

        /// <summary>
        /// Only the two SAP read repositories are resolved here; the establishment, movement and
        /// accounting repositories are obtained later, on the first call that needs them.
        /// </summary>
        public PisCofinsF100Service()
        {
            _todasLinhasCabecalhosDocumentosSAPRegistroF100 = this.Resolve<ITodasLinhasCabecalhosDocumentosSAPRegistroF100>();

            _todosLCMs = this.Resolve<ITodasAsLinhasDoLCMDoSAP>();
        }

        /// <summary>
        /// Deletes every F100 document setting and every F100 LCM setting row of the entity, using
        /// two SQL delete statements built with string.Format and the entity's ID.
        /// </summary>
        public void RemoveOldSettingsFromEntity(Entidade entity)
        {
            List<string> queries = new List<string>
            {
                string.Format("delete from \"{0}\" where \"{1}\" = {2}", PisCofinsF100DocumentSetting.Definition.TableName, PisCofinsF100DocumentSetting.FieldsName.EntityId, entity.ID),
                string.Format("delete from \"{0}\" where \"{1}\" = {2}", PisCofinsF100LcmSetting.Definition.TableName, PisCofinsF100LcmSetting.FieldsName.EntityId, entity.ID)
            };

            // Each statement runs in its own call, document settings first; a failure on the first
            // leaves the LCM settings in place.
            queries.ForEach(v => { Connection.Instance.SqlServerExecute(v); });
        }

        /// <summary>
        /// Stamps the entity ID on every setting and marks each one New, whatever state it had,
        /// before handing the whole list to SaveLines.
        /// </summary>
        public void SaveDocumentSettingsFromEntity(Entidade entity, List<PisCofinsF100DocumentSetting> pisCofinsF100DocumentSettingsList)
        {
            pisCofinsF100DocumentSettingsList.ForEach(v => v.EntityId = entity.ID);
            pisCofinsF100DocumentSettingsList.ForEach(v => v.StateRecord = eState.New);

            DBTaxOne.SaveLines(pisCofinsF100DocumentSettingsList);
        }

        /// <summary>
        /// Same steps as SaveDocumentSettingsFromEntity, applied to LCM settings.
        /// </summary>
        public void SaveLcmSettingsFromEntity(Entidade entity, List<PisCofinsF100LcmSetting> pisCofinsF100LcmSettingsList)
        {
            pisCofinsF100LcmSettingsList.ForEach(v => v.EntityId = entity.ID);
            pisCofinsF100LcmSettingsList.ForEach(v => v.StateRecord = eState.New);
            DBTaxOne.SaveLines(pisCofinsF100LcmSettingsList);
        }

        /// <summary>
        /// When set, its Id is copied into PisCofinsSettingId by ImportF100ByMovimentoList and
        /// PreencherPisCofinsF100; when null, those records keep their default value. The LCM and
        /// document paths take the apuração as an argument instead.
        /// </summary>
        public PisCofinsSetting PisCofinsSetting { get; set; }

        /// <summary>
        /// Turns fiscal movements into F100 records, one per group when groupData is true and one
        /// per movement otherwise. It then saves them and writes the import links. An empty
        /// movement list returns before anything is created or saved.
        /// </summary>
        public void ImportF100ByMovimentoList(List<Movimento> movimentoList, List<PisCofinsF100DocumentSetting> documentsSettingList, bool groupData)
        {
            if (movimentoList.IsEmpty())
            {
                return;
            }

            List<PisCofinsF100> pisCofinsF100List = new List<PisCofinsF100>();

            if (groupData)
            {
                // The key is entity, both CSTs and whether the movement is foreign. For example,
                // three movements of one entity with CST 01/01, two domestic and one foreign, give
                // two records.
                foreach (var movimento in movimentoList.GroupBy(v => new { v.Entidade, v.CstPis, v.CstCofins, IsEstrangeiro = v.IsExtrangeiro() }).ToList())
                {
                    // Created through DBTaxOne.CreateObject, the same way as every record that
                    // SaveLines writes below.
                    PisCofinsF100 piscofinsF100 = DBTaxOne.CreateObject<PisCofinsF100>();

                    PisCofinsF100DocumentSetting documentsSetting = new PisCofinsF100DocumentSetting();

                    // When any setting carries a CFOP, the chosen setting must match the group's
                    // highest CFOP, and First throws InvalidOperationException if none does. The
                    // CST test below runs afterwards and, when it applies, replaces this choice.
                    if (documentsSettingList.Any(c => !c.Cfop.IsEmpty()))
                        documentsSetting = documentsSettingList.First(d => d.Cfop == movimento.Max(m => m.Cfop));

                    // A CST match wins over the CFOP match because it is assigned second. It
                    // accepts a setting whose Cst equals the group's highest COFINS CST or highest
                    // PIS CST. When neither test applies, the freshly constructed setting above
                    // supplies the values used below.
                    if (documentsSettingList.Any(d => !d.Cst.IsEmpty()))
                        documentsSetting = documentsSettingList.First(d => d.Cst == movimento.Max(m => m.CstCofins) || d.Cst == movimento.Max(m => m.CstPis));

                    // Entity and CSTs come from the group key, so they are the same for every
                    // movement merged here.
                    piscofinsF100.EntidadeId = movimento.Key.Entidade;

                    // The operation type depends only on the PIS CST; see GetTipoOperacao.
                    piscofinsF100.TipoOperacaoEnum = GetTipoOperacao(movimento.Key.CstPis);

                    // Partner, item, account, cost centre and memo are left blank in grouped mode
                    // because one record stands for many movements.
                    piscofinsF100.CardCode = string.Empty;

                    piscofinsF100.CardName = string.Empty;

                    // The latest launch date in the group becomes the record date.
                    piscofinsF100.DocDate = movimento.Max(v => v.DocLanc);

                    piscofinsF100.ItemCode = string.Empty;

                    piscofinsF100.ItemName = string.Empty;

                    // Amounts and bases are summed, while rates take the group's highest value; a
                    // group mixing PIS rates 1.65 and 0.65 reports 1.65.
                    piscofinsF100.ValorItem = movimento.Sum(v => v.ValorContabil);

                    piscofinsF100.CstPis = movimento.Key.CstPis;

                    piscofinsF100.BaseCalculoPis = movimento.Sum(v => v.BasePis);

                    piscofinsF100.AliquotaPis = movimento.Max(v => v.AliqPis);

                    piscofinsF100.ValorPis = movimento.Sum(v => v.ValorPis);

                    piscofinsF100.CstCofins = movimento.Key.CstCofins;

                    piscofinsF100.BaseCalculoCofins = movimento.Sum(v => v.BaseCofins);

                    piscofinsF100.AliquotaCofins = movimento.Max(v => v.AliqCofins);

                    piscofinsF100.ValorCofins = movimento.Sum(v => v.ValorCofins);

                    // Credit ids, utilização and ConsiderarReceitaBruta all come from the setting
                    // chosen above, not from the movements.
                    piscofinsF100.BaseCalculoCreditoId = documentsSetting.BaseCalcCredId;

                    // Foreign groups get origin value 1 and others 0, cast straight to
                    // OrigemCreditoEnum.
                    piscofinsF100.OrigemCreditoEnum = (OrigemCreditoEnum)(movimento.Key.IsEstrangeiro == true ? 1 : 0);

                    piscofinsF100.ContribuicaoSocialApuradaId = documentsSetting.ContribSocialApurId;

                    piscofinsF100.ContaContabil = string.Empty;

                    piscofinsF100.CentroCusto = string.Empty;

                    piscofinsF100.InformacaoComplementar = string.Empty;

                    piscofinsF100.NaturezaReceita = string.Empty;

                    piscofinsF100.Utilizacao = documentsSetting.Utilizacao;

                    piscofinsF100.TipoCreditoId = documentsSetting.TipoCreditoId;

                    // The highest CFOP is stored, the same value the setting lookup matched
                    // against.
                    piscofinsF100.Cfop = movimento.Max(c => c.Cfop);

                    piscofinsF100.ConsiderarReceitaBruta = documentsSetting.ConsiderarReceitaBruta;

                    // Without PisCofinsSetting, the record keeps whatever PisCofinsSettingId
                    // CreateObject gave it.
                    if (PisCofinsSetting != null)
                    {
                        piscofinsF100.PisCofinsSettingId = PisCofinsSetting.Id;
                    }

                    pisCofinsF100List.Add(piscofinsF100);
                }
            }
            else
            {
                // One record per movement, keeping partner, item, account, cost centre, memo and
                // the Serial, ObjType and DocEntry keys that SaveDocumentsImported later matches
                // on.
                foreach (Movimento movimento in movimentoList)
                {
                    PisCofinsF100 piscofinsF100 = DBTaxOne.CreateObject<PisCofinsF100>();
                    PisCofinsF100DocumentSetting documentsSetting = new PisCofinsF100DocumentSetting();

                    // Same lookup as the grouped branch but on this movement's own CFOP and CSTs;
                    // First throws when settings carry a CFOP or CST and none matches.
                    if (documentsSettingList.Any(document => !document.Cfop.IsEmpty()))
                        documentsSetting = documentsSettingList.First(d => d.Cfop == movimento.Cfop);

                    if (documentsSettingList.Any(d => !d.Cst.IsEmpty()))
                        documentsSetting = documentsSettingList.First(d => d.Cst == movimento.CstCofins || d.Cst == movimento.CstPis);

                    piscofinsF100.EntidadeId = movimento.Entidade;

                    piscofinsF100.TipoOperacaoEnum = GetTipoOperacao(movimento.CstPis);

                    piscofinsF100.CardCode = movimento.CardCode;

                    piscofinsF100.CardName = movimento.CardName;

                    piscofinsF100.DocDate = movimento.DocLanc;

                    piscofinsF100.ItemCode = movimento.Item;

                    piscofinsF100.ItemName = movimento.Descricao;

                    piscofinsF100.ValorItem = movimento.ValorContabil;

                    piscofinsF100.CstPis = movimento.CstPis;

                    piscofinsF100.BaseCalculoPis = movimento.BasePis;

                    piscofinsF100.AliquotaPis = movimento.AliqPis;

                    piscofinsF100.ValorPis = movimento.ValorPis;

                    piscofinsF100.CstCofins = movimento.CstCofins;

                    piscofinsF100.BaseCalculoCofins = movimento.BaseCofins;

                    piscofinsF100.AliquotaCofins = movimento.AliqCofins;

                    piscofinsF100.ValorCofins = movimento.ValorCofins;

                    piscofinsF100.BaseCalculoCreditoId = documentsSetting.BaseCalcCredId;

                    // IsExtrangeiro chooses origin 1, otherwise 0, as in the grouped branch.
                    piscofinsF100.OrigemCreditoEnum = (OrigemCreditoEnum)(movimento.IsExtrangeiro() ? 1 : 0);

                    piscofinsF100.ContribuicaoSocialApuradaId = documentsSetting.ContribSocialApurId;

                    piscofinsF100.ContaContabil = movimento.AccountCode;

                    piscofinsF100.CentroCusto = movimento.DimensaoFiscal;

                    piscofinsF100.InformacaoComplementar = movimento.Comments;

                    piscofinsF100.Serial = movimento.Serial;

                    piscofinsF100.ObjType = movimento.ObjType;

                    piscofinsF100.DocEntry = movimento.DocEntry;

                    // The CNPJ is carried only in this branch; grouped records have none.
                    piscofinsF100.Cnpj = movimento.Cnpj;

                    piscofinsF100.NaturezaReceita = string.Empty;

                    piscofinsF100.Utilizacao = documentsSetting.Utilizacao;

                    piscofinsF100.TipoCreditoId = documentsSetting.TipoCreditoId;

                    piscofinsF100.Cfop = movimento.Cfop;

                    piscofinsF100.ConsiderarReceitaBruta = documentsSetting.ConsiderarReceitaBruta;

                    if (PisCofinsSetting != null)
                    {
                        piscofinsF100.PisCofinsSettingId = PisCofinsSetting.Id;
                    }

                    pisCofinsF100List.Add(piscofinsF100);
                }
            }

            // Saved before SaveDocumentsImported, because that step copies the Id of each record
            // in the list.
            DBTaxOne.SaveLines(pisCofinsF100List);

            SaveDocumentsImported(movimentoList, pisCofinsF100List);
        }

        /// <summary>
        /// Maps a CST to an operation type by exact list membership. "50" to "66" give
        /// IncidenciaPisCofins, and "01", "02", "03" and "05" give PagamentoContribuicao. Every
        /// other value, including "04", null or an empty string, gives NaoSujeitaPisCofins.
        /// </summary>
        static TipoOperacaoEnum GetTipoOperacao(string pCst)
        {
            List<string> listIncidencia = new List<string> { "50", "51", "52", "53", "54", "55", "56", "57", "58", "59", "60", "61", "62", "63", "64", "65", "66" };
            List<string> listPagamento = new List<string> { "01", "02", "03", "05" };
            List<string> listNaoSujeito = new List<string> { "04", "06", "07", "08", "09", "49", "99" };

            // The comparison is on exact text, so "5" or " 50" fall through to
            // NaoSujeitaPisCofins.
            if (listIncidencia.Contains(pCst))
            {
                return TipoOperacaoEnum.IncidenciaPisCofins;
            }
            else if (listPagamento.Contains(pCst))
            {
                return TipoOperacaoEnum.PagamentoContribuicao;
            }
            else
            {
                return TipoOperacaoEnum.NaoSujeitaPisCofins;
            }
        }

        /// <summary>
        /// Writes PisCofinsF100DocumentsImported rows in two passes: one row per distinct source
        /// document, then one row per F100 record with zero document keys. All rows are saved
        /// together at the end.
        /// </summary>
        void SaveDocumentsImported(IEnumerable<Movimento> movimentoList, List<PisCofinsF100> pisCofinsF100List)
        {
            List<PisCofinsF100DocumentsImported> pisCofinsDocumentsImportedList = new List<PisCofinsF100DocumentsImported>();

            // The key is entity, ObjType, DocEntry, Serial and DocLanc, so several lines of one
            // document on one date make a single row.
            foreach (var movimento in movimentoList.GroupBy(v => new { v.Entidade, v.ObjType, v.DocEntry, v.Serial, v.DocLanc }).ToList())
            {
                PisCofinsF100DocumentsImported pisCofinsDocumentsImported = DBTaxOne.CreateObject<PisCofinsF100DocumentsImported>();

                pisCofinsDocumentsImported.EntityId = movimento.Key.Entidade;

                pisCofinsDocumentsImported.ObjType = movimento.Key.ObjType;

                pisCofinsDocumentsImported.DocEntry = movimento.Key.DocEntry;

                pisCofinsDocumentsImported.Serial = movimento.Key.Serial;

                pisCofinsDocumentsImported.DocDate = movimento.Key.DocLanc;

                // Links the row to the first saved record with the same entity, ObjType and
                // DocEntry; Serial and date are not compared. When nothing matches, 0 is stored as
                // the F100 id.
                PisCofinsF100 pisCofinsF100 = pisCofinsF100List.FirstOrDefault(v => v.EntidadeId == pisCofinsDocumentsImported.EntityId && v.ObjType == pisCofinsDocumentsImported.ObjType && v.DocEntry == pisCofinsDocumentsImported.DocEntry);

                pisCofinsDocumentsImported.PisCofinsF100Id = pisCofinsF100 == null ? 0 : pisCofinsF100.Id;

                pisCofinsDocumentsImportedList.Add(pisCofinsDocumentsImported);
            }

            // The second pass adds one row per F100 record with ObjType, DocEntry and Serial set
            // to zero, so every record has at least one link even when the first pass found none.
            foreach (var pisCofinsF100 in pisCofinsF100List)
            {
                PisCofinsF100DocumentsImported pisCofinsDocumentsImported = DBTaxOne.CreateObject<PisCofinsF100DocumentsImported>();

                pisCofinsDocumentsImported.EntityId = pisCofinsF100.EntidadeId;

                pisCofinsDocumentsImported.ObjType = 0;

                pisCofinsDocumentsImported.DocEntry = 0;

                pisCofinsDocumentsImported.Serial = 0;

                pisCofinsDocumentsImported.DocDate = pisCofinsF100.DocDate;

                pisCofinsDocumentsImported.PisCofinsF100Id = pisCofinsF100.Id;

                pisCofinsDocumentsImportedList.Add(pisCofinsDocumentsImported);
            }

            // One save covers the rows from both passes.
            DBTaxOne.SaveLines(pisCofinsDocumentsImportedList);
        }

        /// <summary>
        /// Turns accounting movements into F100 records using the grouping chosen in the
        /// parameters, saves them, then writes one import link per record. An empty movement list
        /// returns before any save. An enum value outside the three cases leaves the list empty,
        /// and both saves then run with nothing to write.
        /// </summary>
        public void ImportF100ByMovimentoContabilList(ParametrosDoServicoDeImportacaoF100 paretros)
        {
            if (paretros.MovimentoList.IsEmpty()) return;

            var pisCofinsF100List = new List<PisCofinsF100>();

            switch (paretros.AgrupamentoDoMovimentoContabilEnum)
            {
                case AgrupamentoDoMovimentoContabilEnum.NaoAgrupar:
                    // Without grouping, each movement in the list becomes its own record.
                    PreencherPisCofinsF100(paretros, pisCofinsF100List);
                    break;

                case AgrupamentoDoMovimentoContabilEnum.AgruparPorContaContabil:
                    AgruparPorContaContabil(paretros, pisCofinsF100List);
                    break;

                case AgrupamentoDoMovimentoContabilEnum.AgruparPorContaContabilEParceiro:
                    AgruparPorContaContabilEParceiro(paretros, pisCofinsF100List);
                    break;
            }

            // Saved before SaveDocumentsImported, because that step copies each record's Id.
            DBTaxOne.SaveLines(pisCofinsF100List);

            SaveDocumentsImported(pisCofinsF100List);
        }

        /// <summary>
        /// Collapses movements that share entity, account and counterpart account into one
        /// synthetic MovimentoContabil, then builds records from those. For example, one line of an
        /// account debiting 100 and another crediting 40 against the same counterpart become one
        /// line with Debit 100 and Credit 40, which PreencherPisCofinsF100 turns into a value of
        /// 60.
        /// </summary>
        private void AgruparPorContaContabilEParceiro(ParametrosDoServicoDeImportacaoF100 paretros, List<PisCofinsF100> pisCofinsF100List)
        {
            var groups = paretros.MovimentoList.GroupBy(c => new { c.Entidade, c.Account, c.ContraAct });
            // Money columns are summed and every other column takes Max, so text such as LineMemo
            // keeps a single line's value and RefDate keeps the latest date of the group.
            var groupsList = groups.Select(g => new MovimentoContabil
            {
                Entidade = g.Key.Entidade,
                TransType = g.Max(c => c.TransType),
                ShortName = g.Max(c => c.ShortName),
                ContraAct = g.Key.ContraAct,
                BalDueDeb = g.Sum(c => c.BalDueDeb),
                BalDueCred = g.Sum(c => c.BalDueCred),
                BalFcDeb = g.Sum(c => c.BalFcDeb),
                BalFcCred = g.Sum(c => c.BalFcCred),
                ExtrMatch = g.Max(c => c.ExtrMatch),
                TransCode = g.Max(c => c.TransCode),
                TransId = g.Max(c => c.TransId),
                LineId = g.Max(c => c.LineId),
                Account = g.Max(c => c.Account),
                Debit = g.Sum(c => c.Debit),
                Credit = g.Sum(c => c.Credit),
                LineMemo = g.Max(c => c.LineMemo),
                RefDate = g.Max(c => c.RefDate),
                TaxDate = g.Max(c => c.TaxDate),
                DueDate = g.Max(c => c.DueDate),
                Project = g.Max(c => c.Project),
                NaturezaReceita = g.Max(c => c.NaturezaReceita),
                ProfitCode = g.Max(c => c.ProfitCode),
                OcrdCode2 = g.Max(c => c.OcrdCode2),
                OcrdCode3 = g.Max(c => c.OcrdCode3),
                OcrdCode4 = g.Max(c => c.OcrdCode4),
                OcrdCode5 = g.Max(c => c.OcrdCode5)

            }).ToList();

            // Replaces the caller's MovimentoList with the grouped lines, so after this call the
            // parameter object no longer holds the original movements.
            paretros.MovimentoList = new List<MovimentoContabil>(groupsList);

            PreencherPisCofinsF100(paretros, pisCofinsF100List);
        }

        /// <summary>
        /// Builds one record per movement using the LCM setting of its account. The value is the
        /// absolute net of Debit minus Credit and serves as the base for both taxes. With Debit
        /// 1000, Credit 0 and rates 1.65 and 7.6, PIS is 16.5 and COFINS 76; these amounts are not
        /// rounded on this path.
        /// </summary>
        private void PreencherPisCofinsF100(ParametrosDoServicoDeImportacaoF100 parametros, List<PisCofinsF100> pisCofinsF100List)
        {
            foreach (var movimento in parametros.MovimentoList)
            {
                // The partner query hits the company database for every movement, before the
                // zero-value check, and yields null when ContraAct matches no CardCode.
                var parceiro = ObterParceiroPeloContraAcct(movimento.ContraAct, parametros.Entidade);

                var pisCofinsF100 = DBTaxOne.CreateObject<PisCofinsF100>();
                //seta o tipo de lançamento da configuração presente na contabilidade.
                var pisCofinsF100LcmSetting = parametros.LcmSettingList.First(v => v.AcctCode == movimento.Account);

                // Net as a positive number, so a credit of 250 against a debit of 100 gives 150.
                // The setting lookup just above throws InvalidOperationException when no LCM
                // setting has this movement's account.
                var value = System.Math.Abs(movimento.Debit - movimento.Credit);

                // Movements whose debits and credits cancel out produce no record.
                if (value == 0m) continue;

                // The entity comes from the movement, which getAllLCM filled from the line's
                // branch and may be 0 for an unknown branch.
                pisCofinsF100.EntidadeId = movimento.Entidade;

                // Both CSTs come from the setting text through GetCst, and only the PIS CST
                // decides the operation type.
                pisCofinsF100.CstPis = GetCst(pisCofinsF100LcmSetting.CstPis);

                pisCofinsF100.CstCofins = GetCst(pisCofinsF100LcmSetting.CstCofins);

                pisCofinsF100.TipoOperacaoEnum = GetTipoOperacao(pisCofinsF100.CstPis);

                // Partner code and name fall back to empty strings when the lookup returned null.
                pisCofinsF100.CardCode = parceiro != null ? parceiro.CardCode : string.Empty;

                pisCofinsF100.CardName = parceiro != null ? parceiro.CardName : string.Empty;

                pisCofinsF100.DocDate = movimento.RefDate;

                pisCofinsF100.ItemCode = string.Empty;

                pisCofinsF100.ItemName = string.Empty;

                pisCofinsF100.ValorItem = value;

                pisCofinsF100.BaseCalculoPis = value;

                pisCofinsF100.AliquotaPis = pisCofinsF100LcmSetting.AliqPis;

                pisCofinsF100.ValorPis = value * pisCofinsF100LcmSetting.AliqPis / 100m;

                pisCofinsF100.BaseCalculoCofins = value;

                pisCofinsF100.AliquotaCofins = pisCofinsF100LcmSetting.AliqCofins;

                pisCofinsF100.ValorCofins = value * pisCofinsF100LcmSetting.AliqCofins / 100m;

                pisCofinsF100.BaseCalculoCreditoId = pisCofinsF100LcmSetting.BaseCalcCredId;

                // On this path the origin is MercadoInterno for every record.
                pisCofinsF100.OrigemCreditoEnum = OrigemCreditoEnum.MercadoInterno;

                pisCofinsF100.ContribuicaoSocialApuradaId = pisCofinsF100LcmSetting.ContribSocialApurId;

                pisCofinsF100.ContaContabil = movimento.Account;

                pisCofinsF100.CentroCusto = string.Empty;

                // A null memo is stored as an empty string.
                pisCofinsF100.InformacaoComplementar = movimento.LineMemo ?? string.Empty;

                pisCofinsF100.NaturezaReceita = movimento.NaturezaReceita;

                // TransId is set to -1 instead of the movement's own TransId.
                pisCofinsF100.TransId = -1;

                if(PisCofinsSetting != null)
                    pisCofinsF100.PisCofinsSettingId = PisCofinsSetting.Id;

                pisCofinsF100List.Add(pisCofinsF100);
            }
        }

        /// <summary>
        /// Same merge as AgruparPorContaContabilEParceiro but keyed on entity and account only.
        /// ContraAct is not assigned on the merged line, so PreencherPisCofinsF100 searches the
        /// partner with ContraAct's default value.
        /// </summary>
        private void AgruparPorContaContabil(ParametrosDoServicoDeImportacaoF100 paretros, List<PisCofinsF100> pisCofinsF100List)
        {
            var groups = paretros.MovimentoList.GroupBy(c => new { c.Entidade, c.Account });
            var groupsList = groups.Select(g => new MovimentoContabil
            {
                Entidade = g.Key.Entidade,
                TransType = g.Max(c => c.TransType),
                ShortName = g.Max(c => c.ShortName),
                BalDueDeb = g.Sum(c => c.BalDueDeb),
                BalDueCred = g.Sum(c => c.BalDueCred),
                BalFcDeb = g.Sum(c => c.BalFcDeb),
                BalFcCred = g.Sum(c => c.BalFcCred),
                ExtrMatch = g.Max(c => c.ExtrMatch),
                TransCode = g.Max(c => c.TransCode),
                TransId = g.Max(c => c.TransId),
                LineId = g.Max(c => c.LineId),
                Account = g.Max(c => c.Account),
                Debit = g.Sum(c => c.Debit),
                Credit = g.Sum(c => c.Credit),
                LineMemo = g.Max(c => c.LineMemo),
                RefDate = g.Max(c => c.RefDate),
                TaxDate = g.Max(c => c.TaxDate),
                DueDate = g.Max(c => c.DueDate),
                Project = g.Max(c => c.Project),
                NaturezaReceita = g.Max(c => c.NaturezaReceita),
                ProfitCode = g.Max(c => c.ProfitCode),
                OcrdCode2 = g.Max(c => c.OcrdCode2),
                OcrdCode3 = g.Max(c => c.OcrdCode3),
                OcrdCode4 = g.Max(c => c.OcrdCode4),
                OcrdCode5 = g.Max(c => c.OcrdCode5)

            }).ToList();

            // As in the partner variant, the caller's MovimentoList is replaced by the merged
            // lines.
            paretros.MovimentoList = new List<MovimentoContabil>(groupsList);

            PreencherPisCofinsF100(paretros, pisCofinsF100List);
        }

        /// <summary>
        /// Reports whether an F100 record already exists with this TransId, entity and account, by
        /// loading all matches and testing whether any came back.
        /// </summary>
        bool ValidarTransId(int movimentoTransId, Entidade entidade, string contaContabil)
        {
            return DBTaxOne.GetAll<PisCofinsF100>(new KeyValuePair<string, object>(PisCofinsF100.FieldsName.TransId, movimentoTransId), new KeyValuePair<string, object>(PisCofinsF100.FieldsName.EntidadeId, entidade.ID), new KeyValuePair<string, object>(PisCofinsF100.FieldsName.ContaContabil, contaContabil)).ToList().Any();
        }

        /// <summary>
        /// Looks up a business partner in the entity's company database whose CardCode equals the
        /// given counterpart account, returning the first found or null.
        /// </summary>
        private BusinessPartner ObterParceiroPeloContraAcct(string contraAcct, Entidade entidade)
        {
            var database = new BusinessPartner(entidade.CompanyDb);

            var query = new TableQuery(database, false);
            query.Where.Add(new QueryParam(database.Collumns[BusinessPartner.FieldsName.CardCode], contraAcct));

            return database.FillCollection<BusinessPartner>(query).FirstOrDefault();
        }

        /// <summary>
        /// Writes one import link per record with ObjType and DocEntry zero. Unlike the
        /// two-argument overload, it sets no Serial and looks at no source documents.
        /// </summary>
        void SaveDocumentsImported(List<PisCofinsF100> pisCofinsF100List)
        {
            List<PisCofinsF100DocumentsImported> pisCofinsDocumentsImportedList = new List<PisCofinsF100DocumentsImported>();

            foreach (var pisCofinsF100 in pisCofinsF100List)
            {
                PisCofinsF100DocumentsImported pisCofinsDocumentsImported = DBTaxOne.CreateObject<PisCofinsF100DocumentsImported>();

                pisCofinsDocumentsImported.EntityId = pisCofinsF100.EntidadeId;

                pisCofinsDocumentsImported.ObjType = 0;

                pisCofinsDocumentsImported.DocEntry = 0;

                pisCofinsDocumentsImported.DocDate = pisCofinsF100.DocDate;

                pisCofinsDocumentsImported.PisCofinsF100Id = pisCofinsF100.Id;

                pisCofinsDocumentsImportedList.Add(pisCofinsDocumentsImported);
            }

            DBTaxOne.SaveLines(pisCofinsDocumentsImportedList);
        }

        /// <summary>
        /// Pulls a two-character CST out of setting text. Text containing a dot keeps only the
        /// piece between the first and second dot, and then only its first two characters are
        /// returned. For example, "1.50 - X" gives "50", "06" gives "06" and "5" gives an empty
        /// string. A null argument throws at Contains.
        /// </summary>
        private static string GetCst(string pCst)
        {
            if (pCst.Contains("."))
            {
                pCst = pCst.Split('.')[1];
            }

            // Fewer than two characters yields an empty CST, which GetTipoOperacao maps to
            // NaoSujeitaPisCofins.
            if (pCst.Length < 2)
            {
                return string.Empty;
            }

            return pCst.Substring(0, 2);
        }

        /// <summary>
        /// Loads the document settings of one entity; this is the same query as
        /// GetAllF100DocumentSetting.
        /// </summary>
        public List<PisCofinsF100DocumentSetting> GetAllDocumentSettings(int entidadeId)
        {
            return DBTaxOne.GetAll<PisCofinsF100DocumentSetting>(new KeyValuePair<string, object>(PisCofinsF100DocumentSetting.FieldsName.EntityId, entidadeId));
        }

        /// <summary>
        /// Loads the LCM settings of one entity; ObterRegistrosF100PorLCM calls it once per
        /// establishment.
        /// </summary>
        public List<PisCofinsF100LcmSetting> ObterTodasAsConfiguracoesDeLCMDoRegistroF100(int entidadeId)
        {
            return DBTaxOne.GetAll<PisCofinsF100LcmSetting>(new KeyValuePair<string, object>(PisCofinsF100LcmSetting.FieldsName.EntityId, entidadeId));
        }

        /// <summary>
        /// Removes the record, then deletes each import link whose PisCofinsF100Id equals the
        /// record's Id, which is read after the record's own Remove. A record with no links stops
        /// after its own removal.
        /// </summary>
        public void Remove(PisCofinsF100 f100Record)
        {
            f100Record.Remove();

            var pisCofinsDocumentsImportedList = DBTaxOne.GetAll<PisCofinsF100DocumentsImported>(new KeyValuePair<string, object>(PisCofinsF100DocumentsImported.FieldsName.PisCofinsF100Id, f100Record.Id)).ToList();

            if (pisCofinsDocumentsImportedList.IsEmpty())
            {
                return;
            }

            foreach (var pisCofinsF100DocumentsImported in pisCofinsDocumentsImportedList)
            {
                pisCofinsF100DocumentsImported.Remove();
            }
        }

        /// <summary>
        /// Collects the fiscal movements of the head establishment and its branches for the period
        /// and operation. Establishments flagged EscrituracaoMatrizContribuicoes are skipped, and
        /// movements whose Situacao is in Consts.SituacoesCancelamento are dropped.
        /// </summary>
        public List<Movimento> GetMovimento(int pMatrizConsolidadoraId, IndicadorOperacaoEnum pOperacao, DateTime pDataInicio, DateTime pDataFinal)
        {
            if (_movimentoRepository == null)
                _movimentoRepository = new MovimentoRepositorio();

            List<Estabelecimento> estabelecimentos = GetByMatrizConsolidadora(pMatrizConsolidadoraId);

            List<Movimento> movimentos = new List<Movimento>();

            foreach (Estabelecimento estabelecimento in estabelecimentos.Where(c => !c.EscrituracaoMatrizContribuicoes))
            {
                // One repository call per establishment, keyed by its Codigo.
                List<Movimento> movimentosPorBPlId = _movimentoRepository.GetAll(estabelecimento.Codigo, pOperacao, pDataInicio, pDataFinal);
                
                // The null-conditional call avoids dereferencing a null result here; such a result
                // simply adds nothing below.
                movimentosPorBPlId?.RemoveAll(v => Consts.SituacoesCancelamento.Contains(v.Situacao));
                
                if (!movimentosPorBPlId.IsEmpty())
                    movimentos.AddRange(movimentosPorBPlId);
            }

            return movimentos;
        }

        /// <summary>
        /// Returns the head establishment first, followed by every establishment that GetByMatriz
        /// returns for it. It throws when the head id is unknown, so callers never receive an empty
        /// list.
        /// </summary>
        List<Estabelecimento> GetByMatrizConsolidadora(int pMatrizConsolidadoraId)
        {
            if (_estabelecimentoRepositorio == null)
                _estabelecimentoRepositorio = new EstabelecimentoRepositorio();

            List<Estabelecimento> retEstabelecimentos = new List<Estabelecimento>();

            Estabelecimento estabelecimentoPrincipal = _estabelecimentoRepositorio.GetByKey(pMatrizConsolidadoraId);

            if (estabelecimentoPrincipal == null)
                throw new Exception("Não foi encontrado nenhum establecimento");

            retEstabelecimentos.Add(estabelecimentoPrincipal);

            foreach (Estabelecimento item in _estabelecimentoRepositorio.GetByMatriz(pMatrizConsolidadoraId))
            {
                retEstabelecimentos.Add(item);
            }

            return retEstabelecimentos;
        }

        public List<MovimentoContabil> GetMovimentoContabil(Entidade pEntidade, List<PisCofinsF100LcmSetting> pLcmSettings, DateTime pDataInicio, DateTime pDataFim)
        {
            if (_movimentoContabilRepository == null)
                _movimentoContabilRepository = this.Resolve<MovimentoContabilRepositorio>();

            List<MovimentoContabil> movimentoContabil = new List<MovimentoContabil>();

            // Establishment list for the head entity and its branches, passed to every per-account
            // query.
            List<Estabelecimento> pEntidades = GetByMatrizConsolidadora(pEntidade.ID);

            // The B1 user id of the connected user name in the company database is cast to short
            // and stamped on every returned line by getAllLCM.
            short usuario = (short)B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName, pEntidade.CompanyDb).USERID;


            // One query per distinct account among the LCM settings, so two settings on the same
            // account do not fetch its lines twice; the results are appended account by account.
            foreach (var estabelecimento in pLcmSettings.GroupBy(v => v.AcctCode))
            {
                string conta = estabelecimento.Key;

                List<MovimentoContabil> movimentoContabils = getAllLCM(pDataInicio, pDataFim, conta, pEntidades, pEntidade.CompanyDb, usuario).ToList();
                movimentoContabil.AddRange(movimentoContabils);
            }

            return movimentoContabil;
        }

        /// <summary>
        /// Fetches SAP journal lines for one account across all given branches and maps them to
        /// MovimentoContabil, translating each line's BPLId into the establishment Codigo.
        /// </summary>
        private List<MovimentoContabil> getAllLCM(DateTime pDataInicio, DateTime pDataFim, string pConta, List<Estabelecimento> pEntidades, string pCompabyDB, int pUsuario)
        {
            IEnumerable<LinhaLancamentoContabilComCamposUsuario> allLCM = _todosLCMs.ObterTodasAsLinhasDoLCMDoSAPPorContaContabil(pEntidades.Select(x => x.BusinessPlaceId).ToList(), pDataInicio, pDataFim, pConta, pCompabyDB);

            List<MovimentoContabil> retLCM = new List<MovimentoContabil>();

            // ToDictionary throws ArgumentException if two establishments share a BusinessPlaceId.
            // Lines whose BPLId is not among the keys get entity 0.
            var dictionary = pEntidades.ToDictionary(x => x.BusinessPlaceId, x => x.Codigo);
            foreach (LinhaLancamentoContabilComCamposUsuario item in allLCM)
            {
                // Besides copying the line's fields, every movement is stamped with the given user
                // and the local machine name.
                retLCM.Add(new MovimentoContabil
                {
                    Entidade = dictionary.TryGetValue(item.BPLId, out var value) ? value : 0,
                    TransType = item.TransType,
                    TransId = item.TransId,
                    LineId = item.Line_ID,
                    Account = item.Account,
                    Debit = item.Debit,
                    Credit = item.Credit,
                    ShortName = item.ShortName,
                    LineMemo = item.LineMemo,
                    TransCode = item.TransCode,
                    TaxDate = item.TaxDate,
                    RefDate = item.RefDate,
                    DueDate = item.DueDate,
                    ContraAct = item.ContraAct,
                    DebCred = item.DebCred,
                    Project = item.Project,
                    BalDueDeb = item.BalDueDeb,
                    BalDueCred = item.BalDueCred,
                    BalFcCred = item.BalFcCred,
                    BalFcDeb = item.BalFcDeb,
                    ExtrMatch = item.ExtrMatch,
                    ProfitCode = item.ProfitCode,
                    NaturezaReceita = item.NaturezaReceita,
                    Indicator = item.Indicator,
                    TipoLancamentoECD = item.TipoLancamentoECD,
                    RefDateExtemporaneo = item.RefDateExtemporaneo,
                    Usuario = pUsuario,
                    Computador = Environment.MachineName
                });
            }

            return retLCM;
        }

        /// <summary>
        /// Registers document-setting model ids as references of the F1 modelo fiscal. Settings
        /// whose ModelId already appears as a reference of any modelo are removed from the caller's
        /// own list. For example, ids A, B and B with A already referenced leave B and B, and a
        /// single reference B is saved.
        /// </summary>
        public void SaveModeloFiscalReferencia(List<PisCofinsF100DocumentSetting> pDocumentSettingList)
        {
            List<ModeloFiscalReferencia> modelosUsados = GetListaModeloFiscalReferencia();

            pDocumentSettingList.RemoveAll(d => modelosUsados.Any(m => m.Referencia == d.ModelId));

            // Nothing new to reference, so no modelo is written.
            if (pDocumentSettingList.IsEmpty())
                return;

            // The modelo is rebuilt with fixed description and species each time, carrying only
            // the new references.
            ModeloFiscal modeloFiscal = DBTaxOne.CreateObject<ModeloFiscal>();

            modeloFiscal.ID = CodigoModeloFiscalF100;

            modeloFiscal.Descricao = "Bloco F Sped";

            modeloFiscal.EspecieNotaFiscalEntrada = "F100";

            modeloFiscal.EspecieNotaFiscalSaida = "F100";

            List<ModeloFiscalReferencia> modeloFiscalList = new List<ModeloFiscalReferencia>();

            // Distinct keeps one reference per model id even when several settings share it.
            foreach (var referencia in pDocumentSettingList.Select(m => m.ModelId).Distinct().ToList())
            {
                ModeloFiscalReferencia modeloFiscalReferencia = DBTaxOne.CreateObject<ModeloFiscalReferencia>();
                modeloFiscalReferencia.ModeloFiscal = CodigoModeloFiscalF100;
                modeloFiscalReferencia.Referencia = referencia;

                modeloFiscalList.Add(modeloFiscalReferencia);
            }

            modeloFiscal.ModeloFiscalReferencias = modeloFiscalList;

            DBTaxOne.Save(modeloFiscal);
        }

        /// <summary>
        /// Deletes every reference of the F1 modelo, then the modelo itself, in that order. The
        /// modelo step is skipped when GetByKey returns an object with an empty ID.
        /// </summary>
        public void RemoveModeloFiscalReferencia()
        {
            List<ModeloFiscalReferencia> modeloFiscalReferencias = GetModelosFiscaisF100();

            // References are marked for removal and written through one SaveLines call.
            modeloFiscalReferencias.ForEach(v => v.StateRecord = eState.Remove);

            DBTaxOne.SaveLines(modeloFiscalReferencias);

            ModeloFiscal modeloFiscal = DBTaxOne.GetByKey<ModeloFiscal>(CodigoModeloFiscalF100);

            if (string.IsNullOrEmpty(modeloFiscal.ID))
                return;

            modeloFiscal.StateRecord = eState.Remove;

            DBTaxOne.Save(modeloFiscal);
        }

        /// <summary>
        /// Returns the references of every modelo fiscal, not only those of F1.
        /// </summary>
        public static List<ModeloFiscalReferencia> GetListaModeloFiscalReferencia()
        {
            return DBTaxOne.GetAll<ModeloFiscalReferencia>().ToList();
        }

        /// <summary>
        /// Only references whose ModeloFiscal is F1.
        /// </summary>
        static List<ModeloFiscalReferencia> GetModelosFiscaisF100()
        {
            return DBTaxOne.GetAll<ModeloFiscalReferencia>(new KeyValuePair<string, object>(ModeloFiscalReferencia.FieldsName.ModeloFiscal, CodigoModeloFiscalF100)); 
        }

        /// <summary>
        /// Fluxo principal de configuração da geração do Registro F100 presente na tela de apurações de PIS e Cofins.
        /// </summary>
        public void SalvarConfiguracao(List<PisCofinsF100LcmSetting> configuracoes)
        {
            // Stamps the current database name on every setting, then removes, adds and updates
            // them according to StateRecord, in that order. Settings in any other state are left
            // untouched.
            configuracoes.ForEach(c => c.DBName = DBTaxOne.DBName());

            List<PisCofinsF100LcmSetting> removeList = configuracoes.Where(c => c.StateRecord == eState.Remove).ToList();
            List<PisCofinsF100LcmSetting> newList = configuracoes.Where(c => c.StateRecord == eState.New).ToList();
            List<PisCofinsF100LcmSetting> updateList = configuracoes.Where(c => c.StateRecord == eState.Update).ToList();

            removeList.ForEach(c => c.Remove());
            newList.ForEach(c => c.Add());
            updateList.ForEach(c => c.Update());
        }

        /// <summary>
        /// Obtém os registros F100 a partir dos lançamentos contábeis configurados para cada estabelecimento.
        /// </summary>
        public List<PisCofinsF100> ObterRegistrosF100PorLCM(PisCofinsSetting pisCofinsSetting, List<Estabelecimento> estabelecimentos)
        {
            // Records are built in memory and returned without being saved.
            var registrosF100 = new List<PisCofinsF100>();

            foreach (var estabelecimento in estabelecimentos)
            {
                // Todas as configurações de LCM do RegistroF100 que existem para a entidade.
                var configuracoes = this.ObterTodasAsConfiguracoesDeLCMDoRegistroF100(estabelecimento.Codigo);
                // Each LCM setting is handled on its own: its lines are queried for its TransType
                // and then narrowed to its account.
                foreach (var configuracao in configuracoes)
                {
                    var lancamentosPorNFSJEDevido
                        = this.ObterLinhasLCMs(pisCofinsSetting, estabelecimento, configuracao.TransType)
                        .Where(c => c.Account == configuracao.AcctCode).ToList();

                    // The branch filter already applied in the query is repeated here on the
                    // loaded lines.
                    if (estabelecimento.BusinessPlaceId != 0)
                    {
                        lancamentosPorNFSJEDevido = lancamentosPorNFSJEDevido.Where(c => c.BPLId == estabelecimento.BusinessPlaceId).ToList();
                    }

                    // The grouping flags are tested in order, so when several are true the first
                    // wins: account only, then account and partner, then account, partner and
                    // date. With none set, each line becomes one record.
                    if (configuracao.AgruparContaContabil == true)
                    {
                        // The same setting object is passed twice, once as the LCM setting and
                        // once as the source of the merged lines' memo.
                        registrosF100.AddRange(this.ObterRegistrosF100AgrupadorPorConta(lancamentosPorNFSJEDevido, pisCofinsSetting, configuracao, estabelecimento, configuracao));
                    }
                    else if (configuracao.AgruparContaContabilECodigoPN == true)
                    {
                        registrosF100.AddRange(this.ObterRegistrosF100AgrupadorPorContaECodigoPN(lancamentosPorNFSJEDevido, pisCofinsSetting, configuracao, estabelecimento));
                    }
                    else if (configuracao.AgruparPorDataDoLCM == true)
                    {
                        registrosF100.AddRange(this.ObterRegistrosF100AgrupadosPorDataDoLCM(lancamentosPorNFSJEDevido, pisCofinsSetting, configuracao, estabelecimento));
                    }
                    else
                    {
                        registrosF100.AddRange(this.ObterRegistrosF100PorLcm(lancamentosPorNFSJEDevido, pisCofinsSetting, configuracao, estabelecimento));
                    }
                }
            }

            return registrosF100;
        }

        /// <summary>
        /// Queries SAP journal lines joined to their header on TransId and to the F100 LCM settings
        /// on account. It filters by the apuração period on the header RefDate, by the
        /// establishment's branch when it has one and by the establishment's settings, and orders
        /// the result by TransId.
        /// </summary>
        private List<JournalEntryLine> ObterLinhasLCMs(PisCofinsSetting pisCofinsSetting, Estabelecimento estabelecimento, string TransType)
        {
            // Todos os lancamentos contabeis do SAP.
            var entidade = DBTaxOne.GetByKey<Entidade>(pisCofinsSetting.EntidadeId, "Entidade");

            // Tabelas do SAP
            var oJournalEntries = new JournalEntries(entidade.CompanyDb);
            var oJournalEntryLines = new JournalEntryLine(entidade.CompanyDb);
            var oPisCofinsF100LcmSetting = DBTaxOne.CreateObject<PisCofinsF100LcmSetting>();

            // Relacionamento entre as tabelas.
            var relationTabelsSAP = new TableQuery(oJournalEntries, false, "T0");
            var whereSAP = new TableQuery(oJournalEntryLines, true, "T2");
            var oDataInfo = new TableQuery(oPisCofinsF100LcmSetting, false, "T3");
            string TransTypeValue;
            // An empty or null TransType is turned into the filter value "30".
            if (string.IsNullOrEmpty(TransType))
            {
                TransTypeValue = "30";
            }
            else
            {
                TransTypeValue = TransType;
            }
            var relation1 = new QueryParam(oJournalEntries.Collumns[JournalEntries.FieldsName.TransId]) { Value1Column = new QueryParam(oJournalEntryLines.Collumns[JournalEntryLine.FieldsName.TransId]), Relationship = eRelationship.Equal };
            var relation2 = new QueryParam(oJournalEntryLines.Collumns[JournalEntryLine.FieldsName.Account]) { Value1Column = new QueryParam(oPisCofinsF100LcmSetting.Collumns[PisCofinsF100LcmSetting.FieldsName.AcctCode]), Relationship = eRelationship.Equal };
            var join1 = new Join(relationTabelsSAP, new WhereCollection(relation1)) { RelationShip = eJoinRelationShip.Inner };
            var join2 = new Join(oDataInfo, new WhereCollection(relation2)) { RelationShip = eJoinRelationShip.Inner };
            // The value "-1" passed as TransType disables the TransType filter below altogether.
            var defaultTransType = "-1";

            whereSAP.Joins.Add(join1);
            whereSAP.Joins.Add(join2);
            // Between on the header RefDate uses the apuração's start and end dates.
            whereSAP.Where.Add(new QueryParam(oJournalEntries.Collumns[JournalEntries.FieldsName.RefDate], eCondition.Between, pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal));
            // A BusinessPlaceId of 0 means no branch filter is added.
            if (estabelecimento.BusinessPlaceId != 0)
            {
                whereSAP.Where.Add(new QueryParam(oJournalEntryLines.Collumns["BPLId"], eCondition.Equal, estabelecimento.BusinessPlaceId));
            }

            whereSAP.Where.Add(new QueryParam(oPisCofinsF100LcmSetting.Collumns[PisCofinsF100LcmSetting.FieldsName.EntityId], eCondition.Equal, estabelecimento.Codigo));
            whereSAP.OrderBy.Add(new OrderBy(new QueryParam(oJournalEntryLines.Collumns[JournalEntryLine.FieldsName.TransId])));

            // The filter applies to both the setting's and the header's TransType, so a line is
            // returned only when both equal TransTypeValue.
            if (TransType != defaultTransType)
            {
                whereSAP.Where.Add(new QueryParam(oPisCofinsF100LcmSetting.Collumns[JournalEntries.FieldsName.TransType], eCondition.Equal, TransTypeValue));
                whereSAP.Where.Add(new QueryParam(oJournalEntries.Collumns[JournalEntries.FieldsName.TransType], eCondition.Equal, TransTypeValue));
            }

            return oJournalEntryLines.FillCollection<JournalEntryLine>(whereSAP).ToList();
        }

        /// <summary>
        /// Merges lines per account and branch into one line whose Debit, Credit and balance
        /// columns are sums and whose other fields come from the first line. The memo becomes the
        /// setting's AcctName and the date becomes the apuração's last day.
        /// </summary>
        private List<PisCofinsF100> ObterRegistrosF100AgrupadorPorConta(
            List<JournalEntryLine> lcms,
            PisCofinsSetting pisCofinsSetting,
            PisCofinsF100LcmSetting pisCofinsF100LcmSetting,
            Estabelecimento estabelecimento,
            PisCofinsF100LcmSetting configuracao)
        {
            var lcmsAgrupados = lcms.GroupBy(c => new { c.Account, c.BPLId })
                .Select(d => new JournalEntryLine
                {
                    ContraAct = d.First().ContraAct,
                    TransType = d.First().TransType,
                    BalDueDeb = d.Sum(x => x.BalDueDeb),
                    BalDueCred = d.Sum(x => x.BalDueCred),
                    LineType = d.First().LineType,
                    Closed = d.First().Closed,
                    SourceLine = d.First().SourceLine,
                    ShortName = d.First().ShortName,
                    LineMemo = configuracao.AcctName,
                    DueDate = d.First().DueDate,
                    Credit = d.Sum(x => x.Credit),
                    Debit = d.Sum(x => x.Debit),
                    Account = d.Key.Account,
                    Line_ID = d.First().Line_ID,
                    TransId = d.First().TransId,
                    BPLId = d.Key.BPLId,
                    RefDate = pisCofinsSetting.DataFinal
                })
                .ToList();

            return this.ObterRegistrosF100PorLcm(lcmsAgrupados, pisCofinsSetting, pisCofinsF100LcmSetting, estabelecimento);
        }

        /// <summary>
        /// Builds one F100 record per line using the setting's CSTs and rates. The value comes from
        /// ObterValorDoItem and is rounded to two places with Math.Round's default banker's
        /// rounding. For example, 1234.567 at a PIS rate of 1.65 gives a base of 1234.57 and PIS of
        /// 20.37.
        /// </summary>
        private List<PisCofinsF100> ObterRegistrosF100PorLcm(
            List<JournalEntryLine> lcms,
            PisCofinsSetting pisCofinsSetting,
            PisCofinsF100LcmSetting lcmSetting,
            Estabelecimento estabelecimento)
        {
            var registrosF100 = new List<PisCofinsF100>();
            // The entity is loaded once per call and used for every partner lookup.
            var entidade = DBTaxOne.GetByKey<Entidade>(pisCofinsSetting.EntidadeId, "Entidade");
            foreach (var lcm in lcms)
            {
                var registroF100 = DBTaxOne.CreateObject<PisCofinsF100>();
                // A partner query runs for every line, before the zero check.
                var parceiro = this.ObterParceiroPeloContraAcct(lcm.ContraAct, entidade);
                var valorDoItem = this.ObterValorDoItem(lcmSetting, lcm);

                // The zero test runs before rounding, so a value of 0.004 passes it and is stored
                // as 0.00.
                if (valorDoItem == 0m) continue;

                valorDoItem = Math.Round(valorDoItem, 2);

                // The entity id is the establishment's Codigo, not the branch found on the line.
                registroF100.EntidadeId = estabelecimento.Codigo;
                registroF100.CstPis = GetCst(lcmSetting.CstPis);
                registroF100.CstCofins = GetCst(lcmSetting.CstCofins);
                registroF100.TipoOperacaoEnum = GetTipoOperacao(registroF100.CstPis);
                registroF100.CardCode = parceiro != null ? parceiro.CardCode : string.Empty;
                registroF100.CardName = parceiro != null ? parceiro.CardName : string.Empty;
                registroF100.DocDate = lcm.RefDate;
                registroF100.ItemCode = string.Empty;
                registroF100.ItemName = string.Empty;
                registroF100.ValorItem = valorDoItem;
                registroF100.BaseCalculoPis = valorDoItem;
                registroF100.AliquotaPis = lcmSetting.AliqPis;
                // Tax amounts are rounded separately from the base; 1000 at 7.6 gives COFINS
                // 76.00.
                registroF100.ValorPis = Math.Round(valorDoItem * lcmSetting.AliqPis / 100m, 2);
                registroF100.BaseCalculoCofins = valorDoItem;
                registroF100.AliquotaCofins = lcmSetting.AliqCofins;
                registroF100.ValorCofins = Math.Round(valorDoItem * lcmSetting.AliqCofins / 100m, 2);
                // The origem comes from the setting only for IncidenciaPisCofins operations; see
                // ObterOrigemCredito.
                registroF100.OrigemCreditoId = this.ObterOrigemCredito(registroF100, lcmSetting);
                registroF100.ContribuicaoSocialApuradaId = lcmSetting.ContribSocialApurId;
                registroF100.ContaContabil = lcm.Account;
                registroF100.CentroCusto = string.Empty;       
                registroF100.InformacaoComplementar = lcm.LineMemo ?? string.Empty;
                registroF100.NaturezaReceita = string.Empty;
                registroF100.TransId = -1;
                // Marked as automatic and sourced from LCM, which ObterRegistrosF100 filters on
                // through GeradoAutomatico.
                registroF100.PisCofinsSettingId = pisCofinsSetting.Id;
                registroF100.GeradoAutomatico = true;
                registroF100.OrigemCargaDados = EFDContribuicoes.OrigemCargaDadosEnum.LCM;
                // Overwrites the empty NaturezaReceita set above with the repository result for
                // the parameters built in ObterParametro.
                registroF100.NaturezaReceita = _naturezaReceitaRepositorioNovo.ObterNatureza(ObterParametro(registroF100, estabelecimento)).ToString();
                // When a natureza and tipo de crédito configuration exists, it supplies both ids;
                // otherwise the base comes from the LCM setting and TipoCreditoId is 0.
                var naturezaTipoCreditoConfiguracao = ObterTipoDeCredito(registroF100, estabelecimento.Codigo);
                registroF100.BaseCalculoCreditoId = naturezaTipoCreditoConfiguracao != null ? naturezaTipoCreditoConfiguracao.BaseCalculoCreditoId : lcmSetting.BaseCalcCredId;
                registroF100.TipoCreditoId = naturezaTipoCreditoConfiguracao != null ? naturezaTipoCreditoConfiguracao.TipoCreditoId : 0;
                registrosF100.Add(registroF100);
            }

            return registrosF100;
        }

        /// <summary>
        /// Chooses the item value by the setting's TipoDeLancamento. Customizado gives the absolute
        /// net, Credito gives Credit minus Debit and Debito gives Debit minus Credit, each passed
        /// through PositivoOuZero; any other type falls back to the absolute net. With Debit 100
        /// and Credit 30, Customizado gives 70 and Debito works from 70, while Credito works from
        /// -70.
        /// </summary>
        private decimal ObterValorDoItem(PisCofinsF100LcmSetting lcmSetting, JournalEntryLine lcm)
        {
            decimal value = Math.Abs(lcm.Debit - lcm.Credit);

            switch (lcmSetting.TipoDeLancamento.To<int>())
            {
                case (int)eTipoDeLancamento.Customizado:
                    return value;
                case (int)eTipoDeLancamento.Credito:
                    return (lcm.Credit - lcm.Debit).PositivoOuZero();
                case (int)eTipoDeLancamento.Debito:
                    return (lcm.Debit - lcm.Credit).PositivoOuZero();
            }

            return value;
        }

        /// <summary>
        /// Returns the setting's OrigemCredito as an integer only for IncidenciaPisCofins
        /// operations with a non-empty value, and 2 otherwise. A non-numeric value makes
        /// Convert.ToInt32 throw FormatException.
        /// </summary>
        private int ObterOrigemCredito(PisCofinsF100 registroF100, PisCofinsF100LcmSetting configuracao)
        {
            if (registroF100.TipoOperacaoEnum == TipoOperacaoEnum.IncidenciaPisCofins
                && !string.IsNullOrEmpty(configuracao.OrigemCredito))
            {
                return Convert.ToInt32(configuracao.OrigemCredito);
            }

            return 2;
        }

        /// <summary>
        /// Like the per-account merge, but also keyed on counterpart account, so each partner keeps
        /// its own line and partner lookup. The memo comes from the first line, and the date
        /// becomes the apuração's last day.
        /// </summary>
        private List<PisCofinsF100> ObterRegistrosF100AgrupadorPorContaECodigoPN(
            List<JournalEntryLine> lcms,
            PisCofinsSetting pisCofinsSetting,
            PisCofinsF100LcmSetting pisCofinsF100LcmSetting,
            Estabelecimento estabelecimento)
        {
            var lcmsAgrupados = lcms.GroupBy(c => new { c.Account, c.ContraAct, c.BPLId })
                .Select(d => new JournalEntryLine
                {
                    ContraAct = d.Key.ContraAct,
                    TransType = d.First().TransType,
                    BalDueDeb = d.Sum(x => x.BalDueDeb),
                    BalDueCred = d.Sum(x => x.BalDueCred),
                    LineType = d.First().LineType,
                    Closed = d.First().Closed,
                    SourceLine = d.First().SourceLine,
                    ShortName = d.First().ShortName,
                    LineMemo = d.First().LineMemo,
                    DueDate = d.First().DueDate,
                    Credit = d.Sum(x => x.Credit),
                    Debit = d.Sum(x => x.Debit),
                    Account = d.Key.Account,
                    Line_ID = d.First().Line_ID,
                    TransId = d.First().TransId,
                    BPLId = d.Key.BPLId,
                    RefDate = pisCofinsSetting.DataFinal
                })
                .ToList();

            return this.ObterRegistrosF100PorLcm(lcmsAgrupados, pisCofinsSetting, pisCofinsF100LcmSetting, estabelecimento);
        }

        /// <summary>
        /// Also keyed on RefDate, so each date keeps its own line and its own date instead of the
        /// apuração's last day.
        /// </summary>
        private List<PisCofinsF100> ObterRegistrosF100AgrupadosPorDataDoLCM(
            List<JournalEntryLine> lcms,
            PisCofinsSetting pisCofinsSetting,
            PisCofinsF100LcmSetting pisCofinsF100LcmSetting,
            Estabelecimento estabelecimento)
        {
            var lcmsAgrupados = lcms.GroupBy(c => new { c.Account, c.ContraAct, c.BPLId, c.RefDate })
                .Select(d => new JournalEntryLine
                {
                    ContraAct = d.Key.ContraAct,
                    TransType = d.First().TransType,
                    BalDueDeb = d.Sum(x => x.BalDueDeb),
                    BalDueCred = d.Sum(x => x.BalDueCred),
                    LineType = d.First().LineType,
                    Closed = d.First().Closed,
                    SourceLine = d.First().SourceLine,
                    ShortName = d.First().ShortName,
                    LineMemo = d.First().LineMemo,
                    DueDate = d.First().DueDate,
                    Credit = d.Sum(x => x.Credit),
                    Debit = d.Sum(x => x.Debit),
                    Account = d.Key.Account,
                    Line_ID = d.First().Line_ID,
                    TransId = d.First().TransId,
                    BPLId = d.Key.BPLId,
                    RefDate = d.Key.RefDate
                })
                .ToList();

            return this.ObterRegistrosF100PorLcm(lcmsAgrupados, pisCofinsSetting, pisCofinsF100LcmSetting, estabelecimento);
        }

        /// <summary>
        /// Loads the apuração's records whose DocDate falls in its period and whose
        /// GeradoAutomatico equals the flag; by default that is the automatic ones.
        /// </summary>
        public List<PisCofinsF100> ObterRegistrosF100(PisCofinsSetting pisCofinsSetting, bool geradosAutomaticamente = true)
        {
            var oPisCofinsF100 = DBTaxOne.CreateObject<PisCofinsF100>();

            var query = new TableQuery(oPisCofinsF100, false);
            query.Where.Add(new QueryParam(oPisCofinsF100.Collumns[PisCofinsF100.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            query.Where.Add(new QueryParam(oPisCofinsF100.Collumns[PisCofinsF100.FieldsName.DocDate], eCondition.Between, pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal));
            query.Where.Add(new QueryParam(oPisCofinsF100.Collumns[PisCofinsF100.FieldsName.GeradoAutomatico], eCondition.Equal, geradosAutomaticamente));

            return oPisCofinsF100.FillCollection<PisCofinsF100>(query).ToList();
        }

        /// <summary>
        /// Parâmetros principal que direciona para o caminho de CST X CFOP X Tipo de crédito.
        /// </summary>
        private RelcaoCstCodNaturezaParametro ObterParametro(PisCofinsF100 pisCofinsF100,Estabelecimento estabelecimento)
        {
            // Packs the record's entity, CFOP, item code, PIS CST and account with the
            // establishment for the natureza lookup.
            return new RelcaoCstCodNaturezaParametro
            {
                Entidade = pisCofinsF100.EntidadeId,
                CFOP = pisCofinsF100.Cfop,
                ItemCode = pisCofinsF100.ItemCode,
                CST = pisCofinsF100.CstPis,
                ContaContabil = pisCofinsF100.ContaContabil,
                Estabelecimento = estabelecimento
            };
        }

        #region Importação por excel

        /// <summary>
        /// Saves the list as given, with no checks of its own.
        /// </summary>
        public void SalvaPisCofinsImportadosExcel(List<PisCofinsF100> pisCofinsF100List)
        {
             DBTaxOne.SaveLines(pisCofinsF100List);
        }

        /// <summary>
        /// Reads every sheet of the workbook and builds an F100 record for each row that has a
        /// DocDate cell, checking entity and period. All rows are saved together at the end, so any
        /// exception leaves nothing saved.
        /// </summary>
        public void preecherRegistroF100DoArquivoExcel(string diretorioImportacao, int entidadeId, PisCofinsSetting apuracao)
        {
            var importadorDeExcel = new GaldeZa.DI.Excel.ImportadorDeExcel();

            var tabelasDoExcel = importadorDeExcel.LeituraDeArquivoExcel(diretorioImportacao, false);

            List<PisCofinsF100> retPisCofins = new List<PisCofinsF100>();

            var estabelecimentos = GetByMatrizConsolidadora(entidadeId);

            // Holds each establishment's Codigo, the values that a row's EntidadeId must match.
            List<int> businessPlaceIdList = estabelecimentos.Select(c => c.Codigo).ToList();

            foreach (var tabela in tabelasDoExcel)
            {
                foreach (DataRow linha in tabela.Rows)
                {
                    PisCofinsF100 pisCofins = new PisCofinsF100();

                    // TryParse follows the current culture; when it fails, data stays
                    // DateTime.MinValue, which is tested below.
                    DateTime.TryParse(linha.Field<string>(PisCofinsF100.FieldsDescription.DocDate), out var data);

                    pisCofins.DocDate = data;

                    // Rows with no DocDate cell are skipped entirely.
                    if (linha.Field<string>(PisCofinsF100.FieldsDescription.DocDate) != null)
                    {
                        // A date that did not parse is read as a whole day count; int.Parse throws
                        // FormatException when the cell is neither a date nor an integer.
                        if (data == new DateTime(1, 1, 1)) 
                        {
                            var qtdDiaPassadoParaDate = int.Parse(linha.Field<string>(PisCofinsF100.FieldsDescription.DocDate));
                            data = formataData(qtdDiaPassadoParaDate);
                        }

                        pisCofins.DocDate = data;
                        pisCofins.CstCofins = ObterValorString(linha, PisCofinsF100.FieldsDescription.CstCofins);
                        pisCofins.CstPis = ObterValorString(linha, PisCofinsF100.FieldsDescription.CstPis);
                        pisCofins.CardCode = ObterValorString(linha, PisCofinsF100.FieldsDescription.CardCode);
                        pisCofins.CardName = ObterValorString(linha, PisCofinsF100.FieldsDescription.CardName);
                        pisCofins.ItemCode = ObterValorString(linha, PisCofinsF100.FieldsDescription.ItemCode);
                        pisCofins.ItemName = ObterValorString(linha, PisCofinsF100.FieldsDescription.ItemName);
                        pisCofins.ValorItem = linha.ObterValorDecimal(PisCofinsF100.FieldsDescription.ValorItem);
                        pisCofins.BaseCalculoPis = linha.ObterValorDecimal(PisCofinsF100.FieldsDescription.BaseCalculoPis);
                        pisCofins.AliquotaPis = linha.ObterValorDecimal(PisCofinsF100.FieldsDescription.AliquotaPis);
                        pisCofins.ValorPis = linha.ObterValorDecimal(PisCofinsF100.FieldsDescription.ValorPis);
                        pisCofins.BaseCalculoCofins = linha.ObterValorDecimal(PisCofinsF100.FieldsDescription.BaseCalculoCofins);
                        pisCofins.AliquotaCofins = linha.ObterValorDecimal(PisCofinsF100.FieldsDescription.AliquotaCofins);
                        pisCofins.ValorCofins = linha.ObterValorDecimal(PisCofinsF100.FieldsDescription.ValorCofins);
                        pisCofins.BaseCalculoCreditoId = ObterValorInt(linha, PisCofinsF100.FieldsDescription.BaseCalculoCreditoId);
                        pisCofins.OrigemCreditoId = ObterValorInt(linha, PisCofinsF100.FieldsDescription.OrigemCreditoId);
                        pisCofins.ContribuicaoSocialApuradaId = ObterValorInt(linha, PisCofinsF100.FieldsDescription.ContribuicaoSocialApuradaId);
                        pisCofins.ContaContabil = ObterValorString(linha, PisCofinsF100.FieldsDescription.ContaContabil);
                        pisCofins.CentroCusto = ObterValorString(linha, PisCofinsF100.FieldsDescription.CentroCusto);
                        pisCofins.InformacaoComplementar = ObterValorString(linha, PisCofinsF100.FieldsDescription.InformacaoComplementar);
                        pisCofins.NaturezaReceita = ObterValorString(linha, PisCofinsF100.FieldsDescription.NaturezaReceita);
                        // Every imported row is tagged with Excel as its data source and tied to
                        // the given apuração.
                        pisCofins.OrigemCargaDados = EFDContribuicoes.OrigemCargaDadosEnum.Excel;
                        pisCofins.Cfop = ObterValorString(linha, PisCofinsF100.FieldsDescription.Cfop);
                        pisCofins.Utilizacao = ObterValorInt(linha, PisCofinsF100.FieldsDescription.Utilizacao);
                        pisCofins.TipoOperacaoId = ObterValorInt(linha, PisCofinsF100.FieldsDescription.TipoOperacaoId);
                        pisCofins.EntidadeId = ObterValorInt(linha, PisCofinsF100.FieldsDescription.EntidadeId);
                        pisCofins.PisCofinsSettingId = apuracao.Id;

                        // A row for an entity outside the head establishment's group stops the
                        // whole import.
                        if (!businessPlaceIdList.Contains(pisCofins.EntidadeId))
                        {
                            throw new Exception($"O ID da entidade {pisCofins.EntidadeId} presente no excel não pertence a nenhuma entidade relacioada ao ID da matriz {entidadeId}.");
                        }

                        // A date outside the apuração period also stops the import; both period
                        // ends are inclusive.
                        if (!(pisCofins.DocDate >= apuracao.DataInicial && pisCofins.DocDate <= apuracao.DataFinal))
                        {
                            throw new Exception("A data " + pisCofins.DocDate.ToString("dd/MM/yyyy") + " do excel está fora do período de apuração " + apuracao.DataInicial.ToString("dd/MM/yyyy") + " - " + apuracao.DataFinal.ToString("dd/MM/yyyy"));
                        }

                        var cstSaida = new List<string> { "01", "02", "03", "05" };

                        // Overwrites the TipoOperacaoId read from the sheet: a PIS CST of 01, 02,
                        // 03 or 05 gives 1, and anything else gives 0.
                        pisCofins.TipoOperacaoId = cstSaida.Contains(pisCofins.CstPis) ? 1 : 0;

                        retPisCofins.Add(pisCofins);
                    }
                }
            }

            SalvaPisCofinsImportadosExcel(retPisCofins);
        }

        /// <summary>
        /// Counts days from 1 January 1900 less two, so a count of 3 gives 2 January 1900.
        /// </summary>
        private DateTime formataData(int qtdeDias)
        {
            var dataini = new DateTime(1900, 01, 01);

            return dataini.AddDays(qtdeDias - 2);
        }

        /// <summary>
        /// Null or empty cells give 0; otherwise NoSimbols strips the text and To&lt;int&gt;
        /// converts the rest. Exceptions from either step are rethrown.
        /// </summary>
        private int ObterValorInt(DataRow linha, string nomeCampo)
        {
            try
            {
                var valorCampo = linha.Field<string>(nomeCampo);
                return String.IsNullOrEmpty(valorCampo) ? 0 : StringExtentions.NoSimbols(valorCampo).To<int>();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// DBNull cells give null, and any other value is read as a string.
        /// </summary>
        private string ObterValorString(DataRow linha, string nomeCampo)
        {
            try
            {
                return linha.IsNull(nomeCampo) ? null : linha.Field<string>(nomeCampo);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion Importação por excel

        #region F100 por Documento

        /// <summary>
        /// Same query as GetAllDocumentSettings.
        /// </summary>
        public List<PisCofinsF100DocumentSetting> GetAllF100DocumentSetting(int entidadeId)
        {
            return DBTaxOne.GetAll<PisCofinsF100DocumentSetting>(new KeyValuePair<string, object>(PisCofinsF100DocumentSetting.FieldsName.EntityId, entidadeId));
        }

        /// <summary>
        /// Same stamp-then-remove, add and update order as SalvarConfiguracao, applied to document
        /// settings.
        /// </summary>
        public void SalvarConfiguracaoPorDocumento(List<PisCofinsF100DocumentSetting> configuracoes)
        {
            configuracoes.ForEach(c => c.DBName = DBTaxOne.DBName());

            List<PisCofinsF100DocumentSetting> removeList = configuracoes.Where(c => c.StateRecord == eState.Remove).ToList();
            List<PisCofinsF100DocumentSetting> newList = configuracoes.Where(c => c.StateRecord == eState.New).ToList();
            List<PisCofinsF100DocumentSetting> updateList = configuracoes.Where(c => c.StateRecord == eState.Update).ToList();

            removeList.ForEach(c => c.Remove());
            newList.ForEach(c => c.Add());
            updateList.ForEach(c => c.Update());
        }

        /// <summary>
        /// Realiza a inserção dos registros F100 pelo método de importação de Documentos.
        /// </summary>
        public List<PisCofinsF100> ObterRegistroF100PorDocumentos(PisCofinsSetting pisCofinsSetting, List<Estabelecimento> estabelecimentos)
        {
            // Records are saved per establishment inside ImportarRegistroF100PorDocumento before
            // they are gathered here.
            var retorno = new List<PisCofinsF100>();

            foreach (var estabelecimento in estabelecimentos)
            {
                var registros = ObterRegistroF100PorDocumentoEEstabelecimento(estabelecimento, pisCofinsSetting);
                retorno.AddRange(registros);
            }

            return retorno;
        }
    
        private List<PisCofinsF100> ObterRegistroF100PorDocumentoEEstabelecimento(Estabelecimento estabelecimento, PisCofinsSetting pisCofinsSetting)
        {   
            var retorno = new List<PisCofinsF100>();
                
            //Busca as configurações do documento cadastrado pelo usuário.
            var configuracoes = this.GetAllF100DocumentSetting(estabelecimento.Codigo);

            // Returns here before ObterMovimentosPorConfiguracao, whose First call would throw on
            // an empty settings list.
            if (!configuracoes.Any()) return retorno;

            //Movimentos por documentos.
            var linhaCabecalhoDocumentoSAP = this.ObterMovimentosPorConfiguracao(configuracoes, pisCofinsSetting);

            var registros = this.ImportarRegistroF100PorDocumento(linhaCabecalhoDocumentoSAP, configuracoes, pisCofinsSetting, estabelecimento);

            retorno.AddRange(registros);

            return retorno;
        }

        /// <summary>
        /// Runs one SAP document query per setting and concatenates the results, without removing
        /// lines that several settings both match. The entity comes from the first setting, so
        /// every query uses that entity's branch and id.
        /// </summary>
        private List<LinhaCabecalhoDocumentoSAP> ObterMovimentosPorConfiguracao(List<PisCofinsF100DocumentSetting> configuracoes, PisCofinsSetting pisCofinsSetting)
        {
            var movimentos = new List<LinhaCabecalhoDocumentoSAP>();

            var entidade = DBTaxOne.GetByKey<Entidade>(configuracoes.First().EntityId, "Entidade");

            foreach (var configuracao in configuracoes)
            {
                // An empty Cst, a zero Utilizacao and a zero BusinessPlaceId are passed as empty
                // arrays rather than one-element arrays.
                ParametrosDocumentoSapContrib sapParametros = new ParametrosDocumentoSapContrib
                {
                    CFOPS = new string[] { configuracao.Cfop },
                    CSTS = string.IsNullOrEmpty(configuracao.Cst) ? new string[0] : new string[] { configuracao.Cst },
                    Utilizacoes = configuracao.Utilizacao == 0 ? new string[0] : new string[] { configuracao.Utilizacao.ToString() },
                    ModelosFiscais = new string[] { configuracao.ModelId },
                    BPLId = entidade.BusinessPlaceId == 0 ? new int[0] : new int[] { entidade.BusinessPlaceId },
                    DBTaxOne = DBTaxOne.Instance.DataBaseName,
                    DataInicial = pisCofinsSetting.DataInicial,
                    DataFinal = pisCofinsSetting.DataFinal,
                    EntidadeID = entidade.ID,
                    ObjType = configuracao.ObjType,
                    ConsiderarCancelamentoForaPeriodo = configuracao.ConsiderarCancelamentoForaPeriodo
                };

                // A setting with ObjType 0 throws and ends the loop, discarding the lines already
                // fetched for earlier settings.
                if (sapParametros.ObjType == 0)
                {
                    throw new Exception("Informe o tipo de documento nas configurações de importação do registro F100.");
                }

                var linhaCabecalhoDocumentosSAP = _todasLinhasCabecalhosDocumentosSAPRegistroF100.ObterDocumentosParaRegistroF100Contribuicoes(sapParametros);

                movimentos.AddRange(linhaCabecalhoDocumentosSAP);
            }

            return movimentos;
        }

        /// <summary>
        /// Aggregates SAP document lines into F100 records in two steps, picks a matching document
        /// setting for each, then saves all records and returns them. Empty input returns an empty
        /// list without saving.
        /// </summary>
        public List<PisCofinsF100> ImportarRegistroF100PorDocumento(List<LinhaCabecalhoDocumentoSAP> linhaCabecalhoDocumentoSAP, List<PisCofinsF100DocumentSetting> configuracoes, PisCofinsSetting pisCofinsSetting, Estabelecimento estabelecimento)
        {

            List<PisCofinsF100> registrosF100 = new List<PisCofinsF100>();

            if (linhaCabecalhoDocumentoSAP.IsEmpty())
            {
                return registrosF100;
            }

            var modelosReferenciados = this.ObterModelosFiscaisReferenciados(configuracoes);

            // First step: one entry per document, CST pair, model, CFOP, usage, account, partner
            // and serial. PIS fields come only from lines with TipoImposto "PIS" and COFINS fields
            // only from "COFINS", and ValorItem sums the PIS lines alone. Max over an empty set
            // throws, so each group needs both a PIS and a COFINS line.
            var gruposDeMomentoPorPN = linhaCabecalhoDocumentoSAP
                .GroupBy(v => new { v.CSTfPIS, v.CSTfCOFINS, v.Model, v.CFOPCode, v.Usage, v.ObjType, v.AcctCode, v.CardCode, v.CardName, v.Serial, v.DocEntry })
                .Select(movimento => new
                {
                    CSTPIS = movimento.Key.CSTfPIS,
                    CardCode = movimento.Key.CardCode,
                    CardName = movimento.Key.CardName,
                    DocDate = movimento.Max(v => v.DocDate),
                    ValorItem = Math.Round(movimento.Where(v => v.TipoImposto.Equals("PIS")).Sum(v => v.LineTotal), 2),
                    BaseCalculoPis = Math.Round(movimento.Where(v => v.TipoImposto.Equals("PIS")).Sum(v => v.BaseSum), 2),
                    AliquotaPis = Math.Round(movimento.Where(v => v.TipoImposto.Equals("PIS")).Max(c => c.AliqImposto), 4),
                    ValorPis = Math.Round(movimento.Where(v => v.TipoImposto.Equals("PIS")).Sum(v => v.ValorImposto), 2),
                    CstCofins = movimento.Key.CSTfCOFINS,
                    BaseCalculoCofins = Math.Round(movimento.Where(v => v.TipoImposto.Equals("COFINS")).Sum(v => v.BaseSum), 2),
                    AliquotaCofins = Math.Round(movimento.Where(v => v.TipoImposto.Equals("COFINS")).Max(c => c.AliqImposto), 4),
                    ValorCofins = Math.Round(movimento.Where(v => v.TipoImposto.Equals("COFINS")).Sum(v => v.ValorImposto), 2),
                    ContaContabil = movimento.Key.AcctCode,
                    Utilizacao = movimento.Key.Usage,
                    Cfop = movimento.Key.CFOPCode,
                    Modelo = movimento.Key.Model,
                    ObjType = movimento.Key.ObjType,
                    DocEntry = movimento.Key.DocEntry
                });

            // The second step drops Serial and adds both rates to the key, so entries of one
            // document that differ only by serial merge, while entries with different rates stay
            // apart. For example, serials 1 and 2 of one DocEntry, both at 1.65 and 7.6, become
            // one record with their values summed.
            var documentosDistintosPorCFOP_CST = gruposDeMomentoPorPN.GroupBy(g => new {
                g.CSTPIS,
                g.CardCode,
                g.CardName,
                g.CstCofins,
                g.Modelo,
                g.Cfop,
                g.Utilizacao,
                g.ObjType,
                g.ContaContabil,
                g.AliquotaPis,
                g.AliquotaCofins,
                g.DocEntry
            }).ToList();

            foreach (var documentoCFOP_CST in documentosDistintosPorCFOP_CST)
            {
                var registroF100 = DBTaxOne.CreateObject<PisCofinsF100>();
                
                // A setting matches on CFOP, ObjType and model, and also on CST and usage unless
                // the setting leaves those empty or 0; the first match is used. A setting with an
                // empty Cst and Utilizacao 0 therefore accepts lines of any CST and usage sharing
                // its CFOP, ObjType and model.
                var configuracao = configuracoes.FirstOrDefault(c => c.Cfop == documentoCFOP_CST.Key.Cfop && c.ObjType == documentoCFOP_CST.Key.ObjType && c.ModelId == documentoCFOP_CST.Key.Modelo && (string.IsNullOrEmpty(c.Cst) || c.Cst == documentoCFOP_CST.Key.CSTPIS) && (c.Utilizacao == 0 || c.Utilizacao == documentoCFOP_CST.Key.Utilizacao));
                if (configuracao==null)
                {
                    // Without a match, a freshly constructed setting supplies ContribSocialApurId,
                    // ConsiderarReceitaBruta and the fallback credit ids.
                    configuracao = new PisCofinsF100DocumentSetting();
                }

                registroF100.DocEntry = documentoCFOP_CST.Key.DocEntry;
                registroF100.ObjType = documentoCFOP_CST.Key.ObjType;
                // The entity id is the establishment's Codigo, as on the LCM path.
                registroF100.EntidadeId = estabelecimento.Codigo;
                registroF100.TipoOperacaoEnum = GetTipoOperacao(documentoCFOP_CST.Key.CSTPIS);

                registroF100.CardCode = documentoCFOP_CST.Key.CardCode;

                registroF100.CardName = documentoCFOP_CST.Key.CardName;

                // The latest document date among the merged entries becomes the record date.
                registroF100.DocDate = documentoCFOP_CST.Max(v => v.DocDate);

                registroF100.ItemCode = string.Empty;

                registroF100.ItemName = string.Empty;

                // Rounded again after summing the already rounded first-step values.
                registroF100.ValorItem = Math.Round(documentoCFOP_CST.Sum(v => v.ValorItem), 2);

                registroF100.CstPis = documentoCFOP_CST.Key.CSTPIS;

                registroF100.BaseCalculoPis = Math.Round(documentoCFOP_CST.Sum(v => v.BaseCalculoPis), 2);

                registroF100.AliquotaPis = Math.Round(documentoCFOP_CST.Key.AliquotaPis, 4);

                registroF100.ValorPis = Math.Round(documentoCFOP_CST.Sum(v => v.ValorPis), 2);

                registroF100.CstCofins = documentoCFOP_CST.Key.CstCofins;

                registroF100.BaseCalculoCofins = Math.Round(documentoCFOP_CST.Sum(v => v.BaseCalculoCofins), 2);

                registroF100.AliquotaCofins = Math.Round(documentoCFOP_CST.Key.AliquotaCofins, 4);

                registroF100.ValorCofins = Math.Round(documentoCFOP_CST.Sum(v => v.ValorCofins), 2);

                // Origin is MercadoInterno for every record on this path.
                registroF100.OrigemCreditoEnum = OrigemCreditoEnum.MercadoInterno;

                registroF100.ContribuicaoSocialApuradaId = configuracao.ContribSocialApurId;

                registroF100.ContaContabil = documentoCFOP_CST.Key.ContaContabil;

                registroF100.CentroCusto = string.Empty;

                registroF100.InformacaoComplementar = string.Empty;

                registroF100.NaturezaReceita = string.Empty;

                registroF100.Utilizacao = documentoCFOP_CST.Key.Utilizacao;

                registroF100.Cfop = documentoCFOP_CST.Key.Cfop;

                registroF100.ConsiderarReceitaBruta = configuracao.ConsiderarReceitaBruta;

                registroF100.OrigemCargaDados = EFDContribuicoes.OrigemCargaDadosEnum.Documento;

                registroF100.PisCofinsSettingId = pisCofinsSetting.Id;

                registroF100.GeradoAutomatico = true;

                // The natureza and tipo de crédito configuration overrides both credit ids when
                // found; otherwise the document setting's ids are used.
                var naturezaTipoCreditoConfiguracao = ObterTipoDeCredito(registroF100,estabelecimento.Codigo);
                registroF100.BaseCalculoCreditoId = naturezaTipoCreditoConfiguracao != null ? naturezaTipoCreditoConfiguracao.BaseCalculoCreditoId : configuracao.BaseCalcCredId;
                registroF100.TipoCreditoId = naturezaTipoCreditoConfiguracao != null ? naturezaTipoCreditoConfiguracao.TipoCreditoId : configuracao.TipoCreditoId;

                registrosF100.Add(registroF100);
            }

            // Saved here, so callers receive records that are already persisted.
            DBTaxOne.SaveLines(registrosF100);

            return registrosF100;
        }

        /// <summary>
        /// Returns the model ids of the settings that occur as a Referencia of any modelo fiscal,
        /// loading every reference and filtering in memory.
        /// </summary>
        private string[] ObterModelosFiscaisReferenciados(List<PisCofinsF100DocumentSetting> configuracoes)
        {
            var modeloId = configuracoes.Select(c => c.ModelId).ToArray();

            var modelos = DBTaxOne.GetAll<ModeloFiscalReferencia>()
                .Where(c => modeloId.Contains(c.Referencia))
                .ToList();

            return modelos.Select(c => c.Referencia).ToArray();
        }
        #endregion

        /// <summary>
        /// Loads the apuração's records by its id and by its period bounds on DocDate; unlike
        /// ObterRegistrosF100, it applies no GeradoAutomatico filter.
        /// </summary>
        public List<PisCofinsF100> ObterF100PorApuracao(PisCofinsSetting pisCofinsSetting)
        {
            var f100Record = DBTaxOne.CreateObject<PisCofinsF100>();

            var query = new TableQuery(f100Record, false);

            query.Where.Add(new QueryParam(f100Record.Collumns[PisCofinsF100.FieldsName.DocDate], pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal));

            query.Where.Add(new QueryParam(f100Record.Collumns[PisCofinsF100.FieldsName.PisCofinsSettingId], pisCofinsSetting.Id));

            return f100Record.FillCollection<PisCofinsF100>(query, null);
        }

        /// <summary>
        /// Creates a repository and a PisCofinsServico on each call, gets the F100 apuração data
        /// for the record and entity, and returns the first configuration found, or null when there
        /// is none.
        /// </summary>
        public NaturezaTipoCreditoConfiguracao.TipoCreditoNaturezaConfiguracao ObterTipoDeCredito(PisCofinsF100 pisCofinsF100, int entidadeId)
        {
            var naturezaTipoCreditoConfigRepositorio = new NaturezaTipoCreditoConfigRepositorio();
            PisCofinsServico pisCofinsServico = new PisCofinsServico();
            var apuracaoContrib = pisCofinsServico.ObterApuracaoContribuicao(pisCofinsF100, entidadeId, "F100");
            return naturezaTipoCreditoConfigRepositorio.ObterNaturezaTipoCreditosPorRegistro(apuracaoContrib).TiposCreditosNaturezaConfiguracao.FirstOrDefault();
        }
    } 
}
