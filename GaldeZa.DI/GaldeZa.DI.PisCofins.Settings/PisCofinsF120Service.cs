/*
 * Turns fixed-asset depreciation into PIS/COFINS F120 records for an entity and stores them.
 * Per-entity asset class settings are deleted, saved and read here. ObterMovimentosDepreciacao
 * loads depreciation movements, keeps those matching the settings and stamps tax fields on them,
 * and ImportF120ByMovimentoList turns that list into F120 rows, grouped or one per movement, saved
 * in one batch. F120 rows can also be built from journal lines per account
 * (ObterRegistrosF120PorLcm) or read from an Excel file. The PisCofinsSetting property is shared
 * state: ImportF120ByMovimentoList links its rows to that setting and period only when it is set
 * with a non-zero Id beforehand.
 */
using Obberel.DI;
using Obberel.DI.B1.Itens;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Excel;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;
using GaldeZa.DI.PisCofins.Settings.Repository.NaturezaTipoCredito;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Dominio.Sbo.LancamentosContabeis;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsF120Service
    {
        /// <summary>
        /// Created once per service instance and reused to find the nature/credit-type
        /// configuration for every F120 row built in either branch of ImportF120ByMovimentoList.
        /// </summary>
        private readonly NaturezaTipoCreditoConfigRepositorio _naturezaTipoCreditoConfigRepositorio = new NaturezaTipoCreditoConfigRepositorio();

        /// <summary>
        /// Deletes every asset-setting row whose entity column equals entity.ID, through direct SQL
        /// on the connection instead of the DBTaxOne layer. The id is written into the statement as
        /// a bare number.
        /// </summary>
        public void RemoveOldSettingsFromEntity(Entidades.Entidade entity)
        {
            string sql = String.Format("delete from \"{0}\" where \"{1}\" = {2}",
                PisCofinsF120AssetSetting.Definition.TableName,
                PisCofinsF120AssetSetting.FieldsName.EntityId,
                entity.ID);

            Connection.Instance.SqlServerExecute(sql);
        }

        public void SaveDocumentSettingsFromEntity(Entidades.Entidade entity, List<PisCofinsF120AssetSetting> pisCofinsF120AssetList)
        {
            // Both passes change the caller's own objects, giving each the owning entity and the
            // Created state before the single batch save.
            pisCofinsF120AssetList.ForEach(v => v.EntityId = entity.ID);
            pisCofinsF120AssetList.ForEach(v => v.StateRecord = eState.Created);

            DBTaxOne.SaveLines<PisCofinsF120AssetSetting>(pisCofinsF120AssetList);
        }

        /// <summary>
        /// Same entity filter as ObterConfiguracoesF120PorEntidade, expressed as a key/value pair
        /// for GetAll.
        /// </summary>
        public List<PisCofinsF120AssetSetting> ObterTodasClassesAtivosPorEntidade(int entidadeId) =>
            DBTaxOne.GetAll<PisCofinsF120AssetSetting>(new KeyValuePair<string, object>(PisCofinsF120AssetSetting.FieldsName.EntityId, entidadeId));

        /// <summary>
        /// Reads all asset classes from the entity's company database.
        /// </summary>
        public List<AssetClasses> GetAssetList(Entidades.Entidade entity)
        {
            return Obberel.DI.B1.Helpers.B1Helper.GetAll<AssetClasses>(entity.CompanyDb);
        }

        /// <summary>
        /// Returns null, not an empty list, when there are no settings, so callers must check for
        /// null. Otherwise it narrows the repository's movements for the period to the configured
        /// asset classes and depreciation areas, and copies each matching class setting's CST,
        /// rates, ids and account onto the movement.
        /// </summary>
        public List<MovimentoAtivoDepreciacao> ObterMovimentosDepreciacao(Entidades.Entidade pEntidade, List<PisCofinsF120AssetSetting> pAssetSettingsList, DateTime pDataInicio, DateTime pDataFim)
        {
            if (!pAssetSettingsList.Any())
                return null;

            var repositorio = new MovimentoAtivoDepreciacaoRepositorio();
            // Group ids of 0 are left out of the repository filter. This and the next query are
            // deferred and run again each time they are enumerated.
            var assets = pAssetSettingsList.Where(a => a.QryGroupId != 0).Select(a => a.QryGroupId);
            // Only settings that name a real area, not "Nenhum", count for the area filter.
            var depreciacao = pAssetSettingsList.Where(a => a.Depreciacao != "Nenhum").Select(a => a.Depreciacao);

            var lista = repositorio.GetAll(pEntidade, pDataInicio, pDataFim, assets.ToList());

            // Drops movements whose asset class matches no setting.
            lista.RemoveAll(m => pAssetSettingsList.All(a => a.AssetClass != m.ClasseAtivo));

            // Every value in depreciacao is already not "Nenhum", so this only checks that at
            // least one setting names an area. If all settings say "Nenhum", no area filtering
            // happens here.
            if (depreciacao.Any(a => a != "Nenhum"))
            {
                lista.RemoveAll(c => !depreciacao.Contains(c.DepreciationArea));
            }

            var listaRemover = new List<MovimentoAtivoDepreciacao>();

            foreach (var movimentoAtivoDepreciacao in lista)
            {
                // When several settings share an asset class, only the first one's tax fields are
                // applied. settingDeprec is used only to check that some setting names this
                // movement's area.
                var setting = pAssetSettingsList.FirstOrDefault(a => a.AssetClass == movimentoAtivoDepreciacao.ClasseAtivo);
                var settingDeprec = pAssetSettingsList.FirstOrDefault(a => a.Depreciacao == movimentoAtivoDepreciacao.DepreciationArea);

                // Movements whose area is literally "Nenhum" stay in the list without any tax
                // fields stamped. They can reach this point only when the area filter above was
                // skipped.
                if (movimentoAtivoDepreciacao.DepreciationArea == "Nenhum") continue;

                // Removals are collected and applied after the loop because the list cannot be
                // changed while foreach enumerates it.
                if (settingDeprec is null)
                {
                    listaRemover.Add(movimentoAtivoDepreciacao);
                    continue;
                }

                if (setting != null)
                {
                    //Busca na classe do ativo o código dela.
                    this.ObterClasseAtivoPeloCodigo(setting.AssetClass, pEntidade);

                    var empresa = pEntidade;

                    // Example: ValorDepreciacao 1000, ICMS exclusion 100 with ExclusaoICMS on, IPI
                    // exclusion 50 with ExclusaoIPI off. That gives exclusoes 100 and a base of
                    // 900 for both PIS and COFINS, and 100 is also stored as
                    // ParcelaEncargoDeprecAmort.
                    var exclusoes = (setting.ExclusaoICMS ? movimentoAtivoDepreciacao.ValorExclusaoBaseICMSDepreciacao : 0) + (setting.ExclusaoIPI ? movimentoAtivoDepreciacao.ValorExclusaoBaseIPIDepreciacao : 0);
                    // With both flags off, exclusoes is 0, so both branches give the same value.
                    var valorBaseCalculoDepreciacaoSemExclusoes = (setting.ExclusaoICMS || setting.ExclusaoIPI) ? movimentoAtivoDepreciacao.ValorDepreciacao - exclusoes : movimentoAtivoDepreciacao.ValorDepreciacao;
                    movimentoAtivoDepreciacao.EntidadeId = empresa.ID;
                    movimentoAtivoDepreciacao.CstPis = setting.CstPis;
                    movimentoAtivoDepreciacao.AliqPis = setting.AliqPis;
                    movimentoAtivoDepreciacao.BasePis = valorBaseCalculoDepreciacaoSemExclusoes;
                    movimentoAtivoDepreciacao.CstCofins = setting.CstCofins;
                    movimentoAtivoDepreciacao.AliqCofins = setting.AliqCofins;
                    movimentoAtivoDepreciacao.BaseCofins = valorBaseCalculoDepreciacaoSemExclusoes;
                    movimentoAtivoDepreciacao.TipoCreditoId = setting.TipoCreditoId;
                    movimentoAtivoDepreciacao.BaseCalculoCreditoId = setting.BaseCalculoCreditoId;
                    movimentoAtivoDepreciacao.IdentificacaoGrupoId = setting.IdentificacaoGrupoId;
                    movimentoAtivoDepreciacao.UtilizacaoId = setting.UtilizacaoId;
                    movimentoAtivoDepreciacao.ContaContabil = setting.ContaContabil;
                    movimentoAtivoDepreciacao.TipoCreditoF120Id = setting.TipoCreditoF120Id;
                    movimentoAtivoDepreciacao.ParcelaEncargoDeprecAmort = exclusoes;
                }
            }

            // Uses the type's equality to match the movements collected in the loop.
            lista.RemoveAll(c => listaRemover.Contains(c));
            return lista;
        }

        /// <summary>
        /// Looks up an asset class by its Code in the entity's company database. When nothing
        /// matches it returns the empty instance used to build the query, so the result is never
        /// null.
        /// </summary>
        private AssetClasses ObterClasseAtivoPeloCodigo(string classeAtivo, Entidades.Entidade entidade)
        {
            var classeAssetClass = new AssetClasses(entidade.CompanyDb);
            var queryClasseAssetClasses = new TableQuery(classeAssetClass, false);
            queryClasseAssetClasses.Where.Add(new QueryParam(classeAssetClass.Collumns[AssetClasses.FieldsName.Code], eCondition.igual, classeAtivo));

            return classeAssetClass.FillCollection(queryClasseAssetClasses).FirstOrDefault() ?? classeAssetClass;
        }

        /// <summary>
        /// Does nothing when the list has no items; otherwise builds one F120 per group or per
        /// movement and saves them all in one batch at the end. The movements must already carry
        /// the tax fields that ObterMovimentosDepreciacao stamps.
        /// </summary>
        public void ImportF120ByMovimentoList(List<MovimentoAtivoDepreciacao> pMovimentoAtivoList, bool pGroupData, bool geradoPeloAssistente = false)
        {
            if (pMovimentoAtivoList.IsEmpty()) return;

            var pisCofinsF120List = new List<PisCofinsF120>();

            // Grouped mode keys on asset class plus accounting account. Money values are summed,
            // and most other fields take the group maximum, so differing CSTs, rates or ids inside
            // a group collapse to the highest value.
            if (pGroupData)
            {
                //Agrupada pela conta contábil
                foreach (var pisCofinsAtivoAgrupada in pMovimentoAtivoList.GroupBy(v => new { v.ClasseAtivo, v.ContaContabil }))
                {
                    var pisCofinsF120 = DBTaxOne.CreateObject<PisCofinsF120>();

                    // Carries only the entity, rates and group id into the nature lookup, as the
                    // maximum over the group.
                    var pisCofinsAtivoAgrupadaConsolidada = new MovimentoAtivoDepreciacao
                    {
                        EntidadeId = pisCofinsAtivoAgrupada.Max(v => v.EntidadeId),
                        AliqPis = pisCofinsAtivoAgrupada.Max(v => v.AliqPis),
                        AliqCofins = pisCofinsAtivoAgrupada.Max(v => v.AliqCofins),
                        IdentificacaoGrupoId = pisCofinsAtivoAgrupada.Max(v => v.IdentificacaoGrupoId)
                    };

                    NaturezaTipoCreditoConfig naturezaTipoCreditoConfig =
                        _naturezaTipoCreditoConfigRepositorio.ObterNaturezaTipoCreditosPorRegistro(pisCofinsAtivoAgrupadaConsolidada);

                    var valorEncargoDepreciacaoTotal = pisCofinsAtivoAgrupada.Sum(v => v.ValorDepreciacao);
                    var parcelaEncargoDepreciacao = pisCofinsAtivoAgrupada.Sum(v => v.ParcelaEncargoDeprecAmort);
                    var basePis = pisCofinsAtivoAgrupada.Sum(v => v.BasePis);
                    var baseCofins = pisCofinsAtivoAgrupada.Sum(v => v.BaseCofins);

                    pisCofinsF120.EntidadeId = pisCofinsAtivoAgrupada.Max(v => v.EntidadeId);
                    pisCofinsF120.DataMovimento = pisCofinsAtivoAgrupada.Max(v => v.Data);
                    // Credit type and calculation-base ids come from the nature configuration, not
                    // from the movement's own TipoCreditoId and BaseCalculoCreditoId.
                    pisCofinsF120.TipoCreditoId = naturezaTipoCreditoConfig.ObterPrimeiroTipoDeCredito();
                    pisCofinsF120.BaseCalculoCreditoId = naturezaTipoCreditoConfig.ObterPrimeiroBaseCalculoCredito().To<int>();
                    pisCofinsF120.BensGrupoId = pisCofinsAtivoAgrupada.Max(v => v.IdentificacaoGrupoId);
                    pisCofinsF120.AquisicoesGrupoEnum = pisCofinsAtivoAgrupada.Max(v => v.IsExtrangeiro);
                    pisCofinsF120.UtilizacaoId = pisCofinsAtivoAgrupada.Max(v => v.UtilizacaoId);
                    pisCofinsF120.ValorEncargoDeprecAmort = valorEncargoDepreciacaoTotal;
                    pisCofinsF120.ParcelaEncargoDeprecAmort = parcelaEncargoDepreciacao;
                    pisCofinsF120.CstPis = GetCst(pisCofinsAtivoAgrupada.Max(v => v.CstPis));
                    pisCofinsF120.AliquotaPis = pisCofinsAtivoAgrupada.Max(v => v.AliqPis);
                    pisCofinsF120.BaseCalculoPis = basePis;
                    // Tax is computed on the summed base. Example: bases 600 and 400 at 1.65 give
                    // round(1000 × 1.65 / 100, 2) = 16.50.
                    pisCofinsF120.ValorPis = Math.Round(basePis * pisCofinsF120.AliquotaPis / 100, 2);
                    pisCofinsF120.CstCofins = GetCst(pisCofinsAtivoAgrupada.Max(v => v.CstCofins));
                    pisCofinsF120.AliquotaCofins = pisCofinsAtivoAgrupada.Max(v => v.AliqCofins);
                    pisCofinsF120.BaseCalculoCofins = baseCofins;
                    pisCofinsF120.ValorCofins = Math.Round(baseCofins * pisCofinsF120.AliquotaCofins / 100, 2);
                    pisCofinsF120.ContaContabil = pisCofinsAtivoAgrupada.Key.ContaContabil;
                    // No single cost center is carried, since movements in one group may have
                    // different ones.
                    pisCofinsF120.CentroCusto = string.Empty;
                    // Max on strings picks the greatest description by string comparison, then
                    // cuts it to 250 characters.
                    pisCofinsF120.InformacaoComplementar = pisCofinsAtivoAgrupada.Max(v => v.ClasseAtivoDesc).MaxLength(250);
                    pisCofinsF120.TipoCreditoF120Id = pisCofinsAtivoAgrupada.Max(v => v.TipoCreditoF120Id);

                    // Without a current setting, PisCofinsSettingId and DataImportacao keep
                    // CreateObject's defaults, so ObterRegistrosF120 will not find these rows.
                    if (PisCofinsSetting != null && PisCofinsSetting.Id != 0)
                    {
                        //03/02/2020 - Informações necessárias para poder realizar consultas futuras e garantir a unicidade do registro apurado.
                        pisCofinsF120.PisCofinsSettingId = PisCofinsSetting.Id;
                        // Uses the period's end date, not the server date that
                        // ObterRegistrosF120PorLcm uses.
                        pisCofinsF120.DataImportacao = PisCofinsSetting.DataFinal;
                        // The flag is the inverse of geradoPeloAssistente: rows made by the
                        // assistant are stored as not automatic.
                        pisCofinsF120.GeradoAutomatico = geradoPeloAssistente ? false : true;
                    }

                    pisCofinsF120List.Add(pisCofinsF120);
                }
            }
            else
            {
                //Linha a Linha
                foreach (var movimento in pMovimentoAtivoList)
                {
                    // Line-by-line mode copies each movement's own values, including cost center,
                    // with no aggregation.
                    var pisCofinsF120 = DBTaxOne.CreateObject<PisCofinsF120>();

                    NaturezaTipoCreditoConfig naturezaTipoCreditoConfig =
                        _naturezaTipoCreditoConfigRepositorio.ObterNaturezaTipoCreditosPorRegistro(movimento);

                    var totalEncargoDepreciacao = movimento.ValorDepreciacao;

                    pisCofinsF120.EntidadeId = movimento.EntidadeId;
                    pisCofinsF120.DataMovimento = movimento.Data;
                    pisCofinsF120.TipoCreditoId = naturezaTipoCreditoConfig.ObterPrimeiroTipoDeCredito();
                    pisCofinsF120.BaseCalculoCreditoId = naturezaTipoCreditoConfig.ObterPrimeiroBaseCalculoCredito().To<int>();
                    pisCofinsF120.BensGrupoId = movimento.IdentificacaoGrupoId;
                    pisCofinsF120.AquisicoesGrupoEnum = movimento.IsExtrangeiro;
                    pisCofinsF120.UtilizacaoId = movimento.UtilizacaoId;
                    pisCofinsF120.ValorEncargoDeprecAmort = totalEncargoDepreciacao;
                    pisCofinsF120.ParcelaEncargoDeprecAmort = movimento.ParcelaEncargoDeprecAmort;
                    pisCofinsF120.CstPis = GetCst(movimento.CstPis);
                    pisCofinsF120.AliquotaPis = movimento.AliqPis;
                    pisCofinsF120.BaseCalculoPis = movimento.BasePis;
                    pisCofinsF120.ValorPis = Math.Round(movimento.BasePis * pisCofinsF120.AliquotaPis / 100, 2);
                    pisCofinsF120.CstCofins = GetCst(movimento.CstCofins);
                    pisCofinsF120.AliquotaCofins = movimento.AliqCofins;
                    pisCofinsF120.BaseCalculoCofins = movimento.BaseCofins;
                    pisCofinsF120.ValorCofins = Math.Round(movimento.BaseCofins * pisCofinsF120.AliquotaCofins / 100, 2);
                    pisCofinsF120.ContaContabil = movimento.ContaContabil;
                    pisCofinsF120.CentroCusto = movimento.CentroCusto;
                    // Built from description, plate and chassis; see GetInformacaoComplementar.
                    pisCofinsF120.InformacaoComplementar = GetInformacaoComplementar(movimento);
                    pisCofinsF120.TipoCreditoF120Id = movimento.TipoCreditoF120Id;

                    if (PisCofinsSetting != null && PisCofinsSetting.Id != 0)
                    {
                        //Anotação - 03/02/2020 - Informações necessárias para poder realizar consultas futuras e garantir a unicidade do registro apurado.
                        pisCofinsF120.PisCofinsSettingId = PisCofinsSetting.Id;
                        pisCofinsF120.DataImportacao = PisCofinsSetting.DataFinal;
                        pisCofinsF120.GeradoAutomatico = geradoPeloAssistente ? false : true;
                    }

                    pisCofinsF120List.Add(pisCofinsF120);
                }
            }

            // One save for both branches, so either all built rows reach SaveLines or, if building
            // throws, none do.
            DBTaxOne.SaveLines<PisCofinsF120>(pisCofinsF120List);
        }

        /// <summary>
        /// Finds the entity's nature configuration for the given CST and register "F120". When none
        /// matches it uses a new empty configuration, and PreencherLinhas runs in both cases.
        /// </summary>
        private NaturezaTipoCreditoConfig ObterNaturezaPorCst(int entidadeId, string cstPis)
        {
            NaturezaTipoCreditoConfig allSettings = DBTaxOne.CreateObject<NaturezaTipoCreditoConfig>();
            TableQuery query = new TableQuery(allSettings, false);
            query.Where.Add(new QueryParam(allSettings.Collumns[NaturezaTipoCreditoConfig.FieldsName.EntidadeId], entidadeId));
            query.Where.Add(new QueryParam(allSettings.Collumns[NaturezaTipoCreditoConfig.FieldsName.Cst], cstPis));
            query.Where.Add(new QueryParam(allSettings.Collumns[NaturezaTipoCreditoConfig.FieldsName.Registro], "F120"));
            NaturezaTipoCreditoConfig retorno = allSettings.FillCollection(query).FirstOrDefault() ?? new NaturezaTipoCreditoConfig();
            retorno.PreencherLinhas();

            return retorno;
        }

        /// <summary>
        /// Joins description, plate and chassis with " - ", leaving out empty parts. Example:
        /// "Truck", plate "ABC1234", no chassis gives "Truck - ABC1234". The result is cut to 250
        /// characters.
        /// </summary>
        private static string GetInformacaoComplementar(MovimentoAtivoDepreciacao movimento)
        {
            var strComplemento = new StringBuilder();
            strComplemento.Append(movimento.Descricao);

            if (!string.IsNullOrEmpty(movimento.Placa))
                strComplemento.AppendFormat(" - {0}", movimento.Placa);

            if (!string.IsNullOrEmpty(movimento.Chassi))
                strComplemento.AppendFormat(" - {0}", movimento.Chassi);

            return strComplemento.ToString().MaxLength(250);
        }

        /// <summary>
        /// Reduces a CST text to at most two characters. "1.50" gives "50" (only the part after the
        /// first dot is kept), "501" gives "50", "5" stays "5". A null pCst throws on Contains.
        /// </summary>
        private static string GetCst(string pCst)
        {
            if (pCst.Contains("."))
                pCst = pCst.Split('.')[1];

            if (pCst.Length < 2)
                return pCst;

            return pCst.Substring(0, 2);
        }

        /// <summary>
        /// Delegates to the record's own Remove.
        /// </summary>
        public void Remove(PisCofinsF120 f120Record)
        {
            f120Record.Remove();
        }

        /// <summary>
        /// Read by ImportF120ByMovimentoList to link rows to a setting; null or Id 0 leaves that
        /// link off.
        /// </summary>
        public PisCofinsSetting PisCofinsSetting { get; set; }

        /// <summary>
        /// Saves the given records as they are; it sets no fields.
        /// </summary>
        public void SalvaPisCofinsImportadosExcel(List<PisCofinsF120> pisCofinsF120List)
        {
            //Realiza a inserção
            DBTaxOne.SaveLines(pisCofinsF120List);
        }

        /// <summary>
        /// Reads every sheet of the file and keeps rows whose entity shares the consolidating
        /// matrix of the entity chosen on screen and whose COFINS base cell is not empty. Rows are
        /// created with new rather than DBTaxOne.CreateObject, and GeradoAutomatico and
        /// DataImportacao are not set.
        /// </summary>
        public void LerESalvarRegistrosF120DoArquivoExcel(string arquivoImportacao, int pisCofinsSettingId, Entidade entidadeSelecionadaNaTela)
        {
            var importadorDeExcel = new ImportadorDeExcel();
            List<DataTable> lstDataTable = importadorDeExcel.LeituraDeArquivoExcel(arquivoImportacao, false);

            DateTime dataMovimento;
            Decimal decimalTemp;
            var pisCofinsF120List = new List<PisCofinsF120>();

            foreach (DataTable dataTable in lstDataTable)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // int.Parse throws on a blank or non-numeric entity cell, and the exception
                    // ends the whole import before anything is saved.
                    int entidadeSelecionadaNaLinha = int.Parse(dataRow.Field<string>(PisCofinsF120.FieldsDescription.EntidadeId));
                    // Loads the entity once per row, one lookup per spreadsheet line.
                    var entidadeLinhaAtualArquivo = DBTaxOne.GetByKey<Entidade>(entidadeSelecionadaNaLinha);

                    if (ValidarEntidadesDoArquivo(entidadeSelecionadaNaTela, entidadeLinhaAtualArquivo))
                    {
                        var pisCofinsF120 = new PisCofinsF120();

                        // An empty COFINS base cell is what marks a row to be skipped.
                        if (!string.IsNullOrEmpty(dataRow.Field<string>(PisCofinsF120.FieldsDescription.BaseCalculoCofins)))
                        {
                            // An unreadable date is not rejected: TryParse leaves
                            // DateTime.MinValue, which is stored.
                            DateTime.TryParse(dataRow.Field<string>(PisCofinsF120.FieldsDescription.DataMovimento), out dataMovimento);
                            pisCofinsF120.DataMovimento = dataMovimento;
                            pisCofinsF120.CstCofins = dataRow.Field<string>(PisCofinsF120.FieldsDescription.CstCofins);
                            pisCofinsF120.CstPis = dataRow.Field<string>(PisCofinsF120.FieldsDescription.CstPis);
                            // Group, acquisition, use and F120 credit-type ids use int.Parse and
                            // throw on bad text, unlike the decimal fields.
                            pisCofinsF120.BensGrupoId = int.Parse(dataRow.Field<string>(PisCofinsF120.FieldsDescription.BensGrupoId));
                            pisCofinsF120.AquisicaoGrupoId = int.Parse(dataRow.Field<string>(PisCofinsF120.FieldsDescription.AquisicaoGrupoId));

                            // TryParse sets decimalTemp to 0 on failure, so a bad number is stored
                            // as 0 rather than keeping the previous row's value.
                            Decimal.TryParse(dataRow.Field<string>(PisCofinsF120.FieldsDescription.BaseCalculoCofins), out decimalTemp);
                            pisCofinsF120.BaseCalculoCofins = decimalTemp;

                            Decimal.TryParse(dataRow.Field<string>(PisCofinsF120.FieldsDescription.BaseCalculoPis), out decimalTemp);
                            pisCofinsF120.BaseCalculoPis = decimalTemp;

                            Decimal.TryParse(dataRow.Field<string>(PisCofinsF120.FieldsDescription.AliquotaCofins), out decimalTemp);
                            pisCofinsF120.AliquotaCofins = decimalTemp;

                            Decimal.TryParse(dataRow.Field<string>(PisCofinsF120.FieldsDescription.AliquotaPis), out decimalTemp);
                            pisCofinsF120.AliquotaPis = decimalTemp;

                            Decimal.TryParse(dataRow.Field<string>(PisCofinsF120.FieldsDescription.ValorCofins), out decimalTemp);
                            pisCofinsF120.ValorCofins = decimalTemp;

                            Decimal.TryParse(dataRow.Field<string>(PisCofinsF120.FieldsDescription.ValorPis), out decimalTemp);
                            pisCofinsF120.ValorPis = decimalTemp;

                            Decimal.TryParse(dataRow.Field<string>(PisCofinsF120.FieldsDescription.ValorEncargoDeprecAmort), out decimalTemp);
                            pisCofinsF120.ValorEncargoDeprecAmort = decimalTemp;

                            Decimal.TryParse(dataRow.Field<string>(PisCofinsF120.FieldsDescription.ParcelaEncargoDeprecAmort), out decimalTemp);
                            pisCofinsF120.ParcelaEncargoDeprecAmort = decimalTemp;

                            pisCofinsF120.ContaContabil = dataRow.Field<string>(PisCofinsF120.FieldsDescription.ContaContabil);
                            pisCofinsF120.CentroCusto = dataRow.Field<string>(PisCofinsF120.FieldsDescription.CentroCusto);
                            pisCofinsF120.InformacaoComplementar = dataRow.Field<string>(PisCofinsF120.FieldsDescription.InformacaoComplementar);
                            pisCofinsF120.UtilizacaoId = int.Parse(dataRow.Field<string>(PisCofinsF120.FieldsDescription.UtilizacaoId));
                            pisCofinsF120.EntidadeId = entidadeSelecionadaNaLinha;
                            pisCofinsF120.PisCofinsSettingId = pisCofinsSettingId;
                            pisCofinsF120.TipoCreditoF120Id = int.Parse(dataRow.Field<string>(PisCofinsF120.FieldsDescription.TipoCreditoF120Id));

                            pisCofinsF120List.Add(pisCofinsF120);
                        }

                    }
                }
            }
            // Saved once after all sheets, so rows from earlier sheets are not kept if a later row
            // throws.
            this.SalvaPisCofinsImportadosExcel(pisCofinsF120List);
        }

        /// <summary>
        /// Entity filter with an explicit equals condition; otherwise matches
        /// ObterTodasClassesAtivosPorEntidade.
        /// </summary>
        public List<PisCofinsF120AssetSetting> ObterConfiguracoesF120PorEntidade(int entidadeId)
        {
            PisCofinsF120AssetSetting allSettings = DBTaxOne.CreateObject<PisCofinsF120AssetSetting>();
            TableQuery query = new TableQuery(allSettings, false);

            query.Where.Add(new QueryParam(allSettings.Collumns[PisCofinsF120AssetSetting.FieldsName.EntityId], eCondition.igual, entidadeId));

            return allSettings.FillCollection(query).ToList();
        }

        /// <summary>
        /// Builds, without running it, a query over asset classes. An entity whose ID equals its
        /// MatrizConsolidadora covers every entity of that matrix; any other entity covers only
        /// itself.
        /// </summary>
        public TableQuery ObterConsultaChooseClasseAtivo(Entidade entidade)
        {
            AssetClasses assetClass = new AssetClasses(entidade.CompanyDb);
            TableQuery query = new TableQuery(assetClass, false);
            var bplsList = new List<int>();
            var entList = new List<Entidade>();
            if (entidade.ID == entidade.MatrizConsolidadora)
            {
                entList = DBTaxOne.GetAll<Entidade>().Where(c => c.MatrizConsolidadora == entidade.MatrizConsolidadora).ToList();
            }
            else
            {
                entList = DBTaxOne.GetAll<Entidade>().Where(c => c.ID == entidade.ID).ToList();
            }

            foreach (var item in entList)
            {
                // A business place id of 0 is left out, so only real branches enter the IN list.
                if (item.BusinessPlaceId != 0)
                {
                    bplsList.Add(item.BusinessPlaceId);
                }
            }

            // Zeros were already left out, so this means "any branch found". With none, the query
            // has no branch filter and returns all asset classes of the company.
            if (bplsList.Any(c => c != 0))
            {
                //valida se a entidade tem ligação apenas checa se estão sendo utilizados filiais 
                query.Where.Add(new QueryParam(assetClass.Collumns[AssetClasses.FieldsName.BPLId], eCondition.In, bplsList));
            }

            return query;
        }

        /// <summary>
        /// Builds, but does not save, one F120 per account from the journal lines, all using the
        /// single settings row configuracao. Date, cost center and memo come from the first line in
        /// the group that has one.
        /// </summary>
        public List<PisCofinsF120> ObterRegistrosF120PorLcm(IEnumerable<LinhaLancamentoContabilSap> lcms, PisCofinsSetting pisCofinsSetting, PisCofinsF120AssetSetting configuracao, Estabelecimento estabelecimento)
        {
            var pisCofinsF120List = new List<PisCofinsF120>();

            foreach (var lcmAgrupado in lcms.GroupBy(x => new { x.Account }))
            {
                var pisCofinsF120 = DBTaxOne.CreateObject<PisCofinsF120>();

                // Net charge is the absolute value of debits minus credits. Example: debits 1500
                // and credits 300 give 1200, and debits 300 with credits 1500 also give 1200.
                var encargoDepreciacao = Math.Abs(lcmAgrupado.Sum(x => x.Debit) - lcmAgrupado.Sum(x => x.Credit));
                encargoDepreciacao = Math.Round(encargoDepreciacao, 2);

                // Exclusion sums are not rounded, unlike the charge, and are also stored as
                // ParcelaEncargoDeprecAmort.
                var exclusoes = (configuracao.ExclusaoICMS ? lcmAgrupado.Sum(x => x.ValorExclusaoBaseICMSDepreciacao) : 0) + (configuracao.ExclusaoIPI ? lcmAgrupado.Sum(x => x.ValorExclusaoBaseIPIDepreciacao) : 0);

                var valorBaseCalculoDepreciacaoSemExclusoes = (configuracao.ExclusaoICMS || configuracao.ExclusaoIPI) ? encargoDepreciacao - exclusoes : encargoDepreciacao;
                
                // The entity id comes from the establishment code, not from an Entidade record.
                pisCofinsF120.EntidadeId = estabelecimento.Codigo;
                pisCofinsF120.DataMovimento = lcmAgrupado.Select(x => x.RefDate).FirstOrDefault();
                pisCofinsF120.TipoCreditoId = configuracao.TipoCreditoId;
                pisCofinsF120.BaseCalculoCreditoId = configuracao.BaseCalculoCreditoId;
                pisCofinsF120.BensGrupoId = configuracao.IdentificacaoGrupoId;
                pisCofinsF120.AquisicaoGrupoId = configuracao.AquisicaoId;
                pisCofinsF120.UtilizacaoId = configuracao.UtilizacaoId;
                pisCofinsF120.ValorEncargoDeprecAmort = encargoDepreciacao;
                pisCofinsF120.ParcelaEncargoDeprecAmort = exclusoes;
                pisCofinsF120.CstPis = GetCst(configuracao.CstPis);
                pisCofinsF120.BaseCalculoPis = valorBaseCalculoDepreciacaoSemExclusoes;
                pisCofinsF120.AliquotaPis = configuracao.AliqPis;
                pisCofinsF120.ValorPis = Math.Round(valorBaseCalculoDepreciacaoSemExclusoes * configuracao.AliqPis / 100, 2);
                pisCofinsF120.CstCofins = GetCst(configuracao.CstCofins);
                pisCofinsF120.BaseCalculoCofins = valorBaseCalculoDepreciacaoSemExclusoes;
                pisCofinsF120.AliquotaCofins = configuracao.AliqCofins;
                pisCofinsF120.ValorCofins = Math.Round(valorBaseCalculoDepreciacaoSemExclusoes * configuracao.AliqCofins / 100, 2);
                pisCofinsF120.ContaContabil = lcmAgrupado.Key.Account;
                pisCofinsF120.CentroCusto = lcmAgrupado.Select(x => x.ProfitCode).FirstOrDefault();
                pisCofinsF120.InformacaoComplementar = lcmAgrupado.FirstOrDefault(x => !string.IsNullOrEmpty(x.LineMemo))?.LineMemo ?? string.Empty;
                pisCofinsF120.PisCofinsSettingId = pisCofinsSetting.Id;
                pisCofinsF120.Cfop = string.Empty;
                pisCofinsF120.GeradoAutomatico = true;
                // Server date, so ObterRegistrosF120 finds these rows only when the generation
                // date falls inside the setting's period.
                pisCofinsF120.DataImportacao = DataBaseAdapter.GetServerDate();
                pisCofinsF120.TipoCreditoF120Id = configuracao.TipoCreditoF120Id;

                pisCofinsF120List.Add(pisCofinsF120);
            }

            return pisCofinsF120List;
        }

        /// <summary>
        /// Filters by setting id, GeradoAutomatico and DataImportacao within the setting's start
        /// and end dates. entidadeId 0 means all entities.
        /// </summary>
        public List<PisCofinsF120> ObterRegistrosF120(PisCofinsSetting pisCofinsSetting, bool geradosAutomaticamente = true, int entidadeId = 0)
        {
            var allSettings = DBTaxOne.CreateObject<PisCofinsF120>();
            var query = new TableQuery(allSettings, false);

            query.Where.Add(new QueryParam(allSettings.Collumns[PisCofinsF120.FieldsName.PisCofinsSettingId], eCondition.igual, pisCofinsSetting.Id));
            query.Where.Add(new QueryParam(allSettings.Collumns[PisCofinsF120.FieldsName.DataImportacao], eCondition.entre, pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal));
            query.Where.Add(new QueryParam(allSettings.Collumns[PisCofinsF120.FieldsName.GeradoAutomatico], eCondition.igual, geradosAutomaticamente));

            if (entidadeId != 0)
            {
                query.Where.Add(new QueryParam(allSettings.Collumns[PisCofinsF120.FieldsName.EntidadeId], eCondition.igual, entidadeId));
            }

            return allSettings.FillCollection(query).ToList();
        }

        /// <summary>
        /// Lists each depreciation area found in the ODRN table of the entity's company database,
        /// one entry per area because of the GROUP BY. It returns an empty list, never null, when
        /// there are none.
        /// </summary>
        public List<MovimentoAtivoDepreciacao> ObterDepreciacao(Entidade entidade)
        {
            string companyDb = entidade.CompanyDb;
            List<MovimentoAtivoDepreciacao> pAsset = new List<MovimentoAtivoDepreciacao>();
            var sql = (@"
                      Select
                      [DprArea]
                         From [" + companyDb + @"]..[ODRN]
                         GROUP BY [DprArea]").ConvertSql();
            DataTable rows = Connection.Instance.SqlServerQuery(sql);
            if (rows != null && rows.Rows.Count > 0)
            {
                foreach (DataRow row in rows.Rows)
                {
                    pAsset.Add(this.PreencherCampo(row));
                }
            }
            return pAsset;
        }

        /// <summary>
        /// The query's column must carry the name in FieldsName.DepreciationArea, or Field throws.
        /// Only the area is filled in.
        /// </summary>
        private MovimentoAtivoDepreciacao PreencherCampo(DataRow dataRow)
            => new MovimentoAtivoDepreciacao
            {
                DepreciationArea = System.Data.DataRowExtensions.Field<string>(dataRow, MovimentoAtivoDepreciacao.FieldsName.DepreciationArea)
            };

        /// <summary>
        /// Same as ObterRegistrosF120 without the entity filter, but it checks the period against
        /// DataMovimento instead of DataImportacao.
        /// </summary>
        public List<PisCofinsF120> ObterRegistrosF120Por(PisCofinsSetting pisCofinsSetting, bool geradosAutomaticamente = true)
        {
            var allSettings = DBTaxOne.CreateObject<PisCofinsF120>();
            var query = new TableQuery(allSettings, false);

            query.Where.Add(new QueryParam(allSettings.Collumns[PisCofinsF120.FieldsName.PisCofinsSettingId], eCondition.igual, pisCofinsSetting.Id));
            query.Where.Add(new QueryParam(allSettings.Collumns[PisCofinsF120.FieldsName.DataMovimento], eCondition.entre, pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal));
            query.Where.Add(new QueryParam(allSettings.Collumns[PisCofinsF120.FieldsName.GeradoAutomatico], eCondition.igual, geradosAutomaticamente));

            return allSettings.FillCollection(query).ToList();
        }


        /// <summary>
        /// Only the consolidating matrix is compared, so any entity of the same group passes.
        /// </summary>
        public bool ValidarEntidadesDoArquivo(Entidade entidadeSelecionada, Entidade entidadeLinhaAtualArquivo) 
            => entidadeLinhaAtualArquivo.MatrizConsolidadora == entidadeSelecionada.MatrizConsolidadora;
    }
}
