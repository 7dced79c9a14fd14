/*
 * Flat result row for one statement account. It carries COSIF identity, hierarchy fields, the
 * three amount components with their computed Amount, the period, the SAP account and the display
 * order.
 */
using System;

namespace GaldeZa.DI.BACEN.Repositorio
{
    public class MovimentoDemonstrativoResult
    {
        public int PlanoContasCosifPadraoId { get; set; }
        public string ContaCosif { get; set; }
        public string DescricaoConta { get; set; }
        public int Nivel { get; set; }
        public string ContaPai { get; set; }
        public int? ContaPaiId { get; set; }
        public decimal Amount00 { get; set; }
        public decimal Amount01 { get; set; }
        public decimal Amount02 { get; set; }
        public decimal Amount { get; set; }
        public string DocType { get; set; }
        public string Reversal { get; set; }
        public bool EhContaSintetica { get; set; }
        public string NatAccount { get; set; }
        public string AccountSAP { get; set; }

        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }

        public int? VisOrder { get; set; }
        public string Notes { get; set; }

        /// <summary>
        /// Stores the result in Amount instead of returning it, using the same rule as the
        /// hierarchy node: (Amount00 + Amount01) - Amount02, negated only for Reversal "Y". For
        /// example, 50 + 0 - 80 gives -30, which becomes 30 when reversed.
        /// </summary>
        public void CalcularAmount()
        {
            decimal valorBase;

            if (DocType == "B")
            {
                valorBase = (Amount00 + Amount01) - Amount02;
            }
            else
            {
                valorBase = (Amount00 + Amount01) - Amount02;
            }

            if (Reversal == "Y")
            {
                Amount = valorBase * -1;
            }
            else
            {
                Amount = valorBase;
            }
        }
    }
}
