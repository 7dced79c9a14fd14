/*
 * Declares the D161 child record, which implements IRegistroMovimentoFilho rather than the parent
 * interface. It holds the cargo type and, for both the pickup and the delivery point, a CNPJ/CPF,
 * a state registration and a municipality code. There is no list of children.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD161 : Registro, IRegistroMovimentoFilho
    {
        /// <summary>
        /// Single-digit cargo type with zero decimals.
        /// </summary>
        private readonly Numerico _tipoTransporte = new Numerico("IND_CARGA", 1, true, false, 0);

        private readonly NumericoCodigoIdentificacao _cnpjColeta =
            new NumericoCodigoIdentificacao("CNPJ_CPF_COL", 14, true);

        /// <summary>
        /// State registrations are declared as NumericoCodigoIdentificacao of 14 digits, whereas
        /// D160 stores them as Alpha.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _ieColeta = new NumericoCodigoIdentificacao("IE_COL", 14, true);

        private readonly NumericoCodigoIdentificacao _codMunicipioColeta =
            new NumericoCodigoIdentificacao("COD_MUN_COL", 7, true);

        private readonly NumericoCodigoIdentificacao _cnpjEntrega =
            new NumericoCodigoIdentificacao("CNPJ_CPF_ENTG", 14, true);

        private readonly NumericoCodigoIdentificacao _ieEntrega =
            new NumericoCodigoIdentificacao("IE_ENTG", 14, true);

        /// <summary>
        /// Delivery municipality code, 7 digits like the pickup code above.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _docMunicipioEntrega =
            new NumericoCodigoIdentificacao("COD_MUN_ENTG", 7, true);


        public RegistroD161() : base("D161")
        {
        }
    }
}
