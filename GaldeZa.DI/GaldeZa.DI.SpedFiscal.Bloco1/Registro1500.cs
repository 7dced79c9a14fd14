/*
 * Declares the field definitions of record "1500" from IND_OPER through COD_GRUPO_TENSAO, each
 * built with its layout name and size. The constructor only hands the record code to the base
 * Registro. The Append override has an empty body, so calling it writes nothing to the
 * IStringBuilder.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1500:Registro
    {
        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER",1,true);
        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT",1,true);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART",60,false,true);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD",2,false,true);
        /// <summary>
        /// COD_SIT uses NumericoCodigoIdentificacao instead of Numerico, the same type Registro1510
        /// uses for CST_ICMS and CFOP.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT",2,true);
        private readonly Alpha _serie = new Alpha("SER", 4);
        private readonly Alpha _sub = new Alpha("SUB", 3);
        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 9, true);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        /// <summary>
        /// DT_E_S passes false to NumericoData where DT_DOC passes true.
        /// </summary>
        private readonly NumericoData _dataEntradaOuSaida = new NumericoData("DT_E_S", false);
        /// <summary>
        /// Every value field from VL_DOC to VL_COFINS, all except the text field COD_INF, is
        /// declared with the same arguments: 18, false, false, 2.
        /// </summary>
        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 18,false,false,2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 18, false, false, 2);
        private readonly Numerico _valorFornecido = new Numerico("VL_FORN", 18, false, false, 2);
        private readonly Numerico _valorServicoNaoTrib = new Numerico("VL_SERV_NT", 18, false, false, 2);
        private readonly Numerico _valorTerceiros = new Numerico("VL_TERC", 18, false, false, 2);
        private readonly Numerico _valorAcessorias = new Numerico("VL_DA", 18, false, false, 2);
        private readonly Numerico _baseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false, false, 2);
        private readonly Numerico _baseIcmsSt = new Numerico("VL_BC_ICMS_ST", 18, false, false, 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 18, false, false, 2);
        private readonly Alpha _codInfoComplementar = new Alpha("COD_INF", 6);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 18, false, false, 2);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 18, false, false, 2);
        /// <summary>
        /// TP_LIGACAO is a one-digit Numerico with the same true flag as IND_OPER and IND_EMIT,
        /// while COD_GRUPO_TENSAO is two-character text.
        /// </summary>
        private readonly Numerico _codTipoLigacao = new Numerico("TP_LIGACAO", 1,true);
        private readonly Alpha _codGrupoTensao = new Alpha("COD_GRUPO_TENSAO", 2);
        public Registro1500():base("1500")
        {
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
