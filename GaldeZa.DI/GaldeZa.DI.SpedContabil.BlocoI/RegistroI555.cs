/*
 * Defines the I555 layout with one field, RZ_CONT_TOT; its Append writes nothing, so calling it
 * leaves the builder unchanged.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedContabil;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI555 : Registro
    {
        private readonly Alpha RZ_CONT_TOT = new Alpha("RZ_CONT_TOT", 255);

        public RegistroI555(IContabilStore contabilStore) : base("I555")
        {
            AddFields();
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        private void AddFields()
        {
            AddField(RZ_CONT_TOT);
        }
    }
}
