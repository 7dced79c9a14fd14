/*
 * Declares the I151 record with a single alphanumeric field, ASSIN_DIG, limited to 255 and
 * registered with the base Registro through AddFields when the record is constructed.
 */
using GaldeZa.DI.Sped;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI151 : Registro
    {
        private readonly Campos.Alpha ASSIN_DIG = new Campos.Alpha("ASSIN_DIG", 255);

        public RegistroI151(IContabilStore contabilStore) : base("I151")
        {
            AddFields();
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        private void AddFields()
        {
            AddField(ASSIN_DIG);
        }
    }
}
