/*
 * Reads and sums accounting movements that the stored procedure sp0026_GetMovimentoContabil writes
 * into the MovContabil table, where each row is tagged with the computer name and user that asked
 * for it. AtualizarMovimentacao and GetAll run the procedure; the query methods then read only
 * rows for one computer and user pair, so the procedure has to run for that pair before they can
 * see its rows. The balance methods join MovContabil to the PlanoContas table on Account and apply
 * the fluent mapping to each connection before they query. From the joined rows they build opening
 * balances, period totals or closing-entry values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.DI.Script;
using LinqToDB.Mapping;
using LinqToDB;
using GaldeZa.Dominio.Contexto;
using TaxOne.Ecf.UI;
using TaxOne.Infra.BancoDeDados;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.Sped.Repositories
{
    /// <summary>
    /// The generic base class supplies Executar, ExecutarComTabela, DBTaxOne and Resolve, and it
    /// calls DefinirExtrutura to get the mapping for MovimentoContabil.
    /// </summary>
    public class MovimentoContabilRepositorio : RepositorioDoDbTaxOne<MovimentoContabil>, IMovimentoContabilRepository
    {
        private static readonly ILog RegLog = LogFactory.GetLog<MovimentoContabilRepositorio>();
        /// <summary>
        /// Kept in one field so the PlanoContaComSaldo mapping names its table in one place.
        /// </summary>
        private static readonly string PlanoContaTabela = "PlanoContas";
        private static readonly int[] GroupMaskResultado = new int[] { Consts.PlanoContaReceita, Consts.PlanoContaDespesas, Consts.PlanoContaCusto };

        public MovimentoContabilRepositorio(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaConectada)
            : base(controleDeTransacao, empresaConectada)
        {
        }

        /// <summary>
        /// Runs the procedure with the full set of filters and keeps no result, so later reads must
        /// use the same computador and usuario to find these rows. The default account range is "1"
        /// to "99999999", passed as strings.
        /// </summary>
        public void AtualizarMovimentacao(string computador, int usuario, int estabelecimento, int matrizConsolidadora, DateTime dataInicial, DateTime dataFinal, bool somenteContasComMovimento, string contaInicio = "1", string contaFinal = "99999999")
        {
            var repositorio = DBTaxOne.CreateObject<sp0026_GetMovimentoContabil>();
            repositorio.Computador = computador;
            repositorio.Usuario = usuario;
            repositorio.Entidade = estabelecimento;
            repositorio.MatrizConsolidadora = matrizConsolidadora;
            repositorio.DataIni = dataInicial;
            repositorio.DataFin = dataFinal;
            repositorio.AccountIni = contaInicio;
            repositorio.AccountFin = contaFinal;
            // Always 0 here and in GetAll; neither method sets any other value for this filter.
            repositorio.filtrarPelaDataDocumento = 0;
            // The procedure parameter is an int, so true becomes 1 and false becomes 0.
            repositorio.SomenteContasComMovimento = somenteContasComMovimento ? 1 : 0;
            repositorio.Execute(false);
        }

        public int QuantideDeMovimentos(string computador, int usuario)
        {
            // Counts the rows for this user and computer pair without loading them.
            return ExecutarComTabela(db => db.Count(x => x.Usuario == usuario && x.Computador == computador));
        }

        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            // Hands the work to the internal method so the query methods below can apply the same
            // mapping to the schema of the connection they are given.
            DefinirExetururaInterna(fluentMappingBuilder);
        }

        internal void DefinirExetururaInterna(FluentMappingBuilder fluentMappingBuilder)
        {
            // Maps MovimentoContabil to MovContabil and spells out the column names TransID and
            // LineID, whose case differs from the property names.
            fluentMappingBuilder
               .Entity<MovimentoContabil>()
                   .HasTableName("MovContabil")
                   .Property(x => x.TransId).HasColumnName("TransID")
                   .Property(x => x.LineId).HasColumnName("LineID");

            // SaldoInicial, Credit and Debit are left out of the PlanoContas mapping because no
            // column holds them; the balance queries compute them and set them in their
            // projections.
            fluentMappingBuilder
                .Entity<PlanoContaComSaldo>()
                     .HasTableName(PlanoContaTabela)
                     .Ignore(x => x.SaldoInicial, -1)
                     .Ignore(x => x.Credit, -1)
                     .Ignore(x => x.Debit, -1);
        }

        public List<MovimentoContabil> ObterMovimentoPeriodo(string computador, int usuario, DateTime dataInicial, DateTime dataFinal)
        {
            // Both date bounds are inclusive, so movements dated on dataInicial or dataFinal are
            // returned.
            return ExecutarComTabela(
                db => db.Where(x =>
                        x.Computador == computador &&
                        x.Usuario == usuario &&
                        x.RefDate >= dataInicial &&
                        x.RefDate <= dataFinal).ToList());
        }

        /// <summary>
        /// Unlike AtualizarMovimentacao, this sets neither Computador nor Usuario before running
        /// the procedure, nor SomenteContasComMovimento.
        /// </summary>
        public List<MovimentoContabil> GetAll(int estabelecimento, int matrizConsolidadora, DateTime dataInicial, DateTime dataFinal, string contaInicio = "1", string contaFinal = "99999999")
        {
            var repositorio = DBTaxOne.CreateObject<sp0026_GetMovimentoContabil>();
            repositorio.Entidade = estabelecimento;
            repositorio.MatrizConsolidadora = matrizConsolidadora;
            repositorio.DataIni = dataInicial;
            repositorio.DataFin = dataFinal;
            repositorio.AccountIni = contaInicio;
            repositorio.AccountFin = contaFinal;
            repositorio.filtrarPelaDataDocumento = 0;

            repositorio.Execute(false);
            // Reads rows using the Usuario and Computador values the procedure object holds after
            // Execute, filtered also by estabelecimento unless it is 0.
            return GetByCurrentUser(repositorio.Usuario, estabelecimento, repositorio.Computador);
        }

        public List<PlanoContaComSaldo> ObterPlanoDeContaComSaldo(string computador, int usuario, DateTime refDateInicial, DateTime refDateFinal)
        {
            return Executar(db =>
            {
                // Applies the mapping to this connection so that GetTable resolves MovContabil,
                // PlanoContas and the ignored columns.
                DefinirExetururaInterna(db.MappingSchema.GetFluentMappingBuilder());

                var dataInicialNaData = refDateInicial;
                var computadorNaData = computador;
                var usuarioNaData = usuario;

                // Selects movements dated strictly before the period start; their net effect is
                // added to the stored prior balance to give the opening balance.
                var deveDevedora = (from m in db.GetTable<MovimentoContabil>()
                                    where
                                    m.Computador == computadorNaData &&
                                    m.Usuario == usuarioNaData &&
                                    m.RefDate < dataInicialNaData
                                    select m);

                var computadorSaldo = computador;
                var usuarioSaldo = usuario;
                // Keeps only PlanoContas rows with PosTable "Y" for this pair and collapses them
                // to one row per Account. SldAnterior is summed across duplicates, and the
                // smallest AccountName is taken. Each account is then left-joined to its earlier
                // movements, so accounts without movements are kept.
                var saldoInicial = (from planocontas in db.GetTable<PlanoContaComSaldo>()
                                    where planocontas.Computador == computadorSaldo &&
                                    planocontas.Usuario == usuarioSaldo &&
                                    planocontas.PosTable.Equals("Y")
                                    group planocontas by planocontas.Account into grp
                                    select new PlanoContaComSaldo
                                    {
                                        Account = grp.Key,
                                        AccountName = grp.Min(c => c.AccountName),
                                        SldAnterior = grp.Sum(plano => plano.SldAnterior),
                                    }).LeftJoin(deveDevedora, (conta, movimenot) => conta.Account == movimenot.Account, (saldo, contabil) => new { saldo, contabil });

                // Turns the joined rows back into one row per account. The nullable casts with ??
                // 0 make an account with no earlier movement, where the left join gives null, keep
                // its SldAnterior. Example: SldAnterior 100, earlier debits 30 and credits 10
                // gives SaldoInicial 100 + 30 - 10 = 120.
                var saldoAnterior = (from saldo in saldoInicial
                                     group saldo by new { saldo.saldo.Account, saldo.saldo.SldAnterior } into grp
                                     select new PlanoContaComSaldo
                                     {
                                         Account = grp.Key.Account,
                                         AccountName = grp.Min(c => c.saldo.AccountName),
                                         SaldoInicial = grp.Key.SldAnterior + (grp.Sum(c => (decimal?)c.contabil.Debit) ?? 0) - (grp.Sum(c => (decimal?)c.contabil.Credit) ?? 0)
                                     });

                var computadorDoPeriodo = computador;
                var usuarioDoPerido = usuario;
                // Selects movements inside the period, with both bounds inclusive, to total
                // against each opening balance.
                var developeDoPeriodo = (from m in db.GetTable<MovimentoContabil>()
                                         where m.Computador == computadorDoPeriodo &&
                                         m.Usuario == usuarioDoPerido &&
                                         m.RefDate >= refDateInicial &&
                                         m.RefDate <= refDateFinal

                                         select m);

                // Left-joins each account's opening balance to its period movements and regroups
                // by account and SaldoInicial, so each account yields one row. That row carries
                // the opening balance and the summed period Credit and Debit.
                var saldofinal = (from saldo in saldoAnterior.LeftJoin(developeDoPeriodo, (plano, movimento) => plano.Account == movimento.Account, (planoConta, movimento) => new { planoConta, movimento })
                                  group saldo by new { saldo.planoConta.Account, saldo.planoConta.SaldoInicial } into grp
                                  select new PlanoContaComSaldo
                                  {
                                      Account = grp.Key.Account,
                                      AccountName = grp.Min(c => c.planoConta.AccountName),
                                      SaldoInicial = grp.Key.SaldoInicial,
                                      Credit = grp.Sum(c => c.movimento.Credit),
                                      Debit = grp.Sum(c => c.movimento.Debit)
                                  });

                return saldofinal.ToList();
            });

        }

        /// <summary>
        /// Returns every PlanoContas row for the pair, with no PosTable filter and no grouping, so
        /// an account can appear more than once.
        /// </summary>
        public List<PlanoContaComSaldo> ObterPlanoDeConta(string computador, int usuario)
        {
            return Executar(db =>
            {
                DefinirExetururaInterna(db.MappingSchema.GetFluentMappingBuilder());

                return (from contas in db.GetTable<PlanoContaComSaldo>()
                        where contas.Computador == computador &&
                        contas.Usuario == usuario
                        select contas).ToList();
            });
        }

        public List<PlanoContaComValorDaConta> ObterValorDosPlanoDeContasDeResultado(string computador, int usuario, DateTime periodoDataInicial, DateTime periodoDataFinal)
        {
            return Executar(db =>
            {
                DefinirExetururaInterna(db.MappingSchema.GetFluentMappingBuilder());

                var computadorNaData = computador;
                var usuarioNaData = usuario;
                // Selects movements inside the period, both bounds inclusive, whose TransCode is
                // "ESP" or whose TransType is "-3".
                var movimentosDeEncerramento = (from m in db.GetTable<MovimentoContabil>()
                                                where m.Computador == computadorNaData &&
                                                m.Usuario == usuarioNaData &&
                                                m.RefDate >= periodoDataInicial &&
                                                m.RefDate <= periodoDataFinal &&
                                                (m.TransCode.Equals("ESP") || m.TransType.Equals("-3")
                                               )
                                                select m);

                var computadorSaldo = computador;
                var usuarioSaldo = usuario;
                // Limits accounts to PosTable "Y" with NatAccount "04" and groups them by Account.
                // Each account is then left-joined to the movements selected above. SldAnterior is
                // summed here but used only as a grouping key below, so it does not affect the
                // result.
                var saldoInicial = (from planocontas in db.GetTable<PlanoContaComSaldo>()
                                    where planocontas.Computador == computadorSaldo &&
                                    planocontas.Usuario == usuarioSaldo &&
                                    planocontas.PosTable.Equals("Y") &&
                                    planocontas.NatAccount.Equals("04")

                                    group planocontas by planocontas.Account into grp
                                    select new PlanoContaComSaldo
                                    {
                                        Account = grp.Key,
                                        SldAnterior = grp.Sum(plano => plano.SldAnterior),
                                    }).LeftJoin(movimentosDeEncerramento, (conta, movimenot) => conta.Account == movimenot.Account, (saldo, contabil) => new { saldo, contabil });

                // ValorDaConta is credits minus debits of the selected movements for each account.
                // Example: credits 500 and debits 200 give 300.
                var saldofinal = (from saldo in saldoInicial
                                  group saldo by new { saldo.saldo.Account, saldo.saldo.SldAnterior } into grp
                                  select new PlanoContaComValorDaConta
                                  {
                                      Account = grp.Key.Account,
                                      ValorDaConta = grp.Sum(c => c.contabil.Credit) - grp.Sum(c => c.contabil.Debit)
                                  });

                return saldofinal.ToList();
            });
        }

        public bool ExisteEncerramento(string computador, int usuario, DateTime periodoContabilDataInicial, DateTime periodoContabilDataFinal)
        {
            return Executar(db =>
            {
                DefinirExetururaInterna(db.MappingSchema.GetFluentMappingBuilder());

                var computadorDoMovimento = computador;
                var usuarioMovimento = usuario;
                // Left-joins every PlanoContas row for the pair to all of that pair's movements by
                // Account; the filters are applied afterwards in Any.
                var movimentoDeResultado = (from saldoResultado in db.GetTable<PlanoContaComSaldo>()
                                            where saldoResultado.Computador == computador &&
                                            saldoResultado.Usuario == usuario
                                            select saldoResultado).LeftJoin(db.GetTable<MovimentoContabil>().Where(x => x.Computador == computadorDoMovimento && x.Usuario == usuarioMovimento),
                                            (planoConta, movcontabil) => planoConta.Account == movcontabil.Account,
                                            (planoConta, movcontabil) => new { planoConta, movcontabil });

                // Returns true as soon as one joined row meets every condition. A plan row with no
                // matching movement has null movement columns, so it cannot meet the TransCode,
                // TransType or RefDate tests.
                return movimentoDeResultado.Any(t => (t.movcontabil.TransCode.Equals("ESP") || t.movcontabil.TransType.Equals("-3")) &&
                                                      t.planoConta.PosTable.Equals("Y") &&
                                                      t.planoConta.NatAccount.Equals("04") &&
                                                      t.movcontabil.RefDate >= periodoContabilDataInicial &&
                                                      t.movcontabil.RefDate <= periodoContabilDataFinal);

            });
        }

        /// <summary>
        /// Opens its own connection to the database named by BancoDeDadosDoAddon instead of going
        /// through Executar. The using block disposes it after the list has been loaded with
        /// ToList.
        /// </summary>
        private List<MovimentoContabil> GetByCurrentUser(int pUserId, int pEstabelecimento, string computador)
        {
            var filial = this.Resolve<IDbConnectionString>();
            var dataContext = this.Resolve<DataConnectionFactory>();

            using (var db = dataContext.Crie(filial.BancoDeDadosDoAddon))
            {
                RegLog.InfoFormat("Obter os movimentos gerados pela execução da procedure");

                // Maps only MovimentoContabil's TransID and LineID columns on this connection; the
                // table name is set on the query with TableName.
                db.MappingSchema.GetFluentMappingBuilder()
                  .Entity<MovimentoContabil>()
                       .Property(x => x.TransId).HasColumnName("TransID")
                       .Property(x => x.LineId).HasColumnName("LineID");

                var query = db.GetTable<MovimentoContabil>().TableName("MovContabil");

                // An estabelecimento of 0 returns the pair's rows for every Entidade; any other
                // value limits the rows to that Entidade.
                var list = pEstabelecimento == 0
                               ? query.Where(x => x.Computador == computador && x.Usuario == pUserId).ToList()
                               : query.Where(x => x.Computador == computador && x.Usuario == pUserId && x.Entidade == pEstabelecimento).ToList();

                // Logs how many rows were loaded.
                RegLog.InfoFormat("Conversão finalizada : Linhas [{0}]", list.Count);

                return list;
            }
        }
    }
}
