using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    /// <summary>
    /// Endereço Específico do Local de Coleta. Este registro será apresentado pelo
    /// contribuinte em que na nota fiscal conste local de coleta diferente do endereço
    /// do remetente, conforme previsto no RICMS/SP.
    /// </summary>
    public class RegistroC115 : Registro, IRegistroMovimentoFilho
    {
        #region Fields
        /// <summary>
        /// IND_CARGA is a single digit with no decimals. The collection fields (CNPJ_COL, CPF_COL,
        /// COD_MUN_COL) and the delivery fields (_ENTG) are identification codes of 14, 11 and 7
        /// digits. The IE fields are free text of up to 14 characters.
        /// </summary>
        private readonly Numerico _indCarga = new Numerico("IND_CARGA", 1, true, false, 0);
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ_COL", 14, true);
        private readonly Alpha _ie = new Alpha("IE_COL", 14, false, false);
        private readonly NumericoCodigoIdentificacao _cpf = new NumericoCodigoIdentificacao("CPF_COL", 11, true);
        private readonly NumericoCodigoIdentificacao _codigoMunicipio = new NumericoCodigoIdentificacao("COD_MUN_COL", 7, true);
        private readonly NumericoCodigoIdentificacao _cnpjEn = new NumericoCodigoIdentificacao("CNPJ_ENTG", 14, true);
        private readonly Alpha _ieEn = new Alpha("IE_ENTG", 14, false, false);
        private readonly NumericoCodigoIdentificacao _cpfEn = new NumericoCodigoIdentificacao("CPF_ENTG", 11, true);
        private readonly NumericoCodigoIdentificacao _codigoMunicipioEn = new NumericoCodigoIdentificacao("COD_MUN_ENTG", 7, true);
        #endregion

        #region Constructor
        public RegistroC115()
            : base("C115")
        {
        }
        #endregion
    }
}
