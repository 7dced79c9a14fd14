/*
 * Declares the D160 parent record for cargo dispatch. It holds the dispatch number, sender and
 * recipient CNPJ/CPF with their state registrations, and origin and destination municipality
 * codes. Child records are attached through the RegistroFilhos list.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD160 : Registro, IRegistroMovimentoPai
    {
        private readonly Alpha _numDespacho = new Alpha("DESPACHO", 255, false, false);

        /// <summary>
        /// Sender and recipient tax ids take 14 digits in NumericoCodigoIdentificacao.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _cnpjRemetente =
            new NumericoCodigoIdentificacao("CNPJ_CPF_REM", 14, true);

        /// <summary>
        /// State registrations are free-text Alpha of up to 14 characters here, unlike the numeric
        /// ones in D161.
        /// </summary>
        private readonly Alpha _ieRemetente = new Alpha("IE_REM", 14, false);

        private readonly NumericoCodigoIdentificacao _codigoMunicipioOrig =
            new NumericoCodigoIdentificacao("COD_MUN_ORIG", 7, true);

        private readonly NumericoCodigoIdentificacao _cnpjDestino =
            new NumericoCodigoIdentificacao("CNPJ_CPF_DEST", 14, true);

        private readonly Alpha _ieDestino = new Alpha("IE_DEST", 14, false);

        private readonly NumericoCodigoIdentificacao _codigoMunicipioDest =
            new NumericoCodigoIdentificacao("COD_MUN_DEST", 7, true);

        public RegistroD160() : base("D160")
        {
        }

        /// <summary>
        /// Null until assigned from outside.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
