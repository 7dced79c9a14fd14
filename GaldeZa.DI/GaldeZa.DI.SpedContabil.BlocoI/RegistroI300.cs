/*
 * Writes daily balance lines. For every day of each accounting period, it asks the store for
 * account balances of that single day. When the day has debits, it writes an I300 line with the
 * date, followed by one I310 line per account with movement, through a reused child RegistroI310.
 * The general, summarized and auxiliary-ledger forms write nothing.
 */
namespace GaldeZa.DI.SpedContabil.BlocoI
{
    using System.Linq;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;
    using GaldeZa.Tipos;

    public class RegistroI300 : Registro
    {
        private RegistroI310 _registroI310;
        private readonly IContabilStore _contabilStore;

        private readonly NumericoData DT_BCTE = new NumericoData("DT_BCTE", true);

        public RegistroI300(IContabilStore contabilStore)
            : base("I300")
        {
            _contabilStore = contabilStore;
            AddRecords();
            AddFields();
        }

        private void AddRecords()
        {
            _registroI310 = new RegistroI310(_contabilStore);
            AddRecord(_registroI310);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            if (_contabilStore.FormaDaEscrituracaoContabil == (int)FormaDaEscrituracaoContabilEnum.LivroGeral)
                return;

            if (_contabilStore.FormaDaEscrituracaoContabil == (int)FormaDaEscrituracaoContabilEnum.LivroEscrituacaoResumida)
                return;

            if (_contabilStore.FormaDaEscrituracaoContabil == (int)FormaDaEscrituracaoContabilEnum.LivroRazaoAuxiliar)
                return;

            foreach (var periodoContabil in _contabilStore.PeriodosContabeis)
            {
                // Inclusive day count: a period from the 1st to the 31st gives 30 + 1 = 31
                // iterations.
                var periodo = (periodoContabil.DataFinal - periodoContabil.DataInicial).TotalDays + 1;
                var dataAnterior = periodoContabil.DataInicial;

                for (int i = 0; i < periodo; i++)
                {
                    DT_BCTE.Value = dataAnterior;

                    // The store is queried with the current day before dataAnterior advances, so
                    // the increment below does not change this day's result.
                    var planoDeContas = _contabilStore.PlanoDeContasComSaldo(dataAnterior, dataAnterior).OrderBy(c => c.Account);

                    dataAnterior = dataAnterior.AddDays(1);

                    // A day whose total debit is zero writes neither the I300 line nor any account
                    // line.
                    if (planoDeContas.Sum(c => c.Debit).Equals(0))
                    {
                        if (planoDeContas.Sum(c => c.Debit).Equals(0))
                        {
                            continue;
                        }
                    }

                    AppendLine(stringBuilder);

                    foreach (var item in planoDeContas)
                    {
                        // Accounts with neither debit nor credit that day are skipped. The cost
                        // center is passed empty.
                        if (item.Debit.Equals(0) && item.Credit.Equals(0))
                            continue;

                        _registroI310.SetFields(
                            item.Account,
                            string.Empty,
                            item.Debit,
                            item.Credit);

                        _registroI310.Append(stringBuilder);
                    }
                }
            }
        }

        private void AddFields()
        {
            AddField(DT_BCTE);
        }
    }
}
