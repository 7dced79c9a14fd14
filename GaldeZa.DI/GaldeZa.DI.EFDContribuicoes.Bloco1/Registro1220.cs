/*
 * Defines register "1220" as four Numerico fields: three short ones built with the extra arguments
 * true, false and 0, and one of width 19. The constructor passes the code to Registro and
 * registers all four via AddiFields.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco1
{
    public class Registro1220 : Registro
    {
        private readonly Numerico _periodoApurCredito = new Numerico("PER_APU_CRED", 6, true, false, 0);
        private readonly Numerico _indOrigemCredito = new Numerico("ORIG_CRED", 2, true, false, 0);
        private readonly Numerico _codTipoCredito = new Numerico("COD_CRED", 3, true, false, 0);
        private readonly Numerico _valorCreditoADescontar = new Numerico("VL_CRED", 19, true);

        public Registro1220() : base("1220")
        {
            AddiFields();
        }
        /// <summary>
        /// Runs once per instance and adds the fields in the same order as their declarations.
        /// </summary>
        private void AddiFields()
        {
            AddField(_periodoApurCredito);
            AddField(_indOrigemCredito);
            AddField(_codTipoCredito);
            AddField(_valorCreditoADescontar);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
