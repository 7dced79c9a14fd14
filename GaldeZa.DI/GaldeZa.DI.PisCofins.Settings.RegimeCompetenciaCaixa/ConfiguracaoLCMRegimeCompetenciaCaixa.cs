/*
 * Maps the ConfiguracaoLCMRegimeCompetenciaCaixa table to a TableAdapter record. It also offers a
 * service that reads and saves these records and the ConfiguracaoRegimeCaixa1900 records. Reads
 * build a TableQuery on an object from DBGaldeZa.CreateObject and add Where conditions on columns
 * picked by FieldsName. Saves stamp each record with DBGaldeZa.DBName(), then remove, insert or
 * update it according to StateRecord. The consolidation path loads an entity's journal entry lines
 * of type Consts.TipoLCM for a period, keeps those whose account has a 1900 row for that entity,
 * and sums credit minus debit per account into MovimentoReceitaCaixa items.
 */
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Accountings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.Settings.RegimeCompetenciaCaixa
{
    /// <summary>
    /// Each property reads or writes the Value of its matching private TableAdapterField, and the
    /// FieldsName strings are the keys the service uses in Collumns when building queries.
    /// </summary>
    public class ConfiguracaoLCMRegimeCompetenciaCaixa : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "ConfiguracaoLCMRegimeCompetenciaCaixa";
        }

        /// <summary>
        /// These strings must match the keys in Collumns, since every Where condition in the
        /// service looks its column up by one of them.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string RegimeCompetenciaId = "RegimeCompetenciaId";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string ContaContabilDescricao = "ContaContabilDescricao";
            public static readonly string CSTPIS = "CSTPIS";
            public static readonly string AliqPIS = "AliqPIS";
            public static readonly string CSTCOFINS = "CSTCOFINS";
            public static readonly string AliqCOFINS = "AliqCOFINS";
            public static readonly string CodigoNatureza = "CodigoNatureza";
            public static readonly string DescNatureza = "DescNatureza";
        }

        /// <summary>
        /// Labels passed as the second argument of each TableAdapterField, paired one to one with
        /// FieldsName.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string RegimeCompetenciaId = "Tipo Regime";
            public static readonly string ContaContabil = "Conta Contábil";
            public static readonly string ContaContabilDescricao = "Conta Contábil Descrição";
            public static readonly string CSTPIS = "CST PIS";
            public static readonly string AliqPIS = "Aliq. PIS";
            public static readonly string CSTCOFINS = "CST COFINS";
            public static readonly string AliqCOFINS = "Aliq. COFINS";
            public static readonly string CodigoNatureza = "Cód. Natureza";
            public static readonly string DescNatureza = "Desc. Natureza";
        }

        /// <summary>
        /// _ID alone gets the extra arguments 11, 0, true, true; the other fields pass only a
        /// DbType or a single number after the label.
        /// </summary>
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField _RegimeCompetenciaId = new TableAdapterField(FieldsName.RegimeCompetenciaId, FieldsDescription.RegimeCompetenciaId, DbType.Int32);
        private TableAdapterField _ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 20);
        private TableAdapterField _ContaContabilDescricao = new TableAdapterField(FieldsName.ContaContabilDescricao, FieldsDescription.ContaContabilDescricao, 120);
        private TableAdapterField _CSTPIS = new TableAdapterField(FieldsName.CSTPIS, FieldsDescription.CSTPIS, 20);
        private TableAdapterField _AliqPIS = new TableAdapterField(FieldsName.AliqPIS, FieldsDescription.AliqPIS, DbType.Decimal);
        private TableAdapterField _CSTCOFINS = new TableAdapterField(FieldsName.CSTCOFINS, FieldsDescription.CSTCOFINS, 20);
        private TableAdapterField _AliqCOFINS = new TableAdapterField(FieldsName.AliqCOFINS, FieldsDescription.AliqCOFINS, DbType.Decimal);
        private TableAdapterField _CodigoNatureza = new TableAdapterField(FieldsName.CodigoNatureza, FieldsDescription.CodigoNatureza, 20);
        private TableAdapterField _DescNatureza = new TableAdapterField(FieldsName.DescNatureza, FieldsDescription.DescNatureza, 200);


        /// <summary>
        /// Binds the record to Definition.TableName.
        /// </summary>
        public ConfiguracaoLCMRegimeCompetenciaCaixa() : base(Definition.TableName, true)
        {
        }

        /// <summary>
        /// Builds a copy by handing the source to CopyBy.
        /// </summary>
        public ConfiguracaoLCMRegimeCompetenciaCaixa(ConfiguracaoLCMRegimeCompetenciaCaixa configuracaoLCMRegimeCompetenciaCaixa)
        {
            CopyBy(configuracaoLCMRegimeCompetenciaCaixa);
        }

        public int ID { get => _ID.GetInt32(); set => _ID.Value = value; }
        public int EntidadeId { get => _EntidadeId.GetInt32(); set => _EntidadeId.Value = value; }
        public int RegimeCompetenciaId { get => _RegimeCompetenciaId.GetInt32(); set => _RegimeCompetenciaId.Value = value; }
        public string ContaContabil { get => _ContaContabil.GetString(); set => _ContaContabil.Value = value; }
        public string ContaContabilDescricao { get => _ContaContabilDescricao.GetString(); set => _ContaContabilDescricao.Value = value; }
        public string CSTPIS { get => _CSTPIS.GetString(); set => _CSTPIS.Value = value; }
        public decimal AliqPIS { get => _AliqPIS.GetDecimal(); set => _AliqPIS.Value = value; }
        public string CSTCOFINS { get => _CSTCOFINS.GetString(); set => _CSTCOFINS.Value = value; }
        public decimal AliqCOFINS { get => _AliqCOFINS.GetDecimal(); set => _AliqCOFINS.Value = value; }
        public string CodigoNatureza { get => _CodigoNatureza.GetString(); set => _CodigoNatureza.Value = value; }
        public string DescNatureza { get => _DescNatureza.GetString(); set => _DescNatureza.Value = value; }
    }

    public class ConfiguracaoLCMRegimeCompetenciaCaixaServico
    {
        /// <summary>
        /// Returns every record of one entity; regimeId 0 adds no regime filter, so (5, 0) yields
        /// all regimes of entity 5 while (5, 2) keeps only rows with RegimeCompetenciaId 2, and a
        /// regime id of 0 itself cannot be searched for.
        /// </summary>
        public List<ConfiguracaoLCMRegimeCompetenciaCaixa> ObterConfiguracaoPor(int entidadeId, int regimeId = 0)
        {
            var configuracao = DBGaldeZa.CreateObject<ConfiguracaoLCMRegimeCompetenciaCaixa>();
            var queryConfiguracao = new TableQuery(configuracao, false);

            queryConfiguracao.Where.Add(new QueryParam(configuracao.Collumns[ConfiguracaoLCMRegimeCompetenciaCaixa.FieldsName.EntidadeId], eCondition.Equal, entidadeId));

            if (regimeId != 0)
            {
                queryConfiguracao.Where.Add(new QueryParam(configuracao.Collumns[ConfiguracaoLCMRegimeCompetenciaCaixa.FieldsName.RegimeCompetenciaId], eCondition.Equal, regimeId));
            }

            return configuracao.FillCollection<ConfiguracaoLCMRegimeCompetenciaCaixa>(queryConfiguracao).ToList();
        }

        /// <summary>
        /// Saves the regime records before the 1900 records; the two lists are handled
        /// independently and neither may be null, since ForEach is called on each.
        /// </summary>
        public void SalvarConfiguracao(List<ConfiguracaoLCMRegimeCompetenciaCaixa> configuracoes, List<ConfiguracaoRegimeCaixa1900> configuracoes1900)
        {
            SalvarConfiguracoesRegime(configuracoes);
            SalvarConfiguracoes1900(configuracoes1900);
        }

        private void SalvarConfiguracoesRegime(List<ConfiguracaoLCMRegimeCompetenciaCaixa> configuracoes)
        {
            // Every record gets the current database name before any Remove, Add or Update runs.
            configuracoes.ForEach(c => c.DBName = DBGaldeZa.DBName());

            // The three lists are materialised with ToList before any write, so each record is
            // picked by the state it had on entry; records in any other state are left untouched.
            var configuracoesRemove = configuracoes.Where(c => c.StateRecord == eState.Removed).ToList();
            var configuracoesInsert = configuracoes.Where(c => c.StateRecord == eState.Inserted).ToList();
            var configuracoesUpdate = configuracoes.Where(c => c.StateRecord == eState.Changed).ToList();

            // Order is removes, then inserts, then updates.
            configuracoesRemove.ForEach(c => c.Remove());

            configuracoesInsert.ForEach(c => c.Add());

            configuracoesUpdate.ForEach(c => c.Update());
        }

        private void SalvarConfiguracoes1900(List<ConfiguracaoRegimeCaixa1900> configuracoes1900)
        {
            // Same steps as SalvarConfiguracoesRegime, applied to the 1900 records.
            configuracoes1900.ForEach(c => c.DBName = DBGaldeZa.DBName());

            var configuracoesRemove = configuracoes1900.Where(c => c.StateRecord == eState.Removed).ToList();
            var configuracoesInsert = configuracoes1900.Where(c => c.StateRecord == eState.Inserted).ToList();
            var configuracoesUpdate = configuracoes1900.Where(c => c.StateRecord == eState.Changed).ToList();

            configuracoesRemove.ForEach(c => c.Remove());

            configuracoesInsert.ForEach(c => c.Add());

            configuracoesUpdate.ForEach(c => c.Update());
        }

        /// <summary>
        /// Returns the 1900 rows whose EntidadeId equals the given id.
        /// </summary>
        public List<ConfiguracaoRegimeCaixa1900> ObterConfiguracao1900(int entidadeId)
        {
            return DBGaldeZa.GetAll<ConfiguracaoRegimeCaixa1900>(new KeyValuePair<string, object>(ConfiguracaoRegimeCaixa1900.FieldsName.EntidadeId, entidadeId));
        }

        /// <summary>
        /// Runs the joined query for the period, then groups its lines per account; an empty result
        /// gives an empty list.
        /// </summary>
        public List<MovimentoReceitaCaixa> ObterConsolidacaoContabil(int entidadeId, DateTime dataInicial, DateTime dataFinal)
        {
            var linhasLCM = ObterLinhasLCMConsolidacaoContabil(entidadeId, dataInicial, dataFinal);

            return ObterConsolidacaoContabilDosLCMS(linhasLCM, entidadeId);
        }

        private List<JournalEntryLine> ObterLinhasLCMConsolidacaoContabil(int entidadeId, DateTime dataInicial, DateTime dataFinal)
        {
            // The entity supplies the company database for the journal objects, the optional
            // business place filter and the id matched against the 1900 rows.
            var entidade = DBGaldeZa.GetByKey<Entidade>(entidadeId, "Entidade");

            var journalEntries = new JournalEntries(entidade.CompanyDb);
            var journalEntryLine = new JournalEntryLine(entidade.CompanyDb);
            var configuracaoRegimeCaixa1900 = DBGaldeZa.CreateObject<ConfiguracaoRegimeCaixa1900>();
            
            // Aliases are T0 for the journal entry header, T2 for its lines and T3 for the 1900
            // table; the lines query is the one that gets filled at the end.
            var queryJournalEntries = new TableQuery(journalEntries, false, "T0");
            var queryJournalEntryLine = new TableQuery(journalEntryLine, true, "T2");
            var queryConfiguracaoRegimeCaixa1900 = new TableQuery(configuracaoRegimeCaixa1900, false, "T3");

            // Header and line are joined on TransId.
            var joinCondition = new QueryParam(journalEntries.Collumns[JournalEntries.FieldsName.TransId])
            {
                Value1Column = new QueryParam(journalEntryLine.Collumns[JournalEntryLine.FieldsName.TransId]),
                Relationship = eRelationship.Equal
            };

            // Lines are joined to the 1900 table on Account equal to ContaContabil; as an inner
            // join it drops lines whose account has no 1900 row, and a line comes back once for
            // each matching row of the entity.
            var joinCondition2 = new QueryParam(journalEntryLine.Collumns[JournalEntryLine.FieldsName.Account])
            {
                Value1Column = new QueryParam(configuracaoRegimeCaixa1900.Collumns[ConfiguracaoRegimeCaixa1900.FieldsName.ContaContabil]),
                Relationship = eRelationship.Equal
            };

            var jeTras = new Join(queryJournalEntries, new WhereCollection(joinCondition));
            jeTras.RelationShip = eJoinRelationShip.InnerJoin;

            var log = new Join(queryConfiguracaoRegimeCaixa1900, new WhereCollection(joinCondition2));
            log.RelationShip = eJoinRelationShip.InnerJoin;

            queryJournalEntryLine.Joins.Add(jeTras);
            queryJournalEntryLine.Joins.Add(log);

            // The header's RefDate must fall between the two dates, and only headers whose
            // TransType equals Consts.TipoLCM are kept.
            queryJournalEntryLine.Where.Add(new QueryParam(journalEntries.Collumns[JournalEntries.FieldsName.RefDate], eCondition.Between, dataInicial, dataFinal));
            queryJournalEntryLine.Where.Add(new QueryParam(journalEntries.Collumns[JournalEntries.FieldsName.TransType], eCondition.Equal, Consts.TipoLCM));

            // A BusinessPlaceId of 0 means no branch filter; any other value restricts the lines'
            // BPLId column to it.
            if (entidade.BusinessPlaceId != 0)
                queryJournalEntryLine.Where.Add(new QueryParam(journalEntryLine.Collumns["BPLId"], eCondition.Equal, entidade.BusinessPlaceId));

            // Limits the joined 1900 rows to this entity, so accounts configured only for other
            // entities drop out.
            queryJournalEntryLine.Where.Add(new QueryParam(configuracaoRegimeCaixa1900.Collumns[ConfiguracaoRegimeCaixa1900.FieldsName.EntidadeId], eCondition.Equal, entidade.ID));   

            return journalEntryLine.FillCollection<JournalEntryLine>(queryJournalEntryLine).ToList();
        }

        private List<MovimentoReceitaCaixa> ObterConsolidacaoContabilDosLCMS(List<JournalEntryLine> linhasLCM, int entidadeId)
        {
            var consolidacaoContabil = new List<MovimentoReceitaCaixa>();

            // One item per distinct Account in the input.
            foreach(var linhaPorConta in linhasLCM.GroupBy(c => new { c.Account }).ToList())
            {
                // Loads every 1900 row for the account and keeps the first one belonging to this
                // entity, which costs one database call per account.
                var configuracao1900 = ObterConfiguracao1900Por(linhaPorConta.Key.Account).FirstOrDefault(c => c.EntidadeId == entidadeId);

                // Net credit of the account: credits of 100 and 30 against a debit of 50 sum to
                // 80.
                var somaCredito = linhaPorConta.Sum(c => (c.Credit - c.Debit));

                // A negative net, such as a credit of 20 against a debit of 50 giving -30, is
                // stored as 0; the CSTs fall back to empty strings when no 1900 row is found.
                var movimentoReceita = new MovimentoReceitaCaixa
                {
                    EntidadeId = entidadeId,
                    AcctCode = linhaPorConta.Key.Account,
                    SumAppliedLine = (somaCredito < 0 ? 0 : somaCredito),
                    CstPis = configuracao1900 == null ? string.Empty : configuracao1900.CSTPIS,
                    CstCofins = configuracao1900 == null ? string.Empty : configuracao1900.CSTCOFINS
                };

                consolidacaoContabil.Add(movimentoReceita);
            }

            return consolidacaoContabil;
        }

        /// <summary>
        /// Matches on account only, across all entities; ObterConsolidacaoContabilDosLCMS then
        /// filters the result by entity.
        /// </summary>
        public List<ConfiguracaoRegimeCaixa1900> ObterConfiguracao1900Por(string contaContabil)
        {
            return DBGaldeZa.GetAll<ConfiguracaoRegimeCaixa1900>(new KeyValuePair<string, object>(ConfiguracaoRegimeCaixa1900.FieldsName.ContaContabil, contaContabil));
        }

        /// <summary>
        /// Finds the regime record for an entity and account whose RegimeCompetenciaId is 1 and
        /// whose CSTPIS equals cst, without comparing cst to CSTCOFINS; when nothing matches it
        /// returns a new instance instead of null, so callers must tell a stored row from a blank
        /// one.
        /// </summary>
        public ConfiguracaoLCMRegimeCompetenciaCaixa ObterConfiguracaoRegimeCaixa(int entidadeId, string contaContabil, string cst)
        {
            var configuracao = DBGaldeZa.CreateObject<ConfiguracaoLCMRegimeCompetenciaCaixa>();

            var queryConfiguracao = new TableQuery(configuracao, false);

            queryConfiguracao.Where.Add(new QueryParam(configuracao.Collumns[ConfiguracaoLCMRegimeCompetenciaCaixa.FieldsName.EntidadeId], eCondition.Equal, entidadeId));
            queryConfiguracao.Where.Add(new QueryParam(configuracao.Collumns[ConfiguracaoLCMRegimeCompetenciaCaixa.FieldsName.RegimeCompetenciaId], eCondition.Equal, 1));
            queryConfiguracao.Where.Add(new QueryParam(configuracao.Collumns[ConfiguracaoLCMRegimeCompetenciaCaixa.FieldsName.ContaContabil], eCondition.Equal, contaContabil));
            queryConfiguracao.Where.Add(new QueryParam(configuracao.Collumns[ConfiguracaoLCMRegimeCompetenciaCaixa.FieldsName.CSTPIS], eCondition.Equal, cst));

            var dadosConfiguracao = configuracao.FillCollection<ConfiguracaoLCMRegimeCompetenciaCaixa>(queryConfiguracao).FirstOrDefault();

            return dadosConfiguracao == null ? new ConfiguracaoLCMRegimeCompetenciaCaixa() : dadosConfiguracao;
        }

        /// <summary>
        /// Same as the single-entity overload but with an In condition over entidadeIds; regimeId 0
        /// again means no regime filter.
        /// </summary>
        public List<ConfiguracaoLCMRegimeCompetenciaCaixa> ObterConfiguracaoPor(int[] entidadeIds, int regimeId = 0)
        {
            var configuracao = DBGaldeZa.CreateObject<ConfiguracaoLCMRegimeCompetenciaCaixa>();
            var queryConfiguracao = new TableQuery(configuracao, false);

            queryConfiguracao.Where.Add(new QueryParam(configuracao.Collumns[ConfiguracaoLCMRegimeCompetenciaCaixa.FieldsName.EntidadeId], eCondition.In, entidadeIds));

            if (regimeId != 0)
            {
                queryConfiguracao.Where.Add(new QueryParam(configuracao.Collumns[ConfiguracaoLCMRegimeCompetenciaCaixa.FieldsName.RegimeCompetenciaId], eCondition.Equal, regimeId));
            }

            return configuracao.FillCollection<ConfiguracaoLCMRegimeCompetenciaCaixa>(queryConfiguracao).ToList();
        }
    }
}
