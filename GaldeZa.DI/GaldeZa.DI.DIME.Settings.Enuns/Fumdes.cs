/*
 * Two enums, nested in separate classes, give named integer codes for record 36 options.
 */
namespace GaldeZa.DI.DIME.Settings.Enuns
{
    public class Fumdes
    {
        public enum Registro36QuadroFUMDES
        {
            NaoExigidoNaPortariaSEF = 0,
            DoisPorcentoDoICMSExonerado = 1
        }
    }

    public class FundoSocial
    {
        /// <summary>
        /// Every member has an explicit number, so reordering or inserting members keeps each
        /// existing code.
        /// </summary>
        public enum Registro36ValorSocial
        {
            NaoExigidoNaPortariaSEF143 = 0,
            IcmsExonerado = 1,
            BcIcmsFumdes = 2,
            BcIcmsFundosSocialFumdes = 3,
            IcmsExonerado2 = 4
        }
    }
}
