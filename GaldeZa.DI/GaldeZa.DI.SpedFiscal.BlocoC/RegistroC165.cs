/*
 * Declares the C165 transport operations record under its code, with field definitions for the
 * participant, the vehicle plate and its state, the SEFAZ authorization code, the pass number, the
 * time, the temperature, the volume count, the gross and net weights, and the driver's name and
 * CPF.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    /// <summary>
    /// Operações de Transporte.
    /// </summary>
    public class RegistroC165 : Registro, IRegistroMovimentoFilho
    {
        #region Fields
        private readonly Alpha _codigo = new Alpha("COD_PART", 60, false, true);
        private readonly Alpha _placa = new Alpha("VEIC_ID", 7, false, false);
        private readonly Alpha _codAutSefaz = new Alpha("COD_AUT", 255, false, false);
        private readonly Alpha _numPasse = new Alpha("NR_PASSE", 255, false, false);
        /// <summary>
        /// HORA uses the time field type rather than a plain number.
        /// </summary>
        private readonly NumericoHora _hora = new NumericoHora("HORA");
        private readonly Numerico _temperatura = new Numerico("TEMPER", 1, true, false, 0);
        private readonly Numerico _qtdeVolume = new Numerico("QTD_VOL", 1, true, false, 0);
        private readonly Numerico _pesoBruto = new Numerico("PESO_BRT", 1, true, false, 2);
        private readonly Numerico _pesoLiq = new Numerico("PESO_LIQ", 1, true, false, 2);
        private readonly Alpha _nomeMotorista = new Alpha("NOME", 60, false, false);
        /// <summary>
        /// The driver's CPF uses the identification-code numeric type with a length of 11, like the
        /// CPF fields of C115.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _cpf = new NumericoCodigoIdentificacao("CPF", 11, true);
        private readonly Alpha _ufPlaca = new Alpha("UF_ID", 2, false, false);
        #endregion

        #region Constructor
        /// <summary>
        /// The constructor passes only the record code to the base class.
        /// </summary>
        public RegistroC165()
            : base("C165")
        {
        }
        #endregion
    }
}
