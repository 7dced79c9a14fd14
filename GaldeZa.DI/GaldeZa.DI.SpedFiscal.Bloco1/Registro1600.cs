/*
 * Builds record 1600 lines from card movements. Each movement is joined to its card record, the
 * rows are grouped by the card's CardCode, and one line is written per code with two sums of
 * CreditSum. Field values live in the shared field objects and are overwritten before each
 * AppendLine.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1600 : Registro
    {
        #region Propriedades

        private readonly IFiscalStore _fiscalStore;

        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, false);

        private readonly Numerico _totalCredito = new Numerico("TOT_CREDITO", 18, false, false, 2);
        private readonly Numerico _totalDebito = new Numerico("TOT_DEBITO", 18, false, false, 2);

        #endregion

        public Registro1600(IFiscalStore fiscalStore) : base("1600")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoParticipante);
            AddField(_totalCredito);
            AddField(_totalDebito);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // This is an inner join: a movement whose CreditCard matches no CreditCardId is
            // dropped, and a code with no movements gets no line.
            var resultGrpCard = (from mc in _fiscalStore.MovimentoCartao
                                 join cc in _fiscalStore.CartaoCredito on mc.CreditCard equals cc.CreditCardId
                                 select new
                                 {
                                     cc.CardCode,
                                     mc.CreditSum,
                                     cc.ModalidadeId
                                 }).GroupBy(card => new { card.CardCode });

            foreach (var grpCard in resultGrpCard)
            {
                _codigoParticipante.Value = grpCard.Key.CardCode;

                // Only ModalidadeId 2 feeds the credit total and only 1 feeds the debit total;
                // other values count in neither. Example: rows (2, 100), (1, 30), (2, 50) give 150
                // and 30, and a side with no matching row sums to zero.
                _totalCredito.Value = grpCard.Where(c => c.ModalidadeId == 2).Sum(c => c.CreditSum);
                _totalDebito.Value = grpCard.Where(c => c.ModalidadeId == 1).Sum(c => c.CreditSum);

                AppendLine(stringBuilder);
            }
        }
    }
}
