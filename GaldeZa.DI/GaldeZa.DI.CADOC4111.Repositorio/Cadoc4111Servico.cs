/*
 * Builds and maintains the daily accounting balances (SaldosContabeisDiarios) of a Cadoc4111
 * record, for a whole period, for a single day, or from spreadsheet rows. The whole-period path
 * clears all balances, loads entries through the plan-of-accounts repository, totals them per day
 * and account, then pads each day of the range with zero rows for accounts that had no movement.
 * The single-day path drops only that day's balances for the record's remittance type, runs the
 * balance stored procedure for that day and keeps rows whose COSIF account is in the record's
 * COSIF plan. The COSIF plan array is instance state, loaded just before the single-day rows are
 * built and read while filtering them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.CADOC4111.Dominio;
using GaldeZa.DI.CADOC4111.Dominio.Interfaces;
using GaldeZa.DI.Excel;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Dominio;
using GaldeZa.Dominio.FonteDeDadosFiscais.CADOC4111;
using GaldeZa.Dominio.Sbo.PlanoDeContas;
using TaxOne.Ecf.UI;
using TaxOne.Tipos;
using SaldoContabilDiario = GaldeZa.DI.CADOC4111.Dominio.SaldoContabilDiario;
using SaldoContabilDiarioFiscal = GaldeZa.Dominio.FonteDeDadosFiscais.CADOC4111.SaldoContabilDiario;

namespace GaldeZa.DI.CADOC4111.Repositorio
{
    public class Cadoc4111Servico : ICadoc4111Servico
    {
        /// <summary>
        /// Repository resolved once in the constructor and used by the whole-period path for the
        /// entries and for the accounts without movement.
        /// </summary>
        private readonly ITodosPlanoDeContasCadoc4111 _todosPlanoDeContasCadoc4111;
        /// <summary>
        /// Loaded by AlimentarArrayDePlanosContasCosif on every single-day run and read by
        /// ContaPossuiContaCosifMapeada, so it must be filled before any single-day rows are
        /// filtered.
        /// </summary>
        private PlanoContasCosif[] _planosContasCosif;
        /// <summary>
        /// Leading digits of COSIF codes whose balance has its sign flipped in
        /// ObterValorContaCosif.
        /// </summary>
        private char[] _inicioContasCosifParaTrocarSInalValor = new[] { '4', '5', '6', '7', '8', '9' };

        public Cadoc4111Servico()
        {
            _todosPlanoDeContasCadoc4111 = this.Resolve<TaxOne.Infra.FonteDeDadosFiscais.CADOC4111.TodosPlanoDeContasCadoc4111>();
        }

        public Cadoc4111[] ObterPor(int entidadeId)
        {
            // Newest period first, ordered by DataFinal descending.
            return DBTaxOne.GetAll<Cadoc4111>(entidadeId, Cadoc4111.FieldsName.EntidadeId)
                    .OrderByDescending(c => c.DataFinal)
                    .ToArray();
        }

        public void SalvarCadoc4111(Cadoc4111 cadoc4111)
        {
            // The record is saved first; its state, lines and daily balance flags are adjusted
            // only after the save call returns.
            DBTaxOne.Save(cadoc4111);

            cadoc4111.StateRecord = Obberel.DI.eState.Notmal;
            cadoc4111.PreencherLinhas();
            // After saving, each daily balance in the list is flagged with eState.Remove.
            cadoc4111.SaldosContabeisDiarios.ForEach(c => c.StateRecord = Obberel.DI.eState.Remove);
        }

        public void DefinirMovimentacoesContabeis(Cadoc4111 cadoc4111)
        {
            DefinirSaldosContabeisDiarios(cadoc4111);
        }

        public void DefinirMovimentacoesContabeis(Cadoc4111 cadoc4111, DateTime diaDaMovimentacao)
        {
            DefinirSaldosContabeisDiarios(cadoc4111, diaDaMovimentacao);
            // Only the single-day path sorts the whole list by COSIF code, including balances of
            // other days kept by RemoverSaldosAnteriores; the whole-period overload leaves them in
            // insertion order.
            cadoc4111.SaldosContabeisDiarios = cadoc4111.SaldosContabeisDiarios.OrderBy(x => x.CodigoContaCosif).ToList();
        }

        public void ImportarArquivoExcel(string diretorioArquivo, Cadoc4111 cadoc4111, DateTime dataDoNo)
        {
            ImportadorDeExcel importadorExcel = new ImportadorDeExcel();
            // Each returned DataTable is one sheet; all sheets are appended to the record's
            // existing balances without removing any.
            var leituraExcel = importadorExcel.LeituraDeArquivoExcel(diretorioArquivo, false);
            AlimentarSaldosContabeisConformeArquivoExcel(leituraExcel, cadoc4111, dataDoNo);
        }

        private void AlimentarSaldosContabeisConformeArquivoExcel(List<DataTable> registrosDoExcel, Cadoc4111 cadoc4111, DateTime dataDoNo)
        {
            List<SaldoContabilDiario> saldos = new List<SaldoContabilDiario>();
            foreach (DataTable planilha in registrosDoExcel)
            {
                saldos.AddRange(ObterRegistrosApartirDoExcel(planilha, cadoc4111, dataDoNo));
            }
            cadoc4111.SaldosContabeisDiarios.AddRange(saldos);
        }

        private IEnumerable<SaldoContabilDiario> ObterRegistrosApartirDoExcel(DataTable registroExcel, Cadoc4111 cadoc4111, DateTime dataDoNo)
        {
            List<SaldoContabilDiario> movimentacoes = new List<SaldoContabilDiario>();
            foreach (DataRow linha in registroExcel.Rows)
            {
                SaldoContabilDiario saldoContabilDiario = DBTaxOne.CreateObject<SaldoContabilDiario>();
                // A sheet without the account code column contributes no rows at all.
                if (linha.Table.Columns.Contains(SaldoContabilDiario.FieldsDescription.CodigoContaContabil))
                {
                    var conta = linha.ObterValorString(SaldoContabilDiario.FieldsDescription.CodigoContaContabil);
                    // Rows with a null or empty account code are skipped.
                    if (conta == string.Empty || conta == null) continue;

                    var ordem = linha.ObterValorString(SaldoContabilDiario.FieldsDescription.Ordem);
                    // An empty order cell becomes 0 instead of failing the conversion.
                    int ordemRegistro = string.IsNullOrEmpty(ordem) ? 0 : ordem.To<int>();

                    saldoContabilDiario.Ordem = ordemRegistro;
                    saldoContabilDiario.CodigoContaContabil = linha.ObterValorString(SaldoContabilDiario.FieldsDescription.CodigoContaContabil);
                    saldoContabilDiario.DescricaoContaContabil = linha.ObterValorString(SaldoContabilDiario.FieldsDescription.DescricaoContaContabil);
                    saldoContabilDiario.CodigoContaCosif = linha.ObterValorString(SaldoContabilDiario.FieldsDescription.CodigoContaCosif);
                    // If the text does not parse as a decimal under the current culture,
                    // valorTotal stays 0; the result is then rounded to two places, so 12.346
                    // becomes 12.35.
                    decimal.TryParse(linha.Field<string>(SaldoContabilDiario.FieldsDescription.ValorTotalConta), out decimal valorTotal);
                    saldoContabilDiario.ValorTotalConta = Math.Round(valorTotal, 2);
                    saldoContabilDiario.TipoConta = linha.ObterValorString(SaldoContabilDiario.FieldsDescription.TipoConta);
                    saldoContabilDiario.TipoRemessa = linha.ObterObjectParaString(SaldoContabilDiario.FieldsDescription.TipoRemessa);
                    saldoContabilDiario.Cadoc4111Id = cadoc4111.Id;
                    // Every imported row is stamped with the day passed in, not with a date read
                    // from the sheet.
                    saldoContabilDiario.DataLanc = dataDoNo;

                    movimentacoes.Add(saldoContabilDiario);
                }
            }
            return movimentacoes;
        }

        private void DefinirSaldosContabeisDiarios(Cadoc4111 cadoc4111)
        {
            // Every existing balance is removed before rebuilding, so this path always replaces
            // the whole period.
            RemoverSaldosAnteriores(cadoc4111);
            var parametrosPlanoContasCosif = new ParametrosPlanoDeContasCosif
            {
                EntidadeId = cadoc4111.EntidadeId,
                DBTaxOne = new DBTaxOne().DataBaseName,
                DataInicial = cadoc4111.DataInicial,
                DataFinal = cadoc4111.DataFinal,
                PlanoContasCosifPeriodoId = cadoc4111.PlanoCosif.To<int>()
            };
            var planosContasCadoc4111 = _todosPlanoDeContasCadoc4111.ObterTodosOsPlanosDeContasCadoc4111(parametrosPlanoContasCosif);
            DefinirSaldosContabeis(cadoc4111, planosContasCadoc4111);
            // Must run after DefinirSaldosContabeis, because the padding checks which account and
            // day pairs already exist.
            AdicionaSaldosSemMovimentacao(cadoc4111);
        }

        private void DefinirSaldosContabeisDiarios(Cadoc4111 cadoc4111, DateTime diaDaMovimentacao)
        {
            // Cleared first so that running the same day again does not duplicate rows.
            RemoverSaldosAnteriores(cadoc4111, diaDaMovimentacao);

            string query = ObterConsulta(cadoc4111, diaDaMovimentacao);
            var dataTable = Obberel.DI.Connection.Instance.SqlServerQuery(query);
            // Loads the COSIF plan that ContaPossuiContaCosifMapeada reads inside the next call;
            // moving this after it would filter against a stale or null array.
            AlimentarArrayDePlanosContasCosif(cadoc4111);
            DefinirSaldosContabeis(cadoc4111, dataTable, diaDaMovimentacao);
        }

        private void RemoverSaldosAnteriores(Cadoc4111 cadoc4111)
        {
            cadoc4111.SaldosContabeisDiarios.ForEach(c => c.Remove());
            cadoc4111.SaldosContabeisDiarios = new List<SaldoContabilDiario>();
        }

        private void RemoverSaldosAnteriores(Cadoc4111 cadoc4111, DateTime diaDaMovimentacao)
        {
            // Remove() is called on the matching items before they are dropped from the list;
            // balances of other days, or of the same day with another remittance type, stay.
            cadoc4111.SaldosContabeisDiarios
                .Where(saldo => saldo.DataLanc == diaDaMovimentacao && saldo.TipoRemessa == cadoc4111.TipoRemessa)
                .ToList().ForEach(c => c.Remove());
            cadoc4111.SaldosContabeisDiarios = cadoc4111.SaldosContabeisDiarios
                .Where(saldo => !(saldo.DataLanc == diaDaMovimentacao && saldo.TipoRemessa == cadoc4111.TipoRemessa))
                .ToList();
        }

        private string ObterConsulta(Cadoc4111 cadoc4111, DateTime diaDaMovimentacao)
        {
            var cn = Obberel.DI.Connection.Instance;
            var user = Obberel.DI.B1.Helpers.B1Helper.GetUser(Obberel.DI.Connection.Instance.ConnectionParameter.UserName, cn.ConnectionParameter.CompanyDb);

            if (Obberel.DI.Connection.Instance.IsHana)
            {
                // The HANA branch uses CALL with parenthesized arguments and passes the text
                // through ConvertSql; the SQL Server branch uses EXEC after setting the date
                // format to year-month-day.
                return (@$"

                    call [Sp_Balancete]
                        (
		                    '{"BACEN-CADOC4111"}',
		                     {user.InternalK},
		                     {cadoc4111.EntidadeId},
		                    0,
		                    '{diaDaMovimentacao:yyyy-MM-dd}',
		                    '{diaDaMovimentacao:yyyy-MM-dd}',
		                    'P',
                            0,
                            0,
	                        null ,
	                        null,
	                        null,
	                        null,
	                        null,
                            10,      
                            '1',
	                        '99999999999999999999'
                    )
                ").ConvertSql();
            }

            return (@$"

                    set dateformat YMD;

                    EXEC	[Sp_Balancete]
		                    '{"BACEN-CADOC4111"}',
		                    {user.InternalK},
		                    {cadoc4111.EntidadeId},
		                    0,
		                    '{diaDaMovimentacao:yyyy-MM-dd}',
		                    '{diaDaMovimentacao:yyyy-MM-dd}',
		                    'P',
                            0,
                            0,
	                        null ,
	                        null,
	                        null,
	                        null,
	                        null,
                            10,      
                            '1',
	                        '99999999999999999999'
                ");
        }

        private void AlimentarArrayDePlanosContasCosif(Cadoc4111 cadoc4111)
        {
            _planosContasCosif = ObterPlanosContasCosif(cadoc4111);
        }

        private void DefinirSaldosContabeis(Cadoc4111 cadoc4111, DataTable dataTable, DateTime diaMovimentacao)
        {
            int ordem = 1;
            // Rows whose ContaCOSIF is not in the loaded plan are skipped without consuming an
            // order number, so ordem stays consecutive over the kept rows.
            foreach (DataRow registro in dataTable.Rows.AsParallel())
            {
                SaldoContabilDiario saldoContabilDiario = DBTaxOne.CreateObject<SaldoContabilDiario>();
                var contaCosif = registro.Field<string>("ContaCOSIF");
                if (ContaPossuiContaCosifMapeada(contaCosif, cadoc4111))
                {
                    saldoContabilDiario.Ordem = ordem;
                    saldoContabilDiario.CodigoContaContabil = registro.Field<string>("Account");
                    saldoContabilDiario.DescricaoContaContabil = registro.Field<string>("AccountName");
                    var tipo = registro.Field<string>("Postable");
                    // Postable "N" is stored as "S", any other value as "A".
                    saldoContabilDiario.TipoConta = tipo.Equals("N") ? "S" : "A";
                    saldoContabilDiario.CodigoContaCosif = contaCosif;
                    // Amount00 plus Amount01 minus Amount02, for example 100 + 30 - 20 = 110,
                    // before the COSIF sign rule.
                    var amount = ((registro.Field<decimal>("Amount00") + registro.Field<decimal>("Amount01")) - registro.Field<decimal>("Amount02"));
                    saldoContabilDiario.ValorTotalConta = ObterValorContaCosif(amount, saldoContabilDiario.CodigoContaCosif);

                    saldoContabilDiario.DataLanc = diaMovimentacao;
                    saldoContabilDiario.TipoRemessa = cadoc4111.TipoRemessa;

                    cadoc4111.SaldosContabeisDiarios.Add(saldoContabilDiario);
                    ordem++;
                }
            }
        }

        private bool ContaPossuiContaCosifMapeada(string valorCampoContaCosif, Cadoc4111 cadoc4111)
        {
            // Both sides pass through NoSimbols, so codes that differ only in symbols still match;
            // the plan's ContaContabil is compared with the row's ContaCOSIF.
            return _planosContasCosif.Select(x => x.ContaContabil.NoSimbols()).Contains(valorCampoContaCosif.NoSimbols());
        }

        private decimal ObterValorContaCosif(decimal valor, string codigoContaCosif)
        {
            char primeiroValor;

            // An empty code falls back to '0', which is not in the flip list, so the value is
            // returned unchanged.
            if (codigoContaCosif.Length > 0)
                primeiroValor = codigoContaCosif[0];
            else
                primeiroValor = '0';

            // A code starting with 4 through 9 flips the sign, so 110 becomes -110; a code
            // starting with 1 keeps 110.
            if (_inicioContasCosifParaTrocarSInalValor.Contains(primeiroValor))
            {
                return valor * decimal.MinusOne;
            }
            return valor;
        }

        private PlanoContasCosif[] ObterPlanosContasCosif(Cadoc4111 cadoc4111)
        {
            PlanoContasCosif planoContasCosif = DBTaxOne.CreateObject<PlanoContasCosif>();

            var query = new Obberel.DI.TableQuery(planoContasCosif, false);
            // Only COSIF plan rows whose period id equals the record's PlanoCosif are loaded.
            query.Where.Add(new Obberel.DI.QueryParam(planoContasCosif.Collumns[PlanoContasCosif.FieldsName.PlanoContasCosifPeriodoId], cadoc4111.PlanoCosif.To<int>()));

            return planoContasCosif.FillCollection<PlanoContasCosif>(query).ToArray();
        }

        private void DefinirSaldosContabeis(Cadoc4111 cadoc4111, IEnumerable<SaldoContabilDiarioFiscal> planosContas)
        {
            int ordem = 1;

            // Entries are grouped by day, then by account, so each account gets one balance row
            // per day; ordem restarts at 1 for each day.
            var dataLanc = planosContas.GroupBy(x => x.DataLanc);
            foreach (var data in dataLanc)
            {
                ordem = 1;
                var contasContabeis = data.GroupBy(x => x.CodigoContaContabil);
                foreach (var planoConta in contasContabeis)
                {
                    var tipoConta = ObterTipoConta(planoConta);
                    SaldoContabilDiario saldoContabilDiario = DBTaxOne.CreateObject<SaldoContabilDiario>();
                    saldoContabilDiario.Ordem = ordem;
                    saldoContabilDiario.CodigoContaContabil = planoConta.Key;
                    // Description and COSIF code come from the first entry of the account group; a
                    // missing description becomes an empty string. TipoRemessa is not set on this
                    // path.
                    saldoContabilDiario.DescricaoContaContabil = planoConta.Select(x => x.DescricaoContaContabil).FirstOrDefault() ?? string.Empty;
                    saldoContabilDiario.TipoConta = tipoConta;
                    saldoContabilDiario.CodigoContaCosif = planoConta.FirstOrDefault()?.CodigoContaCosif;
                    saldoContabilDiario.ValorTotalConta = ObterValorTotal(planoConta, cadoc4111.UnidadeMedida);

                    saldoContabilDiario.DataLanc = data.Key;

                    cadoc4111.SaldosContabeisDiarios.Add(saldoContabilDiario);
                    ordem++;
                }
            }
        }

        private decimal ObterValorTotal(IGrouping<string, SaldoContabilDiarioFiscal> planoConta, decimal unidadeMedida)
        {
            bool utilizarUnidadeMedida = false;
            // A zero unit of measure means no scaling: the total is divided by 1 instead of by
            // zero.
            if (unidadeMedida == decimal.Zero)
            {
                utilizarUnidadeMedida = true;
            }

            decimal contaValorTotal;
            // When no entry carries a type, the plain sum is used; otherwise debits minus credits,
            // ignoring entries with other types.
            if (planoConta.All(x => x.TipoConta == null))
            {
                contaValorTotal = planoConta.Sum(x => x.ValorTotal);
            }
            else
            {
                var valorContaCredito = planoConta.Where(x => x.TipoConta == "C").Sum(x => x.ValorTotal);
                var valorContTotalDebito = planoConta.Where(x => x.TipoConta == "D").Sum(x => x.ValorTotal);
                contaValorTotal = valorContTotalDebito - valorContaCredito;
            }

            // Example: debits 500 and credits 200 give 300; with unit 1000 the stored value is
            // 0.3, with unit 0 it stays 300.
            return contaValorTotal / (utilizarUnidadeMedida ? decimal.One : unidadeMedida);
        }

        private string ObterTipoConta(IGrouping<string, SaldoContabilDiarioFiscal> planoConta)
        {
            // Any entry at levels 1 to 4 makes the account "T" regardless of its debit and credit
            // types.
            if (planoConta.Any(p => p.Levels >= 1 && p.Levels <= 4))
            {
                return "T";
            }

            var tiposContas = planoConta.Select(x => x.TipoConta).Distinct().ToArray();
            // A single distinct type is returned as is, which can be null when every entry lacks a
            // type.
            if (tiposContas.Length == 1)
            {
                return tiposContas[0];
            }

            var contaValorCredito = planoConta.Where(x => x.TipoConta == "C").Sum(x => x.ValorTotal);
            var contTotalDebito = planoConta.Where(x => x.TipoConta == "D").Sum(x => x.ValorTotal);
            // With mixed types, larger credits give "C"; equal totals fall through to "D".
            if (contaValorCredito > contTotalDebito) return "C";

            return "D";
        }

        private void AdicionaSaldosSemMovimentacao(Cadoc4111 cadoc4111)
        {
            int ordem = 1;
            // Days ignores any time part; a span of 2 days gives Range(1, 3), mapped to
            // DataInicial plus 0, 1 and 2 days, so both ends are included.
            var numeroDeDiasParaGerarSaldoContabilDiario = (cadoc4111.DataFinal - cadoc4111.DataInicial);
            var diasMovimentacoes = Enumerable
                .Range(ordem, numeroDeDiasParaGerarSaldoContabilDiario.Days + 1)
                .Select(day => cadoc4111.DataInicial.AddDays(day - 1))
                .ToArray();
            var planos = _todosPlanoDeContasCadoc4111.ObterSaldosSemMovimentacao(cadoc4111.PlanoCosif.To<int>(), new DBTaxOne().DataBaseName);
            foreach (var data in diasMovimentacoes)
            {
                ordem = 1;

                if (cadoc4111.SaldosContabeisDiarios.Any(x => x.DataLanc.Equals(data)))
                {
                    // New rows continue after the day's highest order; if that day already ends at
                    // 7, the first padded row gets 8.
                    ordem = cadoc4111.SaldosContabeisDiarios.Where(x => x.DataLanc.Equals(data)).Max(x => x.Ordem) + 1;
                }

                foreach (var saldo in planos)
                {
                    // Only accounts with no row yet for that day get a zero-valued row with an
                    // empty account type.
                    if (!cadoc4111.SaldosContabeisDiarios.Any(x => x.CodigoContaContabil == saldo.AcctCode && x.DataLanc == data))
                    {
                        SaldoContabilDiario saldoContabilDiario = DBTaxOne.CreateObject<SaldoContabilDiario>();
                        saldoContabilDiario.Ordem = ordem;
                        saldoContabilDiario.CodigoContaContabil = saldo.AcctCode;
                        saldoContabilDiario.DescricaoContaContabil = saldo.AcctName;
                        saldoContabilDiario.TipoConta = "";
                        saldoContabilDiario.CodigoContaCosif = saldo.U_TX_ContaCOSIF;
                        saldoContabilDiario.ValorTotalConta = decimal.Zero;
                        saldoContabilDiario.DataLanc = data;
                        cadoc4111.SaldosContabeisDiarios.Add(saldoContabilDiario);
                        ordem++;
                    }
                }
            }
        }
    }
}
