/*
 * Writes one 0410 monthly analytic trial-balance line for every row in the current period's
 * desIfRegistro0410 list. No flag or filter is checked, so each row produces a line. Field objects
 * are created once, registered in column order, then refilled for every row before AppendLine
 * joins them. Line numbers come from the counter kept in the shared IDesIfStore, which other
 * records also advance.
 */
using System.Collections.Generic;
using GaldeZa.DI.Comum.BLL;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DES_IF.Layout.Registos
{
    /// <summary>
    /// Instances are built by BlocoDesIf for the accounting-statement module and run as children of
    /// the 0000 record.
    /// </summary>
    public class Registro0410_Balancete_Analitico_Mensal : RegistroDesIf, IRegistroMovimentoDesIf
    {
        private readonly IDesIfStore _desIfStore;

        private readonly Alpha numeroLinha = new Alpha("Número sequencial que identifica a linha do arquivo", 8);
        private readonly Alpha reg = new Alpha("Texto fixo contendo 0410", 4);
        private readonly Alpha Cod_Depe = new Alpha("Código Identidicador Serviço ou Produto", 15);
        private readonly Alpha Ano_mes_Cmpe = new Alpha("Mês e ano de Competência", 6);
        private readonly Alpha Conta = new Alpha("Código PGCC.", 30);
        private readonly Alpha Des_Mista = new Alpha("Desdobramento de Conta Mista", 2);
        /// <summary>
        /// The four money columns share one shape: width 16 with two decimal places.
        /// </summary>
        private readonly NumericoRegistroDesIf Sald_Inic = new NumericoRegistroDesIf("Valor do saldo inicial", 16, true, true, 2);
        private readonly NumericoRegistroDesIf Valr_Debt = new NumericoRegistroDesIf("Valor Débito", 16, true, true, 2);
        private readonly NumericoRegistroDesIf Valr_Cred = new NumericoRegistroDesIf("Valor Crédito", 16, true, true, 2);
        private readonly NumericoRegistroDesIf Sald_Final = new NumericoRegistroDesIf("Valor do saldo Final", 16, true, true, 2);
        private readonly Alpha Conta_Supe = new Alpha("Código da Conta hierárquica", 30);
        /// <summary>
        /// The COSIF code is numeric with zero decimal places, unlike the two-decimal money
        /// columns.
        /// </summary>
        private readonly NumericoRegistroDesIf Conta_COSIF = new NumericoRegistroDesIf("Código da Conta COSIF", 8, true, true, 0);

        public Registro0410_Balancete_Analitico_Mensal(IDesIfStore DmedStore)
        {
            _desIfStore = DmedStore;

            AddFields();
        }

        /// <summary>
        /// The order of these calls is the column order of the written line, because AppendLine
        /// walks Campos in insertion order.
        /// </summary>
        private void AddFields()
        {

            AddField(numeroLinha);
            AddField(reg);
            AddField(Cod_Depe);
            AddField(Ano_mes_Cmpe);
            AddField(Conta);
            AddField(Des_Mista);
            AddField(Sald_Inic);
            AddField(Valr_Debt);
            AddField(Valr_Cred);
            AddField(Sald_Final);
            AddField(Conta_Supe);
            AddField(Conta_COSIF);

        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var movimentos = _desIfStore.DesIfPeriodo.desIfRegistro0410;

            reg.Value = "0410";
            foreach (var movimento in movimentos)
            {
                // The shared counter is advanced before it is read, so this line gets the number
                // after the last line any record wrote.
                _desIfStore.NumeroDaLinha++;

                numeroLinha.Value = _desIfStore.NumeroDaLinha;
                Cod_Depe.Value = movimento.Cod_Depe;
                Ano_mes_Cmpe.Value = movimento.Ano_mes_Cmpe;
                Conta.Value = movimento.Conta;
                Des_Mista.Value = movimento.Des_Mista;
                Sald_Inic.Value = movimento.Sald_Inic;
                Valr_Debt.Value = movimento.Valr_Debt;
                Valr_Cred.Value = movimento.Valr_Cred;
                Sald_Final.Value = movimento.Sald_Final;
                Conta_Supe.Value = movimento.Conta_Supe;
                Conta_COSIF.Value = movimento.Conta_COSIF;


                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// The list argument is not read here; the lines come from the store's current period.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<DesIfPeriodo> movimentos)
        {
            Append(stringBuilder);
        }
    }
}
