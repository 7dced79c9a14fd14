/*
 * Declares the field definitions of record "1510", one per item column from NUM_ITEM through
 * COD_CTA, using the same field types as Registro1500. The constructor passes only the record code
 * to the base Registro, and the Append override has an empty body, so Append emits nothing.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1510:Registro
    {
        private readonly Numerico _numeroItem = new Numerico("NUM_ITEM",3,true);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM",60);
        private readonly Numerico _codigoClassificacao = new Numerico("COD_CLASS",4,true);
        /// <summary>
        /// QTD passes 3 as its last argument, where the value fields pass 2.
        /// </summary>
        private readonly Numerico _qtde = new Numerico("QTD",18,false,false,3);
        private readonly Alpha _unidade = new Alpha("UNID",6);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM",18,false,false,2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC",18, false, false, 2);
        private readonly NumericoCodigoIdentificacao _cstIcms = new NumericoCodigoIdentificacao("CST_ICMS",3,true);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP",4,true);
        private readonly Numerico _baseIcms = new Numerico("VL_BC_ICMS",18,false,false,2);
        /// <summary>
        /// ALIQ_ICMS is declared with size 6, while ALIQ_ST uses 18.
        /// </summary>
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false, false, 2);
        /// <summary>
        /// This field is output under the name VL_BC_ICMS_ST; the name VL_ICMS_ST belongs to
        /// _icmsSt.
        /// </summary>
        private readonly Numerico _valorIcmsSt = new Numerico("VL_BC_ICMS_ST", 18, false, false, 2);
        private readonly Numerico _alqSt = new Numerico("ALIQ_ST", 18, false, false, 2);
        private readonly Numerico _icmsSt = new Numerico("VL_ICMS_ST", 18, false, false, 2);
        private readonly Alpha _tipoReceita = new Alpha("IND_REC",1);
        /// <summary>
        /// Same COD_PART name as in Registro1500, but built with the two-argument Alpha
        /// constructor.
        /// </summary>
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART",60);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 18, false, false, 2);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 18, false, false, 2);
        private readonly Alpha _contaContabil = new Alpha("COD_CTA",30);

        public Registro1510():base("1510")
        {
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
