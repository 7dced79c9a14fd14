/*
 * For each accounting period where ExisteEncerramento is true, writes an I350 line dated at the
 * period end. It then has the child RegistroI355 write lines for the span since the previous such
 * period. Nothing is written for the auxiliary-ledger form, or when ParametroSpedContabil.IDDre is
 * 0.
 */
namespace GaldeZa.DI.SpedContabil.BlocoI
{
    using System;

    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;

    public class RegistroI350 : Registro
    {
        private RegistroI355 _registroI355;
        private readonly IContabilStore _contabilStore;

        private readonly NumericoData DT_RES = new NumericoData("DT_RES", true);

        public RegistroI350(IContabilStore contabilStore)
            : base("I350")
        {
            _contabilStore = contabilStore;
            AddRecords();
            AddFields();
        }

        private void AddRecords()
        {
            _registroI355 = new RegistroI355(_contabilStore);
            AddRecord(_registroI355);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            if (_contabilStore.FormaDaEscrituracaoContabil == (int)FormaDaEscrituracaoContabilEnum.LivroRazaoAuxiliar)
                return;

            if (_contabilStore.ParametroSpedContabil.IDDre == 0)
                return;

            // Span start moves to the day after each qualifying period, so periods in between fold
            // into the next span. Example: a store start of 1 Jan with qualifying periods ending
            // 31 Mar and 30 Jun gives spans 1 Jan–31 Mar and 1 Apr–30 Jun.
            DateTime dataInicial = _contabilStore.DataInicial;


            foreach (var periodoContabil in _contabilStore.PeriodosContabeis)
            {
                if (_contabilStore.ExisteEncerramento(periodoContabil))
                {
                    DateTime dataEncerramento = periodoContabil.DataFinal;

                    DT_RES.Value = dataEncerramento;

                    AppendLine(stringBuilder);

                    AddRegistros(dataInicial, periodoContabil.DataFinal, stringBuilder);

                    dataInicial = periodoContabil.DataFinal.AddDays(1);
                }
            }
        }

        /// <summary>
        /// The span must be set before Append, since the child writes for the span last given.
        /// </summary>
        private void AddRegistros(DateTime dataInicial, DateTime dataFinal, IStringBuilder stringBuilder)
        {
            _registroI355.SetPeriode(new PeriodoContabil(dataInicial, dataFinal));
            _registroI355.Append(stringBuilder);
        }

        private void AddFields()
        {
            AddField(DT_RES);
        }
    }
}
