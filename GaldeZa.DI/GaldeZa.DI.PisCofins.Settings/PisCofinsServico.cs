/*
 * Reads, writes and deletes the stored records of a PIS/COFINS contribution period. Each query is
 * built on a DBGaldeZa table object and filtered by the period's Id and entity id, and for many
 * registers by its DataInicial–DataFinal range. Several registers are delegated to helper services
 * held as fields. Remover methods delete rows picked by these queries, in many cases only those
 * flagged GeradoAutomatico. Adicionar methods save new rows stamped with the period Id, and
 * parents are saved before children so their Id can be copied. The period itself is also created,
 * checked, opened, closed and turned into file-writing parameters here.
 */
using Obberel;
using System;
using System.Collections.Generic;
using Obberel.DI;
using Obberel.DI.Attributes;
using System.Linq;
using GaldeZa.Dominio.PartidasMercadorias.Cfop;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.MasterFiles.Cfop;
using GaldeZa.DI.Sbo.Models;
using GaldeZa.DI.Sbo.Services.Bancos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories.PlanoDeContas;
using GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis.LancamentosContabeisDoRegistroF100Contribuicoes;
using GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis.LancamentosContabeisDoRegistroF120Contribuicoes;
using GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis.LancamentosContabeisDoRegistroF600Contribuicoes;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Configuracoes.BlocoI;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Servicos.BlocoF;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Servicos.BlocoI;
using GaldeZa.DI.EFDContribuicoes;
using GaldeZa.DI.EFDContribuicoes.BlocoF;
using GaldeZa.DI.Tributacao.Repositories.LCM;
using GaldeZa.DI.Sped.Repositories.Caixa;
using System.Data;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.Sbo.Repositories;
using GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis;
using GaldeZa.DI.EFDContribuicoes.Bloco0;
using GaldeZa.DI.EFDContribuicoes.Bloco1;
using GaldeZa.DI.EFDContribuicoes.BlocoM;
using GaldeZa.Infra.PisCofins.Settings.ProvisaoContabilizacao;
using GaldeZa.Dominio.PisCofins.Settings;
using GaldeZa.Dominio.PisCofins.Settings.ProvisaoContabilizacao;
using GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao;
using MideRel.DependencyInjection.ECD.Repositories.RegistE050;
using GaldeZa.DI.EFDContribuicoes.Repositories;
using GaldeZa.Ecf.UI;
using static GaldeZa.DI.EFDContribuicoes.EnumProvisaoContabilParaPisCofins;

namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// Methods receive the period, or the parent row they attach to, as arguments; the fields only
    /// hold helper services used for delegation.
    /// </summary>
    public class PisCofinsServico
    {
        /// <summary>
        /// Used only by RemoverRegistrosF130, to delete the automatic F130 rows of a period.
        /// </summary>
        private readonly IF130Servico _f130Servico;
        /// <summary>
        /// Backs the three query methods at the end of the class that return F100 rows, period
        /// configurations and accounting history.
        /// </summary>
        private readonly IRepositorioConfiguracaoCenarioContabilizacao _repositorioConfiguracaoCenarioContabilizacao;
        /// <summary>
        /// These helpers are created inline with each instance, unlike the two resolved fields
        /// above. The F100, F120, F600 and I100 helpers select or build those registers. The credit
        /// helpers handle the 1100/1500 rows and the retention helpers handle 1300/1700.
        /// </summary>
        private PisCofinsF100Service _pisCofinsF100Service = new PisCofinsF100Service();
        private ControleCreditosPisServico _controleCreditosPisServico = new ControleCreditosPisServico();
        private ControleCreditosCofinsServico _controleCreditosCofinsServico = new ControleCreditosCofinsServico();
        private PisCofinsF600Service _pisCofinsF600Servico = new PisCofinsF600Service();
        private ControleRetencaoPISServico _controleRetencaoPISServico = new ControleRetencaoPISServico();
        private ControleRetencaoCOFINSServico _controleRetencaoCOFINSServico = new ControleRetencaoCOFINSServico();
        private PisCofinsF120Service _pisCofinsF120Service = new PisCofinsF120Service();
        private PisCofinsI100Service _pisCofinsI100Service = new PisCofinsI100Service();
        /// <summary>
        /// Resolves the two interface fields through the container extension. The inline helpers
        /// already exist when this body runs, because field initialisers run before constructor
        /// bodies.
        /// </summary>
        public PisCofinsServico()
        {
            _f130Servico = this.Resolve<IF130Servico>();
            _repositorioConfiguracaoCenarioContabilizacao = this.Resolve<IRepositorioConfiguracaoCenarioContabilizacao>();
        }

        #region Períodos
        /// <summary>
        /// Returns every stored period of the entity, with no date or status filter; an entity with
        /// none yields an empty list.
        /// </summary>
        public List<PisCofinsSetting> ObterPeriodosPor(int entidadeId)
        {
            // A fresh table object doubles as the query source: its Collumns supply the filter
            // columns, and FillCollection runs the TableQuery built on it.
            var table = DBGaldeZa.CreateObject<PisCofinsSetting>();
            var where = new TableQuery(table);
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsSetting.FieldsName.EntidadeId], eCondition.Equal, entidadeId));

            return table.FillCollection<PisCofinsSetting>(where, null).ToList();
        }
        #endregion
        #region M200
        /// <summary>
        /// Loads the M200 rows of the period together with their M210 and M205 children, then
        /// resets the tracking state of the first row's M210 tree.
        /// </summary>
        public List<PisCofinsM200> ObterRegistrosM200(PisCofinsSetting pisCofinsSetting)
        {
            var table = DBGaldeZa.CreateObject<PisCofinsM200>();
            var where = new TableQuery(table);
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM200.FieldsName.EntidadeId], eCondition.Equal, pisCofinsSetting.EntidadeId));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM200.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM200.FieldsName.DocDate], eCondition.Between, pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal));

            var m200 = table.FillCollection<PisCofinsM200>(where, null).ToList();

            // Child lists are loaded for every M200 row, not just the first.
            foreach (var itemM200 in m200)
            {
                itemM200.LoadListM210();
                itemM200.LoadListM205();
            }

            // This guard is needed because First() below throws on an empty list; with no rows,
            // the empty list is returned as is.
            if (!m200.Any())
            {
                return m200;
            }

            // Only the M210 list of the first M200 is touched. The M205 children and the M210
            // lists of any later M200 rows keep whatever state loading gave them.
            foreach (var itemM210 in m200.First().M210List)
            {
                itemM210.StateRecord = eState.Unchanged;
                itemM210.M215List.ForEach(c => { c.StateRecord = eState.Unchanged; });
                itemM210.M220List.ForEach(c => { c.StateRecord = eState.Unchanged; });
                itemM210.M230List.ForEach(c => { c.StateRecord = eState.Unchanged; });
                // M220 values are loaded after the state reset, inside the same loop over the
                // first row's M210 list.
                itemM210.M220List.ForEach(c => { c.LoadValores(); });
            }

            return m200;
        }
        #endregion

        #region M600
        /// <summary>
        /// Same steps as ObterRegistrosM200 on the M600 side: load the rows with their M605 and
        /// M610 children, then reset the state of the first row's M610 tree. Unlike the M200 path,
        /// no LoadValores call is made on the M620 children.
        /// </summary>
        public List<PisCofinsM600> ObterRegistrosM600(PisCofinsSetting pisCofinsSetting)
        {
            var table = DBGaldeZa.CreateObject<PisCofinsM600>();
            var where = new TableQuery(table);
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM600.FieldsName.EntidadeId], eCondition.Equal, pisCofinsSetting.EntidadeId));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM600.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM600.FieldsName.DocDate], eCondition.Between, pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal));

            var m600 = table.FillCollection<PisCofinsM600>(where, null).ToList();

            foreach (var itemM600 in m600)
            {
                itemM600.LoadListM605();
                itemM600.LoadListM610();
            }

            // Keeps First() below from throwing on an empty result.
            if (!m600.Any())
            {
                return m600;
            }

            foreach (var itemM610 in m600.First().M610List)
            {
                itemM610.StateRecord = eState.Unchanged;
                itemM610.M615List.ForEach(c => { c.StateRecord = eState.Unchanged; });
                itemM610.M620List.ForEach(c => { c.StateRecord = eState.Unchanged; });
                itemM610.M630List.ForEach(c => { c.StateRecord = eState.Unchanged; });
            }

            return m600;
        }
        #endregion

        /// <summary>
        /// Plain query with no child loading, filtered by entity, period Id and a DocDate within
        /// the period bounds.
        /// </summary>
        public List<PisCofinsM100> ObterRegistrosM100(PisCofinsSetting pisCofinsSetting)
        {
            var table = DBGaldeZa.CreateObject<PisCofinsM100>();
            var where = new TableQuery(table);
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM100.FieldsName.EntidadeId], eCondition.Equal, pisCofinsSetting.EntidadeId));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM100.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM100.FieldsName.DocDate], eCondition.Between, pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal));
            return table.FillCollection<PisCofinsM100>(where, null).ToList();
        }

        /// <summary>
        /// Same filter as ObterRegistrosM100, applied to the M500 table.
        /// </summary>
        public List<PisCofinsM500> ObterRegistrosM500(PisCofinsSetting pisCofinsSetting)
        {
            var table = DBGaldeZa.CreateObject<PisCofinsM500>();
            var where = new TableQuery(table);
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM500.FieldsName.EntidadeId], eCondition.Equal, pisCofinsSetting.EntidadeId));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM500.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM500.FieldsName.DocDate], eCondition.Between, pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal));
            return table.FillCollection<PisCofinsM500>(where, null).ToList();
        }

        /// <summary>
        /// Filters only by entity and period Id, with no DocDate range, so rows dated outside
        /// DataInicial–DataFinal are still returned.
        /// </summary>
        public List<ApuracaoPisCofinsContrib> ObterApuracaoPisCofinsContrib(PisCofinsSetting pisCofinsSetting)
        {
            var table = DBGaldeZa.CreateObject<ApuracaoPisCofinsContrib>();
            var where = new TableQuery(table);
            where.Where.Add(new QueryParam(table.Collumns[ApuracaoPisCofinsContrib.FieldsName.EntidadeId], eCondition.Equal, pisCofinsSetting.EntidadeId));
            where.Where.Add(new QueryParam(table.Collumns[ApuracaoPisCofinsContrib.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            return table.FillCollection<ApuracaoPisCofinsContrib>(where, null).ToList();
        }

        #region M350
        /// <summary>
        /// Deletes the stored result of the period: the M200 and M600 rows (fetched with their
        /// children loaded), plus the M100, M500 and ApuracaoPisCofinsContrib rows. All five lists
        /// are read before the first Remove, so no query sees a half-deleted period. M350 rows are
        /// not included here; RemoverRegistrosM350 handles them.
        /// </summary>
        public void RemoverApuracaoAntiga(PisCofinsSetting pisCofinsSetting)
        {
            var registrosM200 = ObterRegistrosM200(pisCofinsSetting);
            var registrosM600 = ObterRegistrosM600(pisCofinsSetting);
            var registrosM100 = ObterRegistrosM100(pisCofinsSetting);
            var registrosM500 = ObterRegistrosM500(pisCofinsSetting);
            var apuracaoPisCofinsContrib = ObterApuracaoPisCofinsContrib(pisCofinsSetting);
            registrosM200.ForEach(c => { c.Remove(); });
            registrosM600.ForEach(c => { c.Remove(); });
            registrosM100.ForEach(c => { c.Remove(); });
            registrosM500.ForEach(c => { c.Remove(); });
            apuracaoPisCofinsContrib.ForEach(c => { c.Remove(); });
        }

        /// <summary>
        /// Deletes the M350 rows of the period whose DocDate falls within its bounds.
        /// </summary>
        public void RemoverRegistrosM350(PisCofinsSetting pisCofinsSetting)
        {
            ObterRegistrosM350(pisCofinsSetting).ForEach(c => { c.Remove(); });
        }

        /// <summary>
        /// Same entity, period Id and DocDate filter as the M100 and M500 queries, applied to M350.
        /// </summary>
        private List<PisCofinsM350> ObterRegistrosM350(PisCofinsSetting pisCofinsSetting)
        {
            var table = DBGaldeZa.CreateObject<PisCofinsM350>();
            var where = new TableQuery(table);
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM350.FieldsName.EntidadeId], eCondition.Equal, pisCofinsSetting.EntidadeId));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM350.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM350.FieldsName.DocDate], eCondition.Between, pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal));
            return table.FillCollection<PisCofinsM350>(where, null).ToList();
        }
        #endregion

        #region F550
        /// <summary>
        /// Unlike the M queries, there is no entity filter here: the period Id, DocDate range and
        /// GeradoAutomatico flag select the rows. The default true returns only generated rows, and
        /// false returns only the others, so one call never mixes the two.
        /// </summary>
        public List<PisCofinsF550> ObterRegistrosF550(PisCofinsSetting pisCofinsSetting, bool geradosAutomaticamente = true)
        {
            var table = DBGaldeZa.CreateObject<PisCofinsF550>();
            var where = new TableQuery(table);
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsF550.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsF550.FieldsName.DocDate], eCondition.Between, pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsF550.FieldsName.GeradoAutomatico], eCondition.Equal, geradosAutomaticamente));
            return table.FillCollection<PisCofinsF550>(where, null).ToList();
        }

        /// <summary>
        /// Uses the default flag, so only generated F550 rows are deleted and rows with
        /// GeradoAutomatico false are kept.
        /// </summary>
        public void RemoverRegistrosF550(PisCofinsSetting pisCofinsSetting)
        {
            ObterRegistrosF550(pisCofinsSetting).ForEach(c => { c.Remove(); });
        }

        /// <summary>
        /// Builds and saves one generated F550 row from a single movement.
        /// </summary>
        public void AdicionarF550Por(MovimentoContrib movimento, PisCofinsSetting pisCofinsSetting, Estabelecimento estabelecimento)
        {
            var f550 = DBGaldeZa.CreateObject<PisCofinsF550>();
            // The entity comes from the establishment's Codigo, not from the period's EntidadeId.
            f550.EntidadeId = estabelecimento.Codigo;
            f550.PisCofinsSettingId = pisCofinsSetting.Id;
            f550.ValorTotalReceitaAuferida = movimento.ValorContabil;
            f550.CSTPIS = movimento.CstPis;
            // Discounts are written as zero. Base, rate and value are copied straight from the
            // movement, without recalculation.
            f550.ValorDescontoPIS = 0;
            f550.BaseCalculoPIS = movimento.BasePIS;
            f550.AliqPIS = movimento.AliqPIS;
            f550.ValorPIS = movimento.ValorPIS;
            f550.CSTCOFINS = movimento.CstCOFINS;
            f550.ValorDescontoCOFINS = 0;
            f550.BaseCalculoCOFINS = movimento.BaseCOFINS;
            f550.AliqCOFINS = movimento.AliqCOFINS;
            f550.ValorCOFINS = movimento.ValorCOFINS;
            // Model, CFOP and complementary info are left empty on generated F550 rows.
            f550.Modelo = string.Empty;
            f550.CFOP = string.Empty;
            f550.ContaContabil = movimento.AccountCode;
            f550.InfCompl = string.Empty;
            // Dating the row at the period start keeps it inside the DocDate range that
            // ObterRegistrosF550 filters on. Together with GeradoAutomatico true, this lets
            // RemoverRegistrosF550 find and delete it.
            f550.DocDate = pisCofinsSetting.DataInicial;
            f550.GeradoAutomatico = true;

            DBGaldeZa.Save(f550);
        }
        #endregion

        #region F500
        /// <summary>
        /// Same selection rules as ObterRegistrosF550: period Id, DocDate range and the automatic
        /// flag, with no entity filter.
        /// </summary>
        public List<PisCofinsF500> ObterRegistrosF500(PisCofinsSetting pisCofinsSetting, bool geradosAutomaticamente = true)
        {
            var table = DBGaldeZa.CreateObject<PisCofinsF500>();
            var where = new TableQuery(table);
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsF500.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsF500.FieldsName.DocDate], eCondition.Between, pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsF500.FieldsName.GeradoAutomatico], eCondition.Equal, geradosAutomaticamente));
            return table.FillCollection<PisCofinsF500>(where, null).ToList();
        }

        /// <summary>
        /// F525 version of the same period Id, DocDate range and automatic flag filter.
        /// </summary>
        public List<PisCofinsF525> ObterRegistrosF525(PisCofinsSetting pisCofinsSetting, bool geradosAutomaticamente = true)
        {
            var table = DBGaldeZa.CreateObject<PisCofinsF525>();
            var where = new TableQuery(table);
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsF525.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsF525.FieldsName.DocDate], eCondition.Between, pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsF525.FieldsName.GeradoAutomatico], eCondition.Equal, geradosAutomaticamente));
            return table.FillCollection<PisCofinsF525>(where, null).ToList();
        }

        /// <summary>
        /// Relies on the default flag, so only generated F500 rows are deleted.
        /// </summary>
        public void RemoverRegistrosF500(PisCofinsSetting pisCofinsSetting)
        {
            ObterRegistrosF500(pisCofinsSetting).ForEach(c => { c.Remove(); });
        }

        /// <summary>
        /// Relies on the default flag, so only generated F525 rows are deleted.
        /// </summary>
        public void RemoverRegistrosF525(PisCofinsSetting pisCofinsSetting)
        {
            ObterRegistrosF525(pisCofinsSetting).ForEach(c => { c.Remove(); });
        }

        /// <summary>
        /// Builds one F500 row from a group of cash-receipt movements. Amounts are summed over the
        /// group, while CST, rates, model and CFOP are read from the group key. Because the key is
        /// typed object, those values are read by reflection, so the key must expose properties
        /// named CstPis, AliqPis, CstCofins, AliqCofins, ModelId and CfopCode. If a property is
        /// missing, GetProperty returns null and the following GetValue call throws.
        /// </summary>
        public void AdicionarF500Por(IGrouping<object, MovimentoReceitaCaixa> movimentosAgrupados, PisCofinsSetting pisCofinsSetting, Estabelecimento estabelecimento)
        {
            var f500 = DBGaldeZa.CreateObject<PisCofinsF500>();
            f500.EntidadeId = estabelecimento.Codigo;
            f500.PisCofinsSettingId = pisCofinsSetting.Id;
            // Example: a group of two movements with SumAppliedLine 100 and 50 gives
            // ReceitaRecebida 150. BasePIS, ValorPIS and the COFINS amounts are summed the same
            // way.
            f500.ReceitaRecebida = movimentosAgrupados.Sum(c => c.SumAppliedLine);
            f500.CSTPIS = (string)movimentosAgrupados.Key.GetType().GetProperty("CstPis").GetValue(movimentosAgrupados.Key);
            f500.ValorDescontoExclusaoPIS = 0;
            f500.BasePIS = movimentosAgrupados.Sum(v => v.BasePis);
            // This is an unboxing cast, so the key property must hold exactly a decimal, or an
            // InvalidCastException is thrown; the same applies to AliqCofins.
            f500.AliqPIS = (decimal)movimentosAgrupados.Key.GetType().GetProperty("AliqPis").GetValue(movimentosAgrupados.Key);
            f500.ValorPIS = movimentosAgrupados.Sum(v => v.ValorPis);
            f500.CSTCOFINS = (string)movimentosAgrupados.Key.GetType().GetProperty("CstCofins").GetValue(movimentosAgrupados.Key);
            f500.ValorDescontoExclusaoCOFINS = 0;
            f500.BaseCOFINS = movimentosAgrupados.Sum(v => v.BaseCofins);
            f500.AliqCOFINS = (decimal)movimentosAgrupados.Key.GetType().GetProperty("AliqCofins").GetValue(movimentosAgrupados.Key);
            f500.ValorCOFINS = movimentosAgrupados.Sum(v => v.ValorCofins);
            var modelo = (string)movimentosAgrupados.Key.GetType().GetProperty("ModelId").GetValue(movimentosAgrupados.Key);
            // A model id of "0" is stored as empty; any other value, including null, is kept as
            // read.
            f500.Modelo = modelo == "0" ? string.Empty : modelo;
            f500.CFOP = (string)movimentosAgrupados.Key.GetType().GetProperty("CfopCode").GetValue(movimentosAgrupados.Key);
            // First() does not throw on groups made by GroupBy, which always hold at least one
            // element. Account code and complementary info from the other movements in the group
            // are ignored.
            f500.ContaContabil = movimentosAgrupados.First().AcctCode;
            f500.InfCompl = movimentosAgrupados.First().InformacaoComplementar;
            f500.GeradoAutomatico = true;
            // Dated at the period start and flagged as generated, so ObterRegistrosF500 with its
            // default flag finds it.
            f500.DocDate = pisCofinsSetting.DataInicial;
            DBGaldeZa.Save(f500);
        }

        /// <summary>
        /// Saves one generated F525 row from an already built RegistroF525.
        /// </summary>
        public void AdicionarF525Por(RegistroF525 regF525, PisCofinsSetting pisCofinsSetting, IndicadorComposicaoReceitaEnum indicadorComposicaoReceita)
        {
            var f525 = DBGaldeZa.CreateObject<PisCofinsF525>();
            // Unlike F500 and F550, the entity comes from the period, not from an establishment.
            f525.EntidadeId = pisCofinsSetting.EntidadeId;
            f525.PisCofinsSettingId = pisCofinsSetting.Id;
            f525.TotalReceitaRecebida = regF525.VlrTotalReceitaRecebida;
            // Stores the enum's integer value as text; for example, an enum member with value 1 is
            // stored as "1".
            f525.OrigemReceitaRecebida = ((int)indicadorComposicaoReceita).ToString();
            f525.CPFCNPJParticipante = regF525.CnpjCpf;
            f525.Documento = regF525.NumeroDocumento;
            f525.Item = regF525.CodigoItem;
            f525.ReceitasDetalhadas = regF525.ValorReceitaDetalhada;
            f525.CSTPIS = regF525.CSTPIS;
            f525.CSTCOFINS = regF525.CSTCOFINS;
            f525.InfCompl = regF525.InformacaoComplementar;
            f525.ContaContabil = regF525.CodigoConta;
            f525.GeradoAutomatico = true;
            f525.DocDate = pisCofinsSetting.DataInicial;

            DBGaldeZa.Save(f525);
        }
        #endregion

        #region F100

        /// <summary>
        /// Deletes, one row at a time, the F100 rows that the F100 helper returns for this period
        /// with true as its flag argument.
        /// </summary>
        public void RemoverRegistrosF100(PisCofinsSetting pisCofinsSetting)
        {
            _pisCofinsF100Service.ObterRegistrosF100(pisCofinsSetting, true).ForEach(c => { c.Remove(); });
        }
        #endregion

        #region F130
        /// <summary>
        /// Deletion is done by the F130 service itself, given the period Id and bounds, rather than
        /// by loading rows here.
        /// </summary>
        public void RemoverRegistrosF130(PisCofinsSetting pisCofinsSetting)
        {
            _f130Servico.DeletarRegistrosAutomaticosF130(pisCofinsSetting.Id, pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal);
        }
        #endregion

        #region F120
        /// <summary>
        /// Removes the rows returned by the helper's ObterRegistrosF120Por. RemoverRegistroF120
        /// further down uses a different helper query.
        /// </summary>
        public void RemoverRegistrosF120(PisCofinsSetting pisCofinsSetting)
        {
            _pisCofinsF120Service.ObterRegistrosF120Por(pisCofinsSetting, true)
                                .ForEach(c => { c.Remove(); });
        }
        #endregion

        #region F100
        /// <summary>
        /// The F100 helper builds rows from LCM for the given establishments. Each row is inserted
        /// with Add, and the same list is returned so the caller holds the stored rows.
        /// </summary>
        public List<PisCofinsF100> ObterESalvarRegistrosF100PorLCM(PisCofinsSetting pisCofinsSetting, List<Estabelecimento> estabelecimentos)
        {
            var registrosF100 = _pisCofinsF100Service.ObterRegistrosF100PorLCM(pisCofinsSetting, estabelecimentos);
            registrosF100.ForEach(c => c.Add());
            return registrosF100;
        }
        #endregion

        #region I100
        /// <summary>
        /// Same pattern as the F100 method: the I100 helper builds the rows, each is inserted with
        /// Add, and the list is returned.
        /// </summary>
        public List<PisCofinsI100> ObterESalvarRegistrosI100PorLCM(PisCofinsSetting pisCofinsSetting, List<Estabelecimento> estabelecimentos)
        {
            var registrosI100 = _pisCofinsI100Service.ObterRegistrosI100PorLCM(pisCofinsSetting, estabelecimentos);
            registrosI100.ForEach(c => c.Add());
            return registrosI100;
        }

        public void SalvarRegistrosBlocoIAutomatico(PisCofinsSetting pisCofinsSetting, List<Estabelecimento> estabelecimentos)
        {
            // The entity lookup supplies CompanyDb for the generation parameters.
            var entidade = DBGaldeZa.GetByKey<Entidade>(pisCofinsSetting.EntidadeId);

            var todasAsLinhasDoLCM = this.Resolve<ITodasAsLinhasDoLCMDoSAP>();
            var todasAsConfiguracoesContaContabilBlocoI = this.Resolve<ITodasAsConfiguracoesContaContabilBlocoI>();
            var repositorioI100BlocoI = this.Resolve<ITodosOsRegistrosI100>();
            var repositorioI200BlocoI = this.Resolve<ITodosOsRegistrosI200>();
            var repositorioI300BlocoI = this.Resolve<ITodosOsRegistrosI300>();

            var blocoIServico = new Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Servicos.BlocoI.BlocoIServico(
                todasAsLinhasDoLCM,
                todasAsConfiguracoesContaContabilBlocoI,
                repositorioI100BlocoI,
                repositorioI200BlocoI,
                repositorioI300BlocoI);

            // Collects I100 models, with their I200 and I300 children, from every establishment;
            // the list is passed by ref to the generator and grows across iterations.
            var todosRegistrosI100SalvarSqlLote = new List<Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Models.BlocoI.PisCofinsI100LinqModel>();

            // One parameter object is shared by all iterations; the establishment-specific fields
            // are overwritten at the start of each pass.
            var parametrosGeracaoDoBlocoI = new ParametrosGeracaoBlocoI()
            {
                PisCofinsId = pisCofinsSetting.Id,
                EntidadeId = pisCofinsSetting.EntidadeId,
                CompanyDb = entidade.CompanyDb,
                Inicio = pisCofinsSetting.DataInicial,
                Fim = pisCofinsSetting.DataFinal,
            };

            foreach (var estabelecimento in estabelecimentos)
            {
                // Removal runs right before generation for the same establishment and date range,
                // so an establishment's old generated rows are cleared even if it yields nothing
                // new.
                blocoIServico.RemoverRegistrosBlocoIAutomaticos(estabelecimento.Codigo, pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal);

                parametrosGeracaoDoBlocoI.CodigoEstabelecimento = estabelecimento.Codigo;
                parametrosGeracaoDoBlocoI.CompanyDb = entidade.CompanyDb;
                parametrosGeracaoDoBlocoI.BplId = estabelecimento.BusinessPlaceId;

                blocoIServico.GerarRegistrosBlocoIAutomaticos(parametrosGeracaoDoBlocoI, ref todosRegistrosI100SalvarSqlLote);
            }

            // When no I100 was produced, nothing is inserted, but the removals above have already
            // run.
            if (todosRegistrosI100SalvarSqlLote.Any())
            {
                // All I100 rows are inserted in one call; their Id values are read below, after
                // this insert.
                repositorioI100BlocoI.Incluir(todosRegistrosI100SalvarSqlLote.ToArray());

                foreach (var i100 in todosRegistrosI100SalvarSqlLote)
                {
                    var i200s = i100.i200s;
                    // Each I200 is linked to its parent through i100.Id, and that parent's I200
                    // batch is then inserted so the I200 Id values exist for the I300 step.
                    i200s.ForEach(c => c.I100Id = i100.Id);
                    repositorioI200BlocoI.Incluir(i200s.ToArray());

                    foreach (var i200 in i100.i200s)
                    {
                        var i300s = i200.i300s;
                        // Same linking one level down: the I300 rows take the Id of their I200
                        // before insertion.
                        i300s.ForEach(c => { c.I200Id = i200.Id; });
                        repositorioI300BlocoI.Incluir(i300s.ToArray());
                    }
                }
            }
        }
        #endregion

        #region 1100

        /// <summary>
        /// Deletes the generated 1100 rows of the period, then the PIS credit usage rows tied to
        /// each of them.
        /// </summary>
        public void RemoverRegistro1100(PisCofinsSetting pisCofinsSetting)
        {
            var registros1100 = _controleCreditosPisServico
                                    .ObterRegistros1100GeradosAutomaticamente(pisCofinsSetting);
            registros1100.ForEach(c => { c.Remove(); });

            // Without 1100 rows there are no usages to look up, so the method stops here.
            if (!registros1100.Any())
            {
                return;
            }

            // Usages are queried one 1100 row at a time by its Id, after the 1100 rows themselves
            // have been removed.
            foreach (var registro1100 in registros1100)
            {
                _controleCreditosPisServico.ObterCreditosUsadosPIS(pisCofinsSetting, registro1100.Id)
                                    .ForEach(c => { c.Remove(); });
            }
        }
        #endregion

        #region 1500

        /// <summary>
        /// Same two-step removal as RemoverRegistro1100, applied to the 1500 rows and the COFINS
        /// credit usages.
        /// </summary>
        public void RemoverRegistro1500(PisCofinsSetting pisCofinsSetting)
        {
            var registros1500 = _controleCreditosCofinsServico
                                    .ObterRegistros1500GeradosAutomaticamente(pisCofinsSetting);
            registros1500.ForEach(c => { c.Remove(); });

            if (!registros1500.Any())
            {
                return;
            }

            foreach (var registro1500 in registros1500)
            {
                _controleCreditosCofinsServico.ObterCreditosUsadosCOFINS(pisCofinsSetting, registro1500.Id)
                                    .ForEach(c => { c.Remove(); });
            }
        }
        #endregion
        #region 1900
        /// <summary>
        /// Deletes all 1900 rows of the period, generated or not, because ObterRegistros1900
        /// filters only by period Id. RemoverRegistros1900 below behaves the same.
        /// </summary>
        public void RemoverRegistro1900(PisCofinsSetting pisCofinsSetting)
        {
            ObterRegistros1900(pisCofinsSetting)
                            .ForEach(c => { c.Remove(); });
        }

        /// <summary>
        /// Copies a built Registro1900 into a new stored row. The entity comes from the record
        /// rather than the period, and no GeradoAutomatico flag is set here.
        /// </summary>
        public void AdicionarRegistro1900(Registro1900 registro1900, PisCofinsSetting pisCofinsSetting)
        {
            var pisCofins1900 = DBGaldeZa.CreateObject<PisCofins1900>();

            pisCofins1900.EntidadeId = registro1900.EntidadeId;
            pisCofins1900.PisCofinsSettingId = pisCofinsSetting.Id;
            pisCofins1900.CNPJ = registro1900.CNPJ;
            pisCofins1900.CodigoModelo = registro1900.CodigoModelo;
            pisCofins1900.Serie = registro1900.Serie;
            pisCofins1900.SubSerie = registro1900.SubSerie;
            pisCofins1900.CodigoSituacao = registro1900.CodigoSituacao;
            pisCofins1900.ValorTotalReceitas = registro1900.ValorTotalReceitas;
            pisCofins1900.QtdeDocumentos = registro1900.QtdeDocumentos;
            pisCofins1900.CSTPIS = registro1900.CSTPIS;
            pisCofins1900.CSTCOFINS = registro1900.CSTCOFINS;
            pisCofins1900.CFOP = registro1900.CFOP;
            pisCofins1900.InformacaoComplementar = registro1900.InformacaoComplementar;
            pisCofins1900.CodContaAnalitica = registro1900.CodContaAnalitica;

            DBGaldeZa.Save(pisCofins1900);
        }

        /// <summary>
        /// No entity or date filter: every 1900 row attached to the period Id is returned.
        /// </summary>
        public List<PisCofins1900> ObterRegistros1900(PisCofinsSetting pisCofinsSetting)
        {
            var table = DBGaldeZa.CreateObject<PisCofins1900>();
            var where = new TableQuery(table);
            where.Where.Add(new QueryParam(table.Collumns[PisCofins1900.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            return table.FillCollection<PisCofins1900>(where, null).ToList();
        }

        public void RemoverRegistros1900(PisCofinsSetting pisCofinsSetting)
        {
            ObterRegistros1900(pisCofinsSetting).ForEach(c => { c.Remove(); });
        }
        #endregion
        #region F600
        /// <summary>
        /// Leaves the choice of generated F600 rows to the F600 helper and removes each row it
        /// returns.
        /// </summary>
        public void RemoverRegistroF600(PisCofinsSetting pisCofinsSetting)
        {
            _pisCofinsF600Servico.ObterRegistrosF600GeradosAutomaticamente(pisCofinsSetting)
                                            .ForEach(c => { c.Remove(); });
        }
        #endregion F600

        #region M205
        /// <summary>
        /// Stores an M205 detail under an M200, linked only through PisCofinsM200Id, which must
        /// refer to a stored M200. The field number of the parent record goes into NumeroCampo.
        /// </summary>
        public void AdicionarRegistroM205(RegistroM205 registroM205)
        {
            var pisCofinsM205 = DBGaldeZa.CreateObject<PisCofinsM205>();
            pisCofinsM205.PisCofinsM200Id = registroM205.PisCofinsM200Id;
            pisCofinsM205.NumeroCampo = registroM205.NumeroCampoRegistroPai;
            pisCofinsM205.CodigoReceita = registroM205.CodigoReceita;
            pisCofinsM205.ValorDebito = registroM205.ValorDebito;

            DBGaldeZa.Save(pisCofinsM205);
        }
        #endregion M205

        #region M605
        /// <summary>
        /// M605 counterpart of AdicionarRegistroM205, linked to its M600 only through
        /// PisCofinsM600Id.
        /// </summary>
        public void AdicionarRegistroM605(RegistroM605 registroM605)
        {
            var pisCofinsM605 = DBGaldeZa.CreateObject<PisCofinsM605>();
            pisCofinsM605.PisCofinsM600Id = registroM605.PisCofinsM600Id;
            pisCofinsM605.NumeroCampo = registroM605.NumeroCampoRegistroPai;
            pisCofinsM605.CodigoReceita = registroM605.CodigoReceita;
            pisCofinsM605.ValorDebito = registroM605.ValorDebito;

            DBGaldeZa.Save(pisCofinsM605);
        }
        #endregion

        #region Bloco 0110
        /// <summary>
        /// Saves a generated 0110 row for the period and returns it, because AdicionarRegistro0111
        /// needs its Id; the 0110 row must be added before its 0111 row.
        /// </summary>
        public PisCofins0110 AdicionarRegistro0110(Registro0110 registro0110, PisCofinsSetting pisCofinsSetting)
        {
            var pisCofins0110 = DBGaldeZa.CreateObject<PisCofins0110>();

            pisCofins0110.EntidadeId = pisCofinsSetting.EntidadeId;
            pisCofins0110.PisCofinsSettingId = pisCofinsSetting.Id;
            pisCofins0110.IncidenciaTributaria = registro0110.IncidenciaTributaria;
            pisCofins0110.ApropriacaoCredito = registro0110.ApropriacaoCredito;
            pisCofins0110.TipoContribuicao = registro0110.TipoContribuicao;
            pisCofins0110.RegimeCumulativo = registro0110.RegimeCumulativo;
            pisCofins0110.GeradoAutomatico = true;

            DBGaldeZa.Save(pisCofins0110);
            return pisCofins0110;
        }

        /// <summary>
        /// Stores the 0111 totals as a child of a saved 0110, linked through its Id. Totals,
        /// including Total, are copied as given, not recomputed.
        /// </summary>
        public void AdicionarRegistro0111(Registro0111 registro0111, PisCofins0110 pisCofins0110, PisCofinsSetting pisCofinsSetting)
        {
            var pisCofins0111 = DBGaldeZa.CreateObject<PisCofins0111>();

            pisCofins0111.PisCofins0110Id = pisCofins0110.Id;
            pisCofins0111.TotalReceitaNaoCumulativaTributada = registro0111.TotalReceitaNaoCumulativaTributada;
            pisCofins0111.TotalReceitaNaoCumulativaNaoTributada = registro0111.TotalReceitaNaoCumulativaNaoTributada;
            pisCofins0111.TotalReceitaNaoCumulativaExportacao = registro0111.TotalReceitaNaoCumulativaExportacao;
            pisCofins0111.TotalReceitaCumulativa = registro0111.TotalReceitaCumulativa;
            pisCofins0111.Total = registro0111.Total;
            pisCofins0111.GeradoAutomatico = true;

            DBGaldeZa.Save(pisCofins0111);
        }

        /// <summary>
        /// Returns the generated 0110 rows of the period and entity, with no date filter.
        /// </summary>
        public List<PisCofins0110> ObterRegistros0110GeradosAutomaticamente(PisCofinsSetting pisCofinsSetting)
        {
            var table = DBGaldeZa.CreateObject<PisCofins0110>();
            var where = new TableQuery(table);
            where.Where.Add(new QueryParam(table.Collumns[PisCofins1100.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            where.Where.Add(new QueryParam(table.Collumns[PisCofins1100.FieldsName.EntidadeId], eCondition.Equal, pisCofinsSetting.EntidadeId));
            where.Where.Add(new QueryParam(table.Collumns[PisCofins1100.FieldsName.GeradoAutomatico], eCondition.Equal, true));
            return table.FillCollection<PisCofins0110>(where, null).ToList();
        }

        /// <summary>
        /// Each row's 0111 children are loaded onto it before Remove is called, one 0110 at a time.
        /// </summary>
        public void RemoverRegistro0110(PisCofinsSetting pisCofinsSetting)
        {
            foreach (var registro0110 in ObterRegistros0110GeradosAutomaticamente(pisCofinsSetting))
            {
                registro0110.CarregarRegistros0111();
                registro0110.Remove();
            }
        }
        #endregion

        #region Bloco 1300
        /// <summary>
        /// Deletes the generated 1300 rows, then the PIS retention usage rows that point to them.
        /// </summary>
        public void RemoverRegistro1300(PisCofinsSetting pisCofinsSetting)
        {
            var registros1300 = _controleRetencaoPISServico
                                    .ObterRegistros1300GeradosAutomaticamente(pisCofinsSetting);
            registros1300.ForEach(c => { c.Remove(); });

            if (!registros1300.Any())
            {
                return;
            }

            // Usages are fetched once, with 0 as the second argument, and then filtered in memory
            // by the removed 1300 Ids.
            var registros1300RetencaoUsadas =
                _controleRetencaoPISServico.ObterRetencaoUsadaPIS(pisCofinsSetting, 0);

            var idRegistros1300ParaRemover = registros1300.Select(c => c.Id).ToArray();

            // Example: removed 1300 Ids {5, 8} with usages pointing to 5, 7 and 8 remove the
            // usages for 5 and 8 and keep the one for 7. ToList is needed because ForEach is a
            // List method.
            registros1300RetencaoUsadas.Where(c => idRegistros1300ParaRemover.Contains(c.PisCofins1300Id))
                                        .ToList()
                                        .ForEach(c => { c.Remove(); });
        }
        #endregion
        #region Bloco 1700
        /// <summary>
        /// Same two-step removal as RemoverRegistro1300, applied to the 1700 rows and the COFINS
        /// retention usages.
        /// </summary>
        public void RemoverRegistro1700(PisCofinsSetting pisCofinsSetting)
        {
            var registros1700 = _controleRetencaoCOFINSServico
                                    .ObterRegistros1700GeradosAutomaticamente(pisCofinsSetting);
            registros1700.ForEach(c => { c.Remove(); });

            if (!registros1700.Any())
            {
                return;
            }

            // Fetched once with 0 as the second argument, then narrowed by the removed 1700 Ids
            // below.
            var registros1700RetencaoUsadas =
                _controleRetencaoCOFINSServico.ObterRetencaoUsadaCOFINS(pisCofinsSetting, 0);

            var idRegistros1700ParaRemover = registros1700.Select(c => c.Id).ToArray();

            registros1700RetencaoUsadas.Where(c => idRegistros1700ParaRemover.Contains(c.PisCofins1700Id))
                                        .ToList()
                                        .ForEach(c => { c.Remove(); });
        }
        #endregion
        #region Bloco M400
        /// <summary>
        /// Saves a generated M400 and returns it, so the caller can attach M410 details through
        /// AdicionarRegistroM410.
        /// </summary>
        public PisCofinsM400 AdicionarRegistroM400(RegistroM400 registroM400, PisCofinsSetting pisCofinsSetting)
        {
            var PisCofinsM400 = DBGaldeZa.CreateObject<PisCofinsM400>();

            PisCofinsM400.EntidadeId = pisCofinsSetting.EntidadeId;
            PisCofinsM400.PisCofinsSettingId = pisCofinsSetting.Id;
            PisCofinsM400.CodigoCST = registroM400.CodigoCst;
            PisCofinsM400.TotalReceitaBruta = registroM400.TotalReceitaBruta;
            PisCofinsM400.CodigoContaAnalitica = registroM400.CodigoContaAnalitica;
            PisCofinsM400.DescricaoComplNaturezaReceita = registroM400.DescricaoComplNaturezaReceita;
            PisCofinsM400.GeradoAutomatico = true;

            DBGaldeZa.Save(PisCofinsM400);

            return PisCofinsM400;
        }

        /// <summary>
        /// Links to the parent through pisCofinsM400.Id, so the M400 passed in must already be
        /// saved.
        /// </summary>
        public void AdicionarRegistroM410(RegistroM410 registroM410, PisCofinsM400 pisCofinsM400)
        {
            var pisCofinsM410 = DBGaldeZa.CreateObject<PisCofinsM410>();

            pisCofinsM410.PisCofinsM400Id = pisCofinsM400.Id;
            pisCofinsM410.NaturezaReceita = registroM410.NaturezaReceita;
            pisCofinsM410.ValorReceita = registroM410.ValorReceita;
            pisCofinsM410.CodigoContaAnalitica = registroM410.CodigoContaAnalitica;
            pisCofinsM410.DescricaoComplNaturezaReceita = registroM410.DescricaoComplNaturezaReceita;

            DBGaldeZa.Save(pisCofinsM410);
        }

        /// <summary>
        /// Generated M400 rows of the period and entity, with no date filter; RemoverRegistroM400
        /// deletes exactly these.
        /// </summary>
        public List<PisCofinsM400> ObterRegistrosM400GeradosAutomaticamente(PisCofinsSetting pisCofinsSetting)
        {
            var table = DBGaldeZa.CreateObject<PisCofinsM400>();
            var where = new TableQuery(table);
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM400.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM400.FieldsName.EntidadeId], eCondition.Equal, pisCofinsSetting.EntidadeId));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM400.FieldsName.GeradoAutomatico], eCondition.Equal, true));
            return table.FillCollection<PisCofinsM400>(where, null).ToList();
        }

        /// <summary>
        /// M410 children are loaded onto each M400 before Remove is called.
        /// </summary>
        public void RemoverRegistroM400(PisCofinsSetting pisCofinsSetting)
        {
            foreach (var registroM400 in ObterRegistrosM400GeradosAutomaticamente(pisCofinsSetting))
            {
                registroM400.CarregarRegistrosM410();
                registroM400.Remove();
            }
        }
        #endregion
        #region Bloco M800
        /// <summary>
        /// M800 counterpart of AdicionarRegistroM400: saves a generated M800 and returns it for
        /// AdicionarRegistroM810.
        /// </summary>
        public PisCofinsM800 AdicionarRegistroM800(RegistroM800 registroM800, PisCofinsSetting pisCofinsSetting)
        {
            var PisCofinsM800 = DBGaldeZa.CreateObject<PisCofinsM800>();

            PisCofinsM800.EntidadeId = pisCofinsSetting.EntidadeId;
            PisCofinsM800.PisCofinsSettingId = pisCofinsSetting.Id;
            PisCofinsM800.CodigoCST = registroM800.CodigoCst;
            PisCofinsM800.TotalReceitaBruta = registroM800.TotalReceitaBruta;
            PisCofinsM800.CodigoContaAnalitica = registroM800.CodigoContaAnalitica;
            PisCofinsM800.DescricaoComplNaturezaReceita = registroM800.DescricaoComplNaturezaReceita;
            PisCofinsM800.GeradoAutomatico = true;

            DBGaldeZa.Save(PisCofinsM800);

            return PisCofinsM800;

        }

        /// <summary>
        /// Links to the parent through pisCofinsM800.Id, so the M800 passed in must already be
        /// saved.
        /// </summary>
        public void AdicionarRegistroM810(RegistroM810 registroM810, PisCofinsM800 pisCofinsM800)
        {
            var pisCofinsM810 = DBGaldeZa.CreateObject<PisCofinsM810>();

            pisCofinsM810.PisCofinsM800Id = pisCofinsM800.Id;
            pisCofinsM810.NaturezaReceita = registroM810.NaturezaReceita;
            pisCofinsM810.ValorReceita = registroM810.ValorReceita;
            pisCofinsM810.CodigoContaAnalitica = registroM810.CodigoContaAnalitica;
            pisCofinsM810.DescricaoComplNaturezaReceita = registroM810.DescricaoComplNaturezaReceita;

            DBGaldeZa.Save(pisCofinsM810);
        }

        /// <summary>
        /// Generated M800 rows of the period and entity, with no date filter; RemoverRegistroM800
        /// deletes these.
        /// </summary>
        public List<PisCofinsM800> ObterRegistrosM800GeradosAutomaticamente(PisCofinsSetting pisCofinsSetting)
        {
            var table = DBGaldeZa.CreateObject<PisCofinsM800>();
            var where = new TableQuery(table);
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM800.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM800.FieldsName.EntidadeId], eCondition.Equal, pisCofinsSetting.EntidadeId));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsM800.FieldsName.GeradoAutomatico], eCondition.Equal, true));
            return table.FillCollection<PisCofinsM800>(where, null).ToList();
        }

        /// <summary>
        /// Finds a closed period of the same entity that starts strictly before the given one,
        /// taking the highest Id rather than the latest DataInicial. When none exists, it returns
        /// the empty table object itself. Callers tell the two apart by comparing Id with 0, as
        /// AdicionarNovaEscrituracaoSPEDContribuicoes does.
        /// </summary>
        public PisCofinsSetting ObterUltimaConfiguracaoFechada(PisCofinsSetting pisCofinsSetting)
        {
            var table = DBGaldeZa.CreateObject<PisCofinsSetting>();
            var where = new TableQuery(table);
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsSetting.FieldsName.EntidadeId], eCondition.Equal, pisCofinsSetting.EntidadeId));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsSetting.FieldsName.StatusApuracaoPisCofins], eCondition.Equal, (int)StatusApuracaoPisCofinsEnum.Fechada));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsSetting.FieldsName.DataInicial], eCondition.MinorThen, pisCofinsSetting.DataInicial));
            where.OrderBy.Add(new OrderBy(new QueryParam(table.Collumns[PisCofinsSetting.FieldsName.Id]), eOrder.Descending));
            var sql = Obberel.DI.SqlDialects.SqlDialectFactory.Generator.GetSelectStatment(where).Item1;
            where.Top = 1;
            var retorno = table.FillCollection<PisCofinsSetting>(where, null)
                                        .FirstOrDefault();

            return retorno == null ? table : retorno;
        }

        /// <summary>
        /// M810 children are loaded onto each generated M800 before Remove is called.
        /// </summary>
        public void RemoverRegistroM800(PisCofinsSetting pisCofinsSetting)
        {
            foreach (var registroM800 in ObterRegistrosM800GeradosAutomaticamente(pisCofinsSetting))
            {
                registroM800.CarregarRegistrosM810();
                registroM800.Remove();
            }
        }
        #endregion

        #region Escrituração
        /// <summary>
        /// Creates a new period for the entity after an overlap check. It stores the Id of the last
        /// closed period in PisCofinsSettingIdCredito, then loads the opening credit and retention
        /// records.
        /// </summary>
        public void AdicionarNovaEscrituracaoSPEDContribuicoes(PisCofinsSetting configuracaoSPEDContribuicoes, Entidade entidade)
        {
            // Throws, with a message naming the entity and dates, when the check finds a stored
            // period; nothing is written in that case.
            if (VerificarSeJaExisteApuracaoNoPeriodo(entidade.ID, configuracaoSPEDContribuicoes.DataInicial, configuracaoSPEDContribuicoes.DataFinal))
            {
                var mensagemErro = $"Já existe período para a entidade [{entidade.ID}] - {entidade.RazaoSocial} no período {configuracaoSPEDContribuicoes.DataInicial:dd/MM/yyyy} a {configuracaoSPEDContribuicoes.DataFinal:dd/MM/yyyy}";
                throw new Exception(mensagemErro);
            }

            // The entity and New state are set before the lookup and Add, because
            // ObterUltimaConfiguracaoFechada filters by this EntidadeId.
            configuracaoSPEDContribuicoes.EntidadeId = entidade.ID;
            configuracaoSPEDContribuicoes.StateRecord = eState.New;
            var ultimoPeriodoFechado = ObterUltimaConfiguracaoFechada(configuracaoSPEDContribuicoes);
            // Id 0 means no earlier closed period was found, and PisCofinsSettingIdCredito is left
            // as it was.
            if (ultimoPeriodoFechado.Id != 0)
                configuracaoSPEDContribuicoes.PisCofinsSettingIdCredito = ultimoPeriodoFechado.Id;
            configuracaoSPEDContribuicoes.Add();

            //Registros de Controle de Crédito
            _controleCreditosPisServico.CarregarCreditoPis(configuracaoSPEDContribuicoes);
            _controleCreditosCofinsServico.CarregarCreditoCOFINS(configuracaoSPEDContribuicoes);
            // The retention loaders run after the credit loaders and after Add, so they work on
            // the period already stored.
            _controleRetencaoPISServico.CarregarRetencaoPIS(configuracaoSPEDContribuicoes);
            _controleRetencaoCOFINSServico.CarregarRetencaoCOFINS(configuracaoSPEDContribuicoes);
        }

        /// <summary>
        /// Reports a clash only when an existing period of the entity ends inside the new range.
        /// Example: a stored period ending on day 31, checked against a new range from day 15 to
        /// day 45, is found. A stored period running from day 32 to day 59 is not found, because
        /// its end lies past day 45.
        /// </summary>
        public bool VerificarSeJaExisteApuracaoNoPeriodo(int entidadeId, DateTime dataInicial, DateTime dataFinal)
        {
            var table = DBGaldeZa.CreateObject<PisCofinsSetting>();
            var where = new TableQuery(table);
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsSetting.FieldsName.EntidadeId], eCondition.Equal, entidadeId));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsSetting.FieldsName.DataFinal], eCondition.Between, dataInicial, dataFinal));
            return table.FillCollection<PisCofinsSetting>(where, null).FirstOrDefault() != null;
        }

        public void RemoverEscrituracaoSPEDContribuicoes(PisCofinsSetting configuracaoSPEDContribuicoes)
        {
            configuracaoSPEDContribuicoes.StateRecord = eState.Delete;
            configuracaoSPEDContribuicoes.Remove();
        }

        /// <summary>
        /// Selects the periods of the listed entities by their DataInicial and DataFinal columns,
        /// passing the dates through the QueryParam form without an explicit condition, unlike the
        /// Between filters elsewhere.
        /// </summary>
        public List<PisCofinsSetting> ObterEscrituracaoPorData(List<Entidade> entidades, DateTime dataInicio, DateTime dataFim)
        {
            var entidadesIds = entidades.Select(c => c.ID).ToArray();
            var table = DBGaldeZa.CreateObject<PisCofinsSetting>();
            var where = new TableQuery(table);
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsSetting.FieldsName.EntidadeId], eCondition.In, entidadesIds));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsSetting.FieldsName.DataInicial], dataInicio));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsSetting.FieldsName.DataFinal], dataFim));
            return table.FillCollection<PisCofinsSetting>(where, null).ToList();
        }

        /// <summary>
        /// Builds the parameter object that the file writer reads. Services are resolved from the
        /// container, null fills the other constructor slots, and the period's settings are copied
        /// into its properties. The setting object itself is also handed over through
        /// PisCofinsSetting.
        /// </summary>
        public ContribStore ObterParametroPisCofins(PisCofinsSetting pisCofinsSetting)
        {
            return new ContribStore(
                this.Resolve<IDataConnectionFactory>(),
                this.Resolve<GaldeZa.Dominio.Sbo.Configuracoes.IUsuarioDoSapConectado>(),
                this.Resolve<GaldeZa.Dominio.Sbo.LancamentosContabeis.ILancamentosContabeisReceitaBruta>(),
                this.Resolve<IF130Servico>(),
                null, null, null, null, null, null, null, null, null, null, null,
                this.Resolve<GaldeZa.Dominio.SpedEcf.PlanoDeContas.IVigenciaDoPlanoDeContasRepository>(),
                this.Resolve<GaldeZa.Dominio.SpedEcf.PlanoDeContas.IVinculoDoPlanoReceitaComPlanoEntidadeRepository>(),
                null, null)
            {
                EntidadeId = pisCofinsSetting.EntidadeId,
                DataInicio = pisCofinsSetting.DataInicial,
                DataFinal = pisCofinsSetting.DataFinal,
                NumeroReciboAnterior = pisCofinsSetting.NumeroReciboAnterior,
                Finalidade = pisCofinsSetting.FinalidadeArquivoEnum,
                IndicadorSituacao = pisCofinsSetting.IndicadorSituacaoEnum,
                IndicadorNatureza = pisCofinsSetting.IndicadorNaturezaEnum,
                IndicadorAtividade = pisCofinsSetting.IndicadorAtividadeEnum,
                IndicadorIncidenciaTributaria = pisCofinsSetting.IncidenciaTributariaEnum,
                IndicadorApropriacaoCredito = pisCofinsSetting.ApropriacaoCreditoEnum,
                IndicadorTipoContribuicao = pisCofinsSetting.TipoContribuicaoEnum,
                IndicadorRegimeCumulativo = pisCofinsSetting.RegimeCumulativoEnum,
                IndicadorComposicaoReceita = pisCofinsSetting.IndicadorComposicaoReceitaEnum,
                ContribuicaoPrevidenciariaReceitaBruta = pisCofinsSetting.IncludeBlocoP,
                IndicadorIncidenciaPeriodoReceitaBruta = pisCofinsSetting.IndicadorIncidenciaPeriodoReceitaBrutaEnum,
                ContribuicaoPrevidenciariaCodigoReceita = pisCofinsSetting.CodigoReceitaContribuicaoApuradaIdEnum,
                IndicadorGeracaoRegistroC100 = pisCofinsSetting.IndicadorGeracaoRegistroC100Enum,
                IndicadorApuracaoRegistroC100 = pisCofinsSetting.IndicadorApuracaoRegistroC100Enum,
                CodigoReceitaM205 = pisCofinsSetting.CodigoReceitaM205,
                CodigoReceitaM605 = pisCofinsSetting.CodigoReceitaM605,
                CodigoReceitaM205Cumulativa = pisCofinsSetting.CodigoReceitaM205Cumulativa,
                CodigoReceitaM605Cumulativa = pisCofinsSetting.CodigoReceitaM605Cumulativa,
                IncluirRegistro0120 = pisCofinsSetting.IncluirRegistro0120,
                CalcularDiferencaArredondamento = pisCofinsSetting.CalcularDiferencaArredondamento,
                PisCofinsSetting = pisCofinsSetting,
            };
        }

        /// <summary>
        /// Writes the file for the period to the given path. The entity's CNPJ is used, falling
        /// back to the CPF only when CNPJ is null, not when it is empty.
        /// </summary>
        public void GerarArquivoSPEDContribuicoes(Entidade entidade, PisCofinsSetting configuracaoSPEDContribuicoes, string caminhoDoArquivo)
        {
            var contribStore = ObterParametroPisCofins(configuracaoSPEDContribuicoes);
            var contribuicao = new PisConfinsArquivo(contribStore);
            contribuicao.CreateFile(caminhoDoArquivo, entidade.CNPJ ?? entidade.CPF);
        }

        /// <summary>
        /// Returns at once for an open period, so closing is not checked here. Reopening is refused
        /// while a later period of the same entity is closed. Example: trying to reopen the first
        /// of two consecutive periods while the second is closed throws.
        /// </summary>
        public void VerificarSePodeAlterarStatusEscrituracao(PisCofinsSetting pisCofinsConfig)
        {
            if (pisCofinsConfig.StatusApuracaoPisCofins == (int)(StatusApuracaoPisCofinsEnum.Aberta))
                return;

            var table = DBGaldeZa.CreateObject<PisCofinsSetting>();
            var where = new TableQuery(table);

            var fechadoId = (int)StatusApuracaoPisCofinsEnum.Fechada;

            where.Where.Add(new QueryParam(table.Collumns[PisCofinsSetting.FieldsName.EntidadeId], pisCofinsConfig.EntidadeId));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsSetting.FieldsName.DataFinal],
                                                                    eCondition.BiggerThen, pisCofinsConfig.DataFinal.Date));
            where.Where.Add(new QueryParam(table.Collumns[PisCofinsSetting.FieldsName.StatusApuracaoPisCofins], fechadoId));

            // Any closed period of the entity with DataFinal after this period's date blocks the
            // change.
            if (table.FillCollection<PisCofinsSetting>(where, null).Any())
                throw new Exception("Não pode abrir a apuração atual, pois existem períodos posteriores com status Apurado.");
        }

        /// <summary>
        /// Flips the status between open and closed and saves it with Update. When reopening with
        /// alterarTodasInformacoes true, it also resets the regime from the entity.
        /// VerificarSePodeAlterarStatusEscrituracao is not called here, so that check has to be run
        /// separately.
        /// </summary>
        public void AlterarStatusEscrituracaoPisCofins(PisCofinsSetting pisCofinsConfiguracao, bool alterarTodasInformacoes)
        {
            // Any status other than open, not only closed, is turned into open by the else branch.
            if (pisCofinsConfiguracao.StatusApuracaoPisCofins == (int)(StatusApuracaoPisCofinsEnum.Aberta))
                pisCofinsConfiguracao.StatusApuracaoPisCofins = (int)(StatusApuracaoPisCofinsEnum.Fechada);
            else
            {
                pisCofinsConfiguracao.StatusApuracaoPisCofins = (int)(StatusApuracaoPisCofinsEnum.Aberta);

                if (alterarTodasInformacoes)
                    AlterarRegimeCumulativoAoVoltarStatusAberto(pisCofinsConfiguracao);
            }

            pisCofinsConfiguracao.Update();
        }

        /// <summary>
        /// Copies the entity's RegimeCumulativoId onto the period; the change is persisted by the
        /// Update in AlterarStatusEscrituracaoPisCofins.
        /// </summary>
        private void AlterarRegimeCumulativoAoVoltarStatusAberto(PisCofinsSetting pisCofinsConfiguracao)
        {
            var entidade = DBGaldeZa.GetByKey<Entidade>(pisCofinsConfiguracao.EntidadeId);
            pisCofinsConfiguracao.RegimeCumulativoId = entidade.RegimeCumulativoId;
        }
        #endregion

        #region F120

        /// <summary>
        /// Removes the rows returned by the helper's ObterRegistrosF120 with true and 0, a
        /// different query from the one RemoverRegistrosF120 uses.
        /// </summary>
        public void RemoverRegistroF120(PisCofinsSetting pisCofinsSetting)
        {
            foreach (var registroF120 in _pisCofinsF120Service.ObterRegistrosF120(pisCofinsSetting, true, 0))
            {
                registroF120.Remove();
            }
        }
        #endregion

        #region M215 e M615

        /// <summary>
        /// Creates the 1050 rows from the M215 and M615 adjustments, M215 first; both sets are
        /// dated at dataFinal.
        /// </summary>
        public void AdicionarRegistro1050ComBaseNaApuracao(List<PisCofinsM215> registrosM215, List<PisCofinsM615> registrosM615,
                                                            int pisCofinsSettingId, int entidadeId, DateTime dataFinal)
        {
            AdicionarRegistro1050ParaPIS(registrosM215, pisCofinsSettingId, entidadeId, dataFinal);
            AdicionarRegistro1050ParaCOFINS(registrosM615, pisCofinsSettingId, entidadeId, dataFinal);
        }



        /// <summary>
        /// Groups the M215 adjustments by receipt number, establishment CNPJ and adjustment code,
        /// and writes one 1050 row for each group whose net result is not negative.
        /// </summary>
        private void AdicionarRegistro1050ParaPIS(List<PisCofinsM215> registrosM215, int pisCofinsSettingId, int entidadeId, DateTime dataFinal)
        {
            var agrupador = registrosM215.GroupBy(c => new
            {
                c.NumeroReciboEscrituracao,
                c.CnpjDoEstabelecimento,
                c.CodAjuste
            }).ToList();

            foreach (var itemM215 in agrupador)
            {
                var pisCofins1050 = DBGaldeZa.CreateObject<PisCofins1050>();
                // The net result is type-1 adjustments minus type-0 ones. Example: 300 of type 1
                // and 100 of type 0 give 200, which is written; 50 against 80 gives -30, and that
                // group is skipped. A net of exactly 0 is still written, and other type ids count
                // in neither sum.
                var totalResultadoAjuste = itemM215.Where(c => c.IndTipoAjusteId == 1).Sum(c => c.ValorAjuste)
                                           - itemM215.Where(c => c.IndTipoAjusteId == 0).Sum(c => c.ValorAjuste);

                if (totalResultadoAjuste < 0) continue;

                // Per-CST amounts come from the ObterValorAjustePISPeloCST extension, one call for
                // each of the eleven codes stored below.
                var ajusteCST01 = itemM215.ObterValorAjustePISPeloCST("01");
                var ajusteCST02 = itemM215.ObterValorAjustePISPeloCST("02");
                var ajusteCST03 = itemM215.ObterValorAjustePISPeloCST("03");
                var ajusteCST04 = itemM215.ObterValorAjustePISPeloCST("04");
                var ajusteCST05 = itemM215.ObterValorAjustePISPeloCST("05");
                var ajusteCST06 = itemM215.ObterValorAjustePISPeloCST("06");
                var ajusteCST07 = itemM215.ObterValorAjustePISPeloCST("07");
                var ajusteCST08 = itemM215.ObterValorAjustePISPeloCST("08");
                var ajusteCST09 = itemM215.ObterValorAjustePISPeloCST("09");
                var ajusteCST49 = itemM215.ObterValorAjustePISPeloCST("49");
                var ajusteCST99 = itemM215.ObterValorAjustePISPeloCST("99");

                // Dating the row at the period end places it inside the range
                // ObterRegistros1050Por filters on, so RemoverRegistros1050GeradosAutomaticos
                // finds it.
                pisCofins1050.DataReferenciaAjuste = dataFinal;

                pisCofins1050.IndicadorNaturezaAjuste = itemM215.Key.CodAjuste;
                pisCofins1050.CNPJ = itemM215.Key.CnpjDoEstabelecimento;
                pisCofins1050.ValorTotalAjuste = totalResultadoAjuste;
                pisCofins1050.ValorAjusteCST01 = ajusteCST01;
                pisCofins1050.ValorAjusteCST02 = ajusteCST02;
                pisCofins1050.ValorAjusteCST03 = ajusteCST03;
                pisCofins1050.ValorAjusteCST04 = ajusteCST04;
                pisCofins1050.ValorAjusteCST05 = ajusteCST05;
                pisCofins1050.ValorAjusteCST06 = ajusteCST06;
                pisCofins1050.ValorAjusteCST07 = ajusteCST07;
                pisCofins1050.ValorAjusteCST08 = ajusteCST08;
                pisCofins1050.ValorAjusteCST09 = ajusteCST09;
                pisCofins1050.ValorAjusteCST49 = ajusteCST49;
                pisCofins1050.ValorAjusteCST99 = ajusteCST99;
                // Rows from M215 get 2 here; the M615 method writes 3 and is otherwise built the
                // same way.
                pisCofins1050.IndicadorApropriacao = 2;
                pisCofins1050.NumeroRecibo = itemM215.Key.NumeroReciboEscrituracao;
                pisCofins1050.EntidadeId = entidadeId;
                pisCofins1050.PisCofinsSettingId = pisCofinsSettingId;
                pisCofins1050.GeradoAutomatico = true;

                // Each row is inserted on its own with Add, inside the loop.
                pisCofins1050.Add();
            }
        }

        /// <summary>
        /// Counterpart of AdicionarRegistro1050ParaPIS over the M615 rows, with the same grouping,
        /// net-result rule and skipping of negative groups.
        /// </summary>
        private void AdicionarRegistro1050ParaCOFINS(List<PisCofinsM615> registrosM615, int pisCofinsSettingId, int entidadeId, DateTime dataFinal)
        {
            var agrupador = registrosM615.GroupBy(c => new { c.NumeroReciboEscrituracao, c.CnpjDoEstabelecimento, c.CodAjuste }).ToList();

            foreach (var itemM615 in agrupador)
            {
                var pisCofins1050 = DBGaldeZa.CreateObject<PisCofins1050>();
                // Same net rule as the M215 path: type-1 sum minus type-0 sum within the group.
                var totalResultadoAjuste = itemM615.Where(c => c.IndTipoAjusteId == 1).Sum(c => c.ValorAjuste)
                                           - itemM615.Where(c => c.IndTipoAjusteId == 0).Sum(c => c.ValorAjuste);

                if (totalResultadoAjuste < 0) continue;

                var ajusteCST01 = itemM615.ObterValorAjusteCOFINSPeloCST("01");
                var ajusteCST02 = itemM615.ObterValorAjusteCOFINSPeloCST("02");
                var ajusteCST03 = itemM615.ObterValorAjusteCOFINSPeloCST("03");
                var ajusteCST04 = itemM615.ObterValorAjusteCOFINSPeloCST("04");
                var ajusteCST05 = itemM615.ObterValorAjusteCOFINSPeloCST("05");
                var ajusteCST06 = itemM615.ObterValorAjusteCOFINSPeloCST("06");
                var ajusteCST07 = itemM615.ObterValorAjusteCOFINSPeloCST("07");
                var ajusteCST08 = itemM615.ObterValorAjusteCOFINSPeloCST("08");
                var ajusteCST09 = itemM615.ObterValorAjusteCOFINSPeloCST("09");
                var ajusteCST49 = itemM615.ObterValorAjusteCOFINSPeloCST("49");
                var ajusteCST99 = itemM615.ObterValorAjusteCOFINSPeloCST("99");

                pisCofins1050.DataReferenciaAjuste = dataFinal;

                pisCofins1050.IndicadorNaturezaAjuste = itemM615.Key.CodAjuste;
                pisCofins1050.CNPJ = itemM615.Key.CnpjDoEstabelecimento;
                pisCofins1050.ValorTotalAjuste = totalResultadoAjuste;
                pisCofins1050.ValorAjusteCST01 = ajusteCST01;
                pisCofins1050.ValorAjusteCST02 = ajusteCST02;
                pisCofins1050.ValorAjusteCST03 = ajusteCST03;
                pisCofins1050.ValorAjusteCST04 = ajusteCST04;
                pisCofins1050.ValorAjusteCST05 = ajusteCST05;
                pisCofins1050.ValorAjusteCST06 = ajusteCST06;
                pisCofins1050.ValorAjusteCST07 = ajusteCST07;
                pisCofins1050.ValorAjusteCST08 = ajusteCST08;
                pisCofins1050.ValorAjusteCST09 = ajusteCST09;
                pisCofins1050.ValorAjusteCST49 = ajusteCST49;
                pisCofins1050.ValorAjusteCST99 = ajusteCST99;
                // This value is the only field that tells these rows apart from the ones built
                // from M215.
                pisCofins1050.IndicadorApropriacao = 3;
                pisCofins1050.NumeroRecibo = itemM615.Key.NumeroReciboEscrituracao;
                pisCofins1050.EntidadeId = entidadeId;
                pisCofins1050.PisCofinsSettingId = pisCofinsSettingId;
                pisCofins1050.GeradoAutomatico = true;

                pisCofins1050.Add();
            }
        }

        /// <summary>
        /// Selects 1050 rows by reference date range, entity and period. With the default false,
        /// the automatic filter is not added, so generated and manual rows both come back; true
        /// restricts the result to generated rows.
        /// </summary>
        public List<PisCofins1050> ObterRegistros1050Por(DateTime dataInicial, DateTime dataFinal, int entidadeId, int pisCofinsSettingId, bool buscarGeradosAutomaticos = false)
        {
            var table = DBGaldeZa.CreateObject<PisCofins1050>();
            var where = new TableQuery(table);
            where.Where.Add(new QueryParam(table.Collumns[PisCofins1050.FieldsName.DataReferenciaAjuste], eCondition.Between, dataInicial, dataFinal));
            where.Where.Add(new QueryParam(table.Collumns[PisCofins1050.FieldsName.EntidadeId], eCondition.Equal, entidadeId));
            where.Where.Add(new QueryParam(table.Collumns[PisCofins1050.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSettingId));
            if (buscarGeradosAutomaticos)
            {
                where.Where.Add(new QueryParam(table.Collumns[PisCofins1050.FieldsName.GeradoAutomatico], eCondition.Equal, true));
            }
            return table.FillCollection<PisCofins1050>(where, null).ToList();
        }

        /// <summary>
        /// Passes the period's own bounds and true, so only generated 1050 rows are deleted.
        /// </summary>
        public void RemoverRegistros1050GeradosAutomaticos(PisCofinsSetting pisCofinsSetting)
        {
            ObterRegistros1050Por(pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal,
                    pisCofinsSetting.EntidadeId, pisCofinsSetting.Id, true)
                                    .ForEach(c => { c.Remove(); });
        }
        #endregion

        #region Novos Ids

        /// <summary>
        /// Copies the key fields of a contribution result into a new ApuracaoContribuicao and tags
        /// it with the entity and register code; nothing is read from or written to the database.
        /// </summary>
        public ApuracaoContribuicao ObterApuracaoContribuicao(IApuracaoContribuicao apuracaoContribuicao, int entidadeId, string registro)
        {
            return new ApuracaoContribuicao()
            {
                AliqCofins = apuracaoContribuicao.AliqCofins,
                AliqPis = apuracaoContribuicao.AliqPis,
                BensGrupoId = apuracaoContribuicao.BensGrupoId,
                Cfop = apuracaoContribuicao.Cfop,
                Cst = apuracaoContribuicao.Cst,
                Utilizacao = apuracaoContribuicao.Utilizacao,
                EntidadeId = entidadeId,
                Registro = registro,
            };
        }
        #endregion

        #region Buscar Registros Escrituação
        /// <summary>
        /// Reads all 1100 rows of the period within its DocDate range, generated or not.
        /// </summary>
        public List<PisCofins1100> ObterRegistros1100(PisCofinsSetting pisCofinsSetting)
        {
            var table = DBGaldeZa.CreateObject<PisCofins1100>();
            var where = new TableQuery(table);
            where.Where.Add(new QueryParam(table.Collumns[PisCofins1100.FieldsName.EntidadeId], eCondition.Equal, pisCofinsSetting.EntidadeId));
            where.Where.Add(new QueryParam(table.Collumns[PisCofins1100.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            where.Where.Add(new QueryParam(table.Collumns[PisCofins1100.FieldsName.DocDate], eCondition.Between, pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal));
            return table.FillCollection<PisCofins1100>(where, null).ToList();
        }

        /// <summary>
        /// Reads all 1500 rows of the period within its DocDate range, generated or not.
        /// </summary>
        public List<PisCofins1500> ObterRegistros1500(PisCofinsSetting pisCofinsSetting)
        {
            var table = DBGaldeZa.CreateObject<PisCofins1500>();
            var where = new TableQuery(table);
            where.Where.Add(new QueryParam(table.Collumns[PisCofins1500.FieldsName.EntidadeId], eCondition.Equal, pisCofinsSetting.EntidadeId));
            where.Where.Add(new QueryParam(table.Collumns[PisCofins1500.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSetting.Id));
            where.Where.Add(new QueryParam(table.Collumns[PisCofins1500.FieldsName.DocDate], eCondition.Between, pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal));
            return table.FillCollection<PisCofins1500>(where, null).ToList();
        }

        /// <summary>
        /// Busca os registros F100 a partir de uma data inicial até uma data final.
        /// </summary>
        /// <param name="dataInicial">Data inicial para consulta.</param>
        /// <param name="dataFinal">Data final para consulta.</param>
        /// <param name="pisCofinsSettingIds">Lista de PisCofinsSettingIds para consulta.</param>
        /// <returns>Lista de registros para apuração.</returns>
        public List<EntidadeApuracaoPisCofinsF100> ObterRegistrosF100PorApuracao(DateTime dataInicial, DateTime dataFinal, params int[] pisCofinsSettingIds)
        {
            return _repositorioConfiguracaoCenarioContabilizacao
                .ObterRegistroF100PorApuracao(dataInicial, dataFinal, pisCofinsSettingIds);
        }

        /// <summary>
        /// Busca as configurações a partir das entidades e período informados.
        /// </summary>
        /// <param name="datainicial">Data inicial para os registros de apuração.</param>
        /// <param name="dataFinal">Data final para os registros de apuração.</param>
        /// <param name="entidadesIds">Lista de entidadesIds para consulta.</param>
        /// <returns>Retorna a configuração da apuração a partir das entidades e período informado.</returns>
        public List<EntidadeApuracaoPisCofinsSetting> ObterConfiguracoesApuracao(DateTime datainicial, DateTime dataFinal, params int[] entidadesIds)
        {
            return _repositorioConfiguracaoCenarioContabilizacao.ObterConfiguracoesApuracaoPisCofins(datainicial, dataFinal, entidadesIds);
        }

        /// <summary>
        /// Passes the accounting type, period ids and entity ids straight to the repository.
        /// </summary>
        public List<HistoricoContabilizacaoPISCOFINS> ObterHistoricoPisCofins(int tipoDeContabilizacao, List<int> idsPisCofinsSettings, params int[] entidadeIds)
        {
            return _repositorioConfiguracaoCenarioContabilizacao.ObterHistoricoContabilizacaoPisCofins(tipoDeContabilizacao, idsPisCofinsSettings, entidadeIds);
        }
        #endregion
    }
}
