/*
 * Declares the C160 transported volumes record under its code, with field definitions for the
 * participant code, the vehicle plate and its state, the volume count, and the gross and net
 * weights with two decimals.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    /// <summary>
    /// Volumes Transportados.
    /// </summary>
    public class RegistroC160 : Registro, IRegistroEstabelecimento
    {
        #region Fields
        /// <summary>
        /// The participant code is alphanumeric with a length of 60, and the plate has a length of
        /// 7.
        /// </summary>
        private readonly Alpha _codigo = new Alpha("COD_PART", 60, false, true);
        private readonly Alpha _placa = new Alpha("VEIC_ID", 7, false, false);
        private readonly Numerico _qtdeVolume = new Numerico("QTD_VOL", 1, true, false, 0);
        private readonly Numerico _pesoBruto = new Numerico("PESO_BRT", 1, true, false, 2);
        private readonly Numerico _pesoLiq = new Numerico("PESO_LIQ", 1, true, false, 2);
        private readonly Alpha _ufPlaca = new Alpha("UF_ID", 2, false, false);
        #endregion

        #region Constructor
        public RegistroC160()
            : base("C160")
        {
        }
        #endregion
    }
}
