/*
 * Defines the field layout of record 1011: references to the document, participant and item, the
 * operation date and value, then four groups of CST, base, rate and amount for PIS, COFINS,
 * suspended PIS and suspended COFINS, and finally the account, cost center and description fields.
 * The constructor registers all 25 fields in the same sequence as they are declared. Registro1001
 * creates one instance with the shared store and attaches it as the only child of 1010.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco1
{
    // REGISTRO_LINHA_SISTEMA - 1011
    public class Registro1011 : Registro, IRegistroFilho
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// The Alpha fields below pass the field name, a size (4 here, 90 for the document key, 60
        /// for participant and item) and a flag.
        /// </summary>
        private readonly Alpha _REG_REF = new Alpha("REG_REF", 4, false);
        private readonly Alpha _CHAVE_DOC = new Alpha("CHAVE_DOC", 90, false);
        private readonly Alpha _COD_PART = new Alpha("COD_PART", 60, false);
        private readonly Alpha _COD_ITEM = new Alpha("COD_ITEM", 60, false);
        /// <summary>
        /// Operation date, created with its flag set to true like the CST fields, unlike the value
        /// fields, which use false.
        /// </summary>
        private readonly NumericoData _DT_OPER = new NumericoData("DT_OPER", true);
        private readonly Numerico _VL_OPER = new Numerico("VL_OPER", 19, false, false);
        
        #region Campos PIS

        /// <summary>
        /// Two-digit CST code; each tax group below opens with one of these, followed by base, rate
        /// and amount.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _CST_PIS = new NumericoCodigoIdentificacao("CST_PIS", 2,true);
        private readonly Numerico _VL_BC_PIS = new Numerico("VL_BC_PIS", 19, false, false);
        /// <summary>
        /// Only the rate fields pass a fifth argument, 4, and use size 8 instead of the 19 used by
        /// base and amount values.
        /// </summary>
        private readonly Numerico _ALIQ_PIS = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _VL_PIS = new Numerico("VL_PIS", 19, false, false);

        #endregion
        
        #region Campos COFINS

        private readonly NumericoCodigoIdentificacao _CST_COFINS = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Numerico _VL_BC_COFINS = new Numerico("VL_BC_COFINS", 19, false, false);
        private readonly Numerico _ALIQ_COFINS = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _VL_COFINS = new Numerico("VL_COFINS", 19, false, false);

        #endregion

        #region Campos SUSPENSÃO PIS

        private readonly NumericoCodigoIdentificacao _CST_PIS_SUSP = new NumericoCodigoIdentificacao("CST_PIS_SUSP", 2, true);
        private readonly Numerico _VL_BC_PIS_SUSP = new Numerico("VL_BC_PIS_SUSP", 19, false, false);
        private readonly Numerico _ALIQ_PIS_SUSP = new Numerico("ALIQ_PIS_SUSP", 8, false, false, 4);
        private readonly Numerico _VL_PIS_SUSP = new Numerico("VL_PIS_SUSP", 19, false, false);

        #endregion
        
        #region Campos SUSPENSÃO COFINS

        private readonly NumericoCodigoIdentificacao _CST_COFINS_SUSP = new NumericoCodigoIdentificacao("CST_COFINS_SUSP", 2, true);
        private readonly Numerico _VL_BC_COFINS_SUSP = new Numerico("VL_BC_COFINS_SUSP", 19, false, false);
        private readonly Numerico _ALIQ_COFINS_SUSP = new Numerico("ALIQ_COFINS_SUSP", 8, false, false, 4);
        private readonly Numerico _VL_COFINS_SUSP = new Numerico("VL_COFINS_SUSP", 19, false, false);

        #endregion
        
        
        /// <summary>
        /// These last three Alpha fields pass a fourth argument, false, which the earlier Alpha
        /// fields do not.
        /// </summary>
        private readonly Alpha _COD_CTA = new Alpha("COD_CTA", 255, false, false);
        private readonly Alpha _COD_CCUS = new Alpha("COD_CCUS", 255, false, false);
        private readonly Alpha _DESC_DOC_OPER = new Alpha("DESC_DOC_OPER", 100, false, false);



        public Registro1011(IContribStore storeContrib) : base("1011")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        /// <summary>
        /// The AddField calls follow the declaration order, ending with COD_CTA, COD_CCUS and
        /// DESC_DOC_OPER; a new field must be registered at its place in this sequence to keep the
        /// layout aligned.
        /// </summary>
        private void AddFields()
        {
            AddField(_REG_REF);
            AddField(_CHAVE_DOC);
            AddField(_COD_PART);
            AddField(_COD_ITEM);
            AddField(_DT_OPER);
            AddField(_VL_OPER);
            AddField(_CST_PIS);
            AddField(_VL_BC_PIS);
            AddField(_ALIQ_PIS);
            AddField(_VL_PIS);
            AddField(_CST_COFINS);
            AddField(_VL_BC_COFINS);
            AddField(_ALIQ_COFINS);
            AddField(_VL_COFINS);
            AddField(_CST_PIS_SUSP);
            AddField(_VL_BC_PIS_SUSP);
            AddField(_ALIQ_PIS_SUSP);
            AddField(_VL_PIS_SUSP);
            AddField(_CST_COFINS_SUSP);
            AddField(_VL_BC_COFINS_SUSP);
            AddField(_ALIQ_COFINS_SUSP);
            AddField(_VL_COFINS_SUSP);
            AddField(_COD_CTA);
            AddField(_COD_CCUS);
            AddField(_DESC_DOC_OPER);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
           
        }
    }
}
