/*
 * Writes C140 invoice lines for model 01 documents and, after each line, runs the child records
 * given to the constructor with that document's installments. Movements are grouped per document
 * together with serial, entity, payment method code and issuer indicator. For each group the
 * entity is loaded to get its company database, and the document is read with its installments. A
 * line is written only when the installment total is positive. Child records then receive the
 * installment list, once per written C140 line and in list order.
 */
using System.Linq;
using System.Collections.Generic;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Extencoes;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Helpers;
using Obberel.DI.Data;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    /// <summary>
    /// Fatura.
    /// </summary>
    public class RegistroC140 : Registro, IRegistroMovimentoFilho
    {
        #region Fields
        private readonly IFiscalStore _fiscalStore;
        private readonly List<IRegistroFilho> _registrosFilhos;
        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT", 1, true, false, 0);
        private readonly Alpha _tipoTitulo = new Alpha("IND_TIT", 2, false, true);
        private readonly Alpha _numTitulo = new Alpha("NUM_TIT", 255, false, true);
        private readonly Alpha _descTitulo = new Alpha("DESC_TIT", 255, false, true);
        private readonly Numerico _qtdeParcelas = new Numerico("QTD_PARC", 2, true, false, 0);
        private readonly Numerico _valorTotalTitulos = new Numerico("VL_TIT", 18, true, false, 2);

        /// <summary>
        /// Only documents whose model is in this set reach the loop in Append.
        /// </summary>
        private static readonly string[] ModelosRegistroC140 = { "01" };
        #endregion

        #region Constructor
        public RegistroC140(IFiscalStore fiscalStore, List<IRegistroFilho> registrosFilhos)
            : base("C140")
        {
            _fiscalStore = fiscalStore;
            _registrosFilhos = registrosFilhos;
            // Children are also added to the inherited Registros collection, besides being kept in
            // _registrosFilhos for the explicit calls made after each line.
            registrosFilhos.ForEach(c => Registros.Add((IRegistro)c));
            AddFields();
        }
        #endregion

        #region Methods
        private void AddFields()
        {
            AddField(_indicadorEmitente);
            AddField(_tipoTitulo);
            AddField(_descTitulo);
            AddField(_numTitulo);
            AddField(_qtdeParcelas);
            AddField(_valorTotalTitulos);
        }

        /// <summary>
        /// The key-based overload writes nothing; all output comes from the movement-list overload.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) { }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Because Serial, Entidade, IndicadorTitulo and IndicadorEmitente are part of the key,
            // a document whose items differ in any of them yields more than one group and so more
            // than one line.
            foreach (var mov in movimentos.SomenteModelos(ModelosRegistroC140)
                     .GroupBy(c => new { c.ObjType, c.DocEntry, c.Serial, c.Entidade, c.IndicadorTitulo, c.IndicadorEmitente }))
            {
                var vEntidade = DBGaldeZa.GetByKey<Entidade>(mov.Key.Entidade);
                var document = B1Helper.GetDocument(mov.Key.DocEntry, (eDocumentObjectType)mov.Key.ObjType, vEntidade.CompanyDb);
                document.FillInstallments();
                // Installments are filtered by DocEntry again, so only this document's
                // installments count toward VL_TIT and QTD_PARC.
                var installments = document.Installments.Where(c => c.DocEntry == mov.Key.DocEntry).ToList();
                _valorTotalTitulos.Value = installments.Sum(c => c.InsTotal);

                // A zero or negative total skips both the line and the child records for this
                // group.
                if ((decimal)_valorTotalTitulos.Value <= 0)
                    continue;

                var paymentMethod = _fiscalStore.PaymentMethods.SingleOrDefault(v => v.PayMethCod == mov.Key.IndicadorTitulo);
                // An unknown payment method code falls back to a new PaymentMethod, so the switch
                // still runs on whatever BankTransf that object starts with.
                if (paymentMethod == null)
                    paymentMethod = new Obberel.DI.B1.PaymentMethods.PaymentMethod();

                _indicadorEmitente.Value = mov.Key.IndicadorEmitente;
                // Sim maps to 01, Nao to 00 and any other value to 99. Only 99 fills DESC_TIT with
                // Carteira; the other types leave it empty.
                switch (paymentMethod.BankTransf)
                {
                    case Obberel.DI.B1.PaymentMethods.eBankTransf.Sim:
                        _tipoTitulo.Value = "01";
                        break;
                    case Obberel.DI.B1.PaymentMethods.eBankTransf.Nao:
                        _tipoTitulo.Value = "00";
                        break;
                    default:
                        _tipoTitulo.Value = "99";
                        break;
                }

                _descTitulo.Value = _tipoTitulo.Value == "99" ? "Carteira" : string.Empty;
                _numTitulo.Value = mov.Key.Serial;
                // For example, three installments of 100 give QTD_PARC 3 and VL_TIT 300.
                _qtdeParcelas.Value = installments.Count;
                AppendLine(stringBuilder);

                foreach (var registroFilho in _registrosFilhos)
                {
                    registroFilho.Append(stringBuilder, installments);
                }
            }
        }
        #endregion
    }
}
