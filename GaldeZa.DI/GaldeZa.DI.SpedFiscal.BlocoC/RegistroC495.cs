/*
 * Declares the field objects of a C495 record, but the constructor only sets the record code and
 * never calls AddField. Append has an empty body, so calling it leaves the builder unchanged
 * whatever keys are passed.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC495 : Registro
    {
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false, false, 2);
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60);
        /// <summary>
        /// QTD here is declared with 1 as its second argument, unlike the QTD fields of C425 and
        /// C470, which use 18 and an extra argument of 3.
        /// </summary>
        private readonly Numerico _qtde = new Numerico("QTD", 1, true);
        private readonly Numerico _qtdeCancelado = new Numerico("QTD_CANC", 1, true);
        private readonly Alpha _unidade = new Alpha("UNID", 6);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 18, false, false, 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 18, false, false, 2);
        private readonly Numerico _valorCancelados = new Numerico("VL_CANC", 18, false, false, 2);
        private readonly Numerico _valorAcumulado = new Numerico("VL_ACMO", 18, false, false, 2);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false, false, 2);
        private readonly Numerico _valorSaidasIcmsIsentas = new Numerico("VL_ISEN", 18, false, false, 2);
        private readonly Numerico _valorSaidasSemIcms = new Numerico("VL_NT", 18, false, false, 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 18, false, false, 2);

        /// <summary>
        /// No AddField call is made, so none of the fields above belong to this record's field
        /// list.
        /// </summary>
        public RegistroC495() :
            base("C495")
        {
        }

        /// <summary>
        /// The chaveRegistroSuperior keys are not read, and nothing is appended.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
