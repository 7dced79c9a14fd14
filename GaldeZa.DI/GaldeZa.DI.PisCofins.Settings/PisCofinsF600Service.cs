/*
 * Builds, saves and removes F600 withholding records for PIS/COFINS. It also keeps
 * PisCofinsF600Setting rows that link source documents to the F600 records made from them. Records
 * come from three sources: document movements grouped per document, a list of selected settings,
 * or rows read from an Excel file. When the PisCofinsSetting property is set, the first two paths
 * stamp its Id on every record they create. Records produced by ObterPisCofinsF600DosMovimentos
 * are flagged GeradoAutomatico, and ObterRegistrosF600GeradosAutomaticamente reads exactly that
 * flag back for a setting's period.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.EFDContribuicoes;
using GaldeZa.DI.Excel;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsF600Service
    {
        /// <summary>
        /// Optional; when null, records built by ImportF600ByMovimentoList and
        /// ObterPisCofinsF600DosMovimentos leave PisCofinsSettingId unset.
        /// </summary>
        public PisCofinsSetting PisCofinsSetting { get; set; }

        /// <summary>
        /// Deletes every PisCofinsF600Setting row whose EntidadeId column equals the entity's ID,
        /// running the SQL text through the shared Connection.Instance.
        /// </summary>
        public void RemoveOldSettingsFromEntity(Entidades.Entidade entidade)
        {
            var queryString = string.Format(@"delete from ""{0}"" where ""{1}"" = {2}", PisCofinsF600Setting.Definition.TableName, PisCofinsF600Setting.FieldsName.EntidadeId, entidade.ID);

            Connection.Instance.SqlServerQuery(queryString);
        }

        /// <summary>
        /// Returns movements for the entity and date range whose BaseRet is at least valorMinimo
        /// and that have no matching F600 setting. A movement matches a setting when entity,
        /// ObjType and DocEntry are all equal. Example: with valorMinimo 100, a movement with
        /// BaseRet 80 is dropped, and one with BaseRet 150 is kept unless a setting exists for its
        /// document.
        /// </summary>
        public List<MovimentoPisCofinsRet> GetMovimento(int pEntidade, DateTime pDataInicio, DateTime pDataFim, decimal valorMinimo)
        {
            var repository = new MovRetencoesPisCofinsRepository();
            var pisCofinsF600Service = new PisCofinsF600Setting();
            var listToLoad = new List<MovimentoPisCofinsRet>();

            var movimento = repository.GetAll(pEntidade, pDataInicio, pDataFim);
            // Settings are loaded for the same entity and period as the movements, so only
            // settings in that window can exclude a movement.
            var f600Setting = pisCofinsF600Service.GetAllF600Settings(pEntidade, pDataInicio, pDataFim);

            // A local static factory keeps the threshold as a parameter; BaseRet equal to
            // valorMinimo passes because the test is >=.
            static Func<MovimentoPisCofinsRet, bool> movValorMinico(decimal p1) => item => item.BaseRet >= p1;
            var movimentoValoresValidos = movimento.AsParallel().Where(item => movValorMinico(valorMinimo).Invoke(item));

            static Func<MovimentoPisCofinsRet, bool> f600ComMovimento(ParallelQuery<MovimentoPisCofinsRet> p2) => item => p2.Any(f => f.Entidade == item.Entidade && f.ObjType == item.ObjType && f.DocEntry == item.DocEntry);
            static Func<MovimentoPisCofinsRet, bool> f600Settings(List<PisCofinsF600Setting> f) => item => f.Any(f => f.EntidadeId == item.Entidade && f.ObjType == item.ObjType && f.DocEntry == item.DocEntry);

            // Each item is itself part of movimentoValoresValidos, so the first test is true for
            // every item. The negated equality then keeps exactly the items the F600 settings do
            // not cover. Both tests are rebuilt and rescanned for each item.
            var f600List = movimentoValoresValidos.Where(item => !(f600ComMovimento(movimentoValoresValidos).Invoke(item) == f600Settings(f600Setting).Invoke(item)));

            // The query is evaluated here and again by AddRange, so both the filter and the
            // parallel scan run twice when results exist.
            if (!f600List.IsEmpty())
                listToLoad.AddRange(f600List);

            return listToLoad;
        }

        /// <summary>
        /// Creates one F600 record per selected setting, copying its fields one to one without
        /// grouping, and saves them in one batch. It then writes matching setting rows that point
        /// back to the new records. An empty list returns before anything is saved.
        /// </summary>
        public void ImportF600ByMovimentoList(List<PisCofinsF600Setting> movimentoPisCofinsRets)
        {
            if (movimentoPisCofinsRets.IsEmpty())
                return;

            var pisCofinsF600List = new List<PisCofinsF600>();

            foreach (var item in movimentoPisCofinsRets)
            {
                var pisCofinsF600 = DBGaldeZa.CreateObject<PisCofinsF600>();

                pisCofinsF600.EntidadeId = item.EntidadeId;
                pisCofinsF600.RazaoSocial = item.RazaoSocial;
                pisCofinsF600.CardName = item.CardName;
                pisCofinsF600.DocEntry = item.DocEntry;
                pisCofinsF600.Serial = item.Serial;
                pisCofinsF600.ObjType = item.ObjType;
                // IndicadorNatureza, IndNatRec and IndDec go through Convert.ToInt32, which throws
                // when a value cannot be converted.
                pisCofinsF600.NaturezaRetencaoId = Convert.ToInt32(item.IndicadorNatureza);
                pisCofinsF600.DataRetencao = item.DtRetencao;
                pisCofinsF600.BaseCalculo = item.BaseRet;
                pisCofinsF600.ValorTotalRetido = item.TotalRet;
                pisCofinsF600.ReceitaId = item.CodigoReceita;
                pisCofinsF600.NaturezaReceitaId = Convert.ToInt32(item.IndNatRec);
                // Punctuation and spaces are stripped from the CNPJ here, so stored values hold
                // digits only when the source has no other characters.
                pisCofinsF600.Cnpj = item.CNPJ.NoSimbols().NoSpaces();
                pisCofinsF600.ValorPisRetido = item.VLRetPis;
                pisCofinsF600.ValorCofinsRetido = item.VLRetCofins;
                pisCofinsF600.CondicaoPjDeclaranteId = Convert.ToInt32(item.IndDec);

                if (PisCofinsSetting is not null)
                    pisCofinsF600.PisCofinsSettingId = PisCofinsSetting.Id;

                pisCofinsF600List.Add(pisCofinsF600);
            }

            DBGaldeZa.SaveLines(pisCofinsF600List);
            // Must follow SaveLines, because SaveDocumentsImported reads the Id of the F600
            // objects that were just saved.
            SaveDocumentsImported(movimentoPisCofinsRets, pisCofinsF600List);
        }

        /// <summary>
        /// Salva os registros F600 e os adiciona ao armazenamento do SPEDContribuicoes.
        /// </summary>
        /// <param name="pisCofinsF600List">Coleção de registros F600(PisCofinsF600)</param>
        /// <param name="contribStore">armazenamento do SPEDContribuicoes</param>
        public void AdicionarRegistrosF600(List<PisCofinsF600> pisCofinsF600List, IContribStore contribStore)
        {
            DBGaldeZa.SaveLines(pisCofinsF600List);

            contribStore.F600Records.AddRange(pisCofinsF600List);
        }

        /// <summary>
        /// Groups movements that share all fourteen key fields and builds one unsaved F600 record
        /// per group, summing the amount fields. For example, two lines of one document with
        /// BaseRet 100 and 50 give BaseCalculo 150. A different PrjCode or DtRetencao splits the
        /// document into separate records.
        /// </summary>
        public List<PisCofinsF600> ObterPisCofinsF600DosMovimentos(List<MovimentoPisCofinsRet> movimentosComRetencao, IContribStore contribStore)
        {
            //Agrupar os movimentos do mesmo documento.
            var movimentosComRetencaoAgrupado = movimentosComRetencao.GroupBy(c => new
            {
                c.Entidade,
                c.ObjType,
                c.DocEntry,
                c.Serial,
                c.Cardcode,
                c.CardName,
                c.IndicadorNatureza,
                c.DtRetencao,
                c.CodigoReceita,
                c.IndNatRec,
                c.CNPJ,
                c.IndDec,
                c.PrjCode,
                c.RazaoSocial
            });

            var pisCofinsF600List = new List<PisCofinsF600>();
            foreach (var item in movimentosComRetencaoAgrupado)
            {
                var pisCofinsF600 = DBGaldeZa.CreateObject<PisCofinsF600>();

                pisCofinsF600.EntidadeId = item.Key.Entidade;
                pisCofinsF600.RazaoSocial = item.Key.RazaoSocial;
                pisCofinsF600.CardName = item.Key.CardName;
                pisCofinsF600.DocEntry = item.Key.DocEntry;
                pisCofinsF600.Serial = item.Key.Serial;
                pisCofinsF600.ObjType = item.Key.ObjType;
                pisCofinsF600.NaturezaRetencaoId = Convert.ToInt32(item.Key.IndicadorNatureza);
                pisCofinsF600.DataRetencao = item.Key.DtRetencao;
                pisCofinsF600.BaseCalculo = item.Sum(v => v.BaseRet);
                pisCofinsF600.ValorTotalRetido = item.Sum(v => v.TotalRet);
                pisCofinsF600.ReceitaId = item.Key.CodigoReceita;
                // NaturezaReceitaId comes from the store's incidence setting rather than the
                // grouped IndNatRec, so every record in one call gets the same value.
                pisCofinsF600.NaturezaReceitaId = ObterNaturezaReceita(contribStore);
                pisCofinsF600.Cnpj = item.Key.CNPJ.NoSimbols().NoSpaces();
                pisCofinsF600.ValorPisRetido = item.Sum(v => v.VLRetPis);
                pisCofinsF600.ValorCofinsRetido = item.Sum(v => v.VLRetCofins);
                // Unlike ImportF600ByMovimentoList, this path also fills the CSLL and IR amounts.
                pisCofinsF600.ValorCsllRetido = item.Sum(v => v.VLRetCsll);
                pisCofinsF600.ValorIrRetido = item.Sum(v => v.VLRetIr);
                pisCofinsF600.CondicaoPjDeclaranteId = Convert.ToInt32(item.Key.IndDec);
                // Marks the record so ObterRegistrosF600GeradosAutomaticamente can find it later.
                pisCofinsF600.GeradoAutomatico = true;

                if (PisCofinsSetting is not null)
                    pisCofinsF600.PisCofinsSettingId = PisCofinsSetting.Id;

                pisCofinsF600List.Add(pisCofinsF600);
            }

            return pisCofinsF600List;
        }

        /// <summary>
        /// Returns 0 when incidence is NaoCumulativo or NaoCumulativoECumulativo and 1 for any
        /// other value. The store's PisCofinsSetting is dereferenced without a null check.
        /// </summary>
        private int ObterNaturezaReceita(IContribStore contribStore)
        {
            return contribStore.PisCofinsSetting.IncidenciaTributariaEnum ==
                   IncidenciaTributariaEnum.NaoCumulativoECumulativo || contribStore.PisCofinsSetting.IncidenciaTributariaEnum == IncidenciaTributariaEnum.NaoCumulativo
                                            ? 0
                                            : 1;
        }

        /// <summary>
        /// Writes a new PisCofinsF600Setting per source item, copying its fields and linking it to
        /// an F600 record from the saved list. The link matches entity, ObjType, DocEntry and a
        /// total retained amount equal to TotalRet.
        /// </summary>
        private void SaveDocumentsImported(List<PisCofinsF600Setting> movimentoPisCofinsRets, List<PisCofinsF600> pisCofinsF600List)
        {
            var updateList = new List<PisCofinsF600Setting>();

            foreach (var item in movimentoPisCofinsRets)
            {
                var pisCofinsDocument = DBGaldeZa.CreateObject<PisCofinsF600Setting>();

                pisCofinsDocument.EntidadeId = item.EntidadeId;
                pisCofinsDocument.RazaoSocial = item.RazaoSocial;
                pisCofinsDocument.Cardcode = item.Cardcode;
                pisCofinsDocument.CardName = item.CardName;
                pisCofinsDocument.DocEntry = item.DocEntry;
                pisCofinsDocument.ObjType = item.ObjType;
                pisCofinsDocument.IndicadorNatureza = item.IndicadorNatureza;
                pisCofinsDocument.DtRetencao = item.DtRetencao;
                pisCofinsDocument.BaseRet = item.BaseRet;
                pisCofinsDocument.TotalRet = item.TotalRet;
                pisCofinsDocument.CodigoReceita = item.CodigoReceita;
                pisCofinsDocument.IndNatRec = item.IndNatRec;
                pisCofinsDocument.CNPJ = item.CNPJ.NoSimbols().NoSpaces();
                pisCofinsDocument.VLRetPis = item.VLRetPis;
                pisCofinsDocument.VLRetCofins = item.VLRetCofins;
                pisCofinsDocument.IndDec = item.IndDec;

                // FirstOrDefault picks the earliest match, so two F600 records with the same
                // document and total both link to the first one.
                var f600 = pisCofinsF600List.FirstOrDefault(v => v.EntidadeId == pisCofinsDocument.EntidadeId &&
                                                                 v.ObjType == pisCofinsDocument.ObjType &&
                                                                 v.DocEntry == pisCofinsDocument.DocEntry &&
                                                                 v.ValorTotalRetido == pisCofinsDocument.TotalRet);

                // An Id of 0 marks a setting row with no matching F600 record.
                pisCofinsDocument.PisCofinsF600Id = f600 is null ? 0 : f600.Id;

                updateList.Add(pisCofinsDocument);
            }

            DBGaldeZa.SaveLines(updateList);
        }

        /// <summary>
        /// Remove o F600 e o das configurações.
        /// </summary>
        /// <param name="f600Record"></param>
        public void Remove(PisCofinsF600 f600Record)
        {
            // The record is removed first; the linked settings are then looked up by its Id, which
            // the removal must leave readable.
            f600Record.Remove();

            var values = DBGaldeZa.GetAll<PisCofinsF600Setting>(new KeyValuePair<string, object>(PisCofinsF600Setting.FieldsName.PisCofinsF600Id, f600Record.Id)).ToList();

            // A record without linked settings ends here with only the record itself removed.
            if (values.IsEmpty())
                return;

            foreach (var item in values)
            {
                // Every matched row has the same PisCofinsF600Id, so each loop pass issues the
                // same DELETE over all linked rows.
                var queryString = string.Format(@"Delete From ""{0}"" Where ""{1}"" = {2}", PisCofinsF600Setting.Definition.TableName, PisCofinsF600Setting.FieldsName.PisCofinsF600Id, item.PisCofinsF600Id);

                Connection.Instance.SqlServerQuery(queryString);
            }
        }

        /// <summary>
        /// Obtém Registros F600 automaticamente gerados no banco de dados
        /// </summary>
        /// <param name="pisCofinsSetting">Instancia que contém as configurações PisCofins</param>
        /// <returns></returns>
        public List<PisCofinsF600> ObterRegistrosF600GeradosAutomaticamente(PisCofinsSetting pisCofinsSetting)
        {
            // The object created here serves only as the query template and column source for
            // FillCollection.
            var registroF600 = DBGaldeZa.CreateObject<PisCofinsF600>();
            var query = new TableQuery(registroF600, false);

            query.Where.Add(new QueryParam(registroF600.Collumns[PisCofinsF600.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            query.Where.Add(new QueryParam(registroF600.Collumns[PisCofinsF600.FieldsName.GeradoAutomatico], eCondition.Equal, true));
            query.Where.Add(new QueryParam(registroF600.Collumns[PisCofinsF600.FieldsName.DataRetencao], eCondition.BiggerThanOrEqualTo, pisCofinsSetting.DataInicial));
            query.Where.Add(new QueryParam(registroF600.Collumns[PisCofinsF600.FieldsName.DataRetencao], eCondition.LowThanOrEqualTo, pisCofinsSetting.DataFinal));

            return registroF600.FillCollection<PisCofinsF600>(query).ToList();
        }

        /// <summary>
        /// Responsavel por SALVAR os registros F600 obtidos do arquivo Excel no banco de dados.
        /// Depois dos registros salvos, chamaremos o GetPisCofinsSetting do PisCofinsService que converte o F600 para F600Settings,
        /// sendo assim poderemos através do mesmo preencher esses registros na tela de Adicionar Registro F600
        /// e verificar os que estão faltando.
        /// </summary>
        /// <param name="pisCofinsF600List">Contém os dados do arquivo excel com os registros F600 (PisCofinsF600) </param>
        public void SalvaPisCofinsImportadosExcel(List<PisCofinsF600> pisCofinsF600List)
        {
            DBGaldeZa.SaveLines(pisCofinsF600List);
        }
        /// <summary>
        /// Método que efetua a leitura do arquivo Excel e preenche os registros F600
        /// </summary>
        /// <param name="diretorioimportacao"></param>
        /// <param name="entidadeId"> Id da Entidade</param>
        /// <param name="pisCofinsSettingId">Id do PIS/Cofins</param>
        public void importarRegistroF600DoArquivoExcel(string diretorioimportacao, int entidadeId, int pisCofinsSettingId)
        {
            var excel = new ImportadorDeExcel();

            // Every DataTable returned is processed, so rows from all tables end up in one batch.
            List<DataTable> importacao = excel.LeituraDeArquivoExcel(diretorioimportacao, true);

            preencheRegistroF600DoArquivoImportado(importacao, entidadeId, pisCofinsSettingId);

        }
        /// <summary>
        /// Preenche dentro do banco de dados a tabela dos registros F600 do Excel
        /// </summary>
        /// <param name="listaDataTable">Lista que contém dados do Excel</param>
        public void preencheRegistroF600DoArquivoImportado(List<DataTable> listaDataTable, int entidadeId, int pisCofinsSettingId)
        {
            var pisCofinsF600List = new List<PisCofinsF600>();

            foreach (DataTable dataTable in listaDataTable)
            {
                foreach (DataRow linha in dataTable.Rows)
                {
                    // Built with the constructor directly, unlike the other paths, which use
                    // DBGaldeZa.CreateObject.
                    var pisCofinsF600 = new PisCofinsF600();

                    DateTime dataRetencao;
                    // A missing or unparsable date leaves DateTime.MinValue, because the TryParse
                    // result is ignored; parsing uses the current culture.
                    DateTime.TryParse(linha.Field<string>(PisCofinsF600.FieldsDescription.DataRetencao), out dataRetencao);
                    pisCofinsF600.DataRetencao = dataRetencao;

                    // int.Parse throws on empty or non-numeric text, which stops the whole import
                    // before anything is saved.
                    pisCofinsF600.NaturezaRetencaoId = int.Parse(linha.Field<string>(PisCofinsF600.FieldsDescription.NaturezaRetencaoId));

                    decimal valueDecimal;
                    // A failed decimal TryParse sets valueDecimal to 0, so bad amounts are stored
                    // as zero instead of raising an error.
                    decimal.TryParse(linha.Field<string>(PisCofinsF600.FieldsDescription.BaseCalculo), out valueDecimal);
                    pisCofinsF600.BaseCalculo = valueDecimal;
                    decimal.TryParse(linha.Field<string>(PisCofinsF600.FieldsDescription.ValorTotalRetido), out valueDecimal);
                    pisCofinsF600.ValorTotalRetido = valueDecimal;
                    decimal.TryParse(linha.Field<string>(PisCofinsF600.FieldsDescription.ValorPisRetido), out valueDecimal);
                    pisCofinsF600.ValorPisRetido = valueDecimal;
                    decimal.TryParse(linha.Field<string>(PisCofinsF600.FieldsDescription.ValorCofinsRetido), out valueDecimal);
                    pisCofinsF600.ValorCofinsRetido = valueDecimal;

                    pisCofinsF600.ReceitaId = linha.Field<string>(PisCofinsF600.FieldsDescription.ReceitaId);
                    pisCofinsF600.NaturezaReceitaId = int.Parse(linha.Field<string>(PisCofinsF600.FieldsDescription.NaturezaReceitaId));
                    // The CNPJ is stored as read, with no stripping of punctuation or spaces.
                    pisCofinsF600.Cnpj = linha.Field<string>(PisCofinsF600.FieldsDescription.Cnpj);
                    pisCofinsF600.CondicaoPjDeclaranteId = int.Parse(linha.Field<string>(PisCofinsF600.FieldsDescription.CondicaoPjDeclaranteId));
                    pisCofinsF600.EntidadeId = entidadeId;
                    pisCofinsF600.PisCofinsSettingId = pisCofinsSettingId;

                    pisCofinsF600List.Add(pisCofinsF600);
                }
            }
            //Responsavel por salvar os registros
            SalvaPisCofinsImportadosExcel(pisCofinsF600List);
        }
    }
}
