/*
 * Describes record 0180 as three fields registered in a fixed order: a numeric code of size 2 and
 * two numeric dates for the start and end of a relation. The constructor registers them, and
 * Append has an empty body, so it writes nothing to the builder.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedContabil.Bloco0
{
    public class Registro0180 : Registro
    {
        private readonly Numerico COD_REL = new Numerico("COD_REL", 2, true);
        private readonly NumericoData DT_INI_REL = new NumericoData("DT_INI_REL");
        private readonly NumericoData DT_FIN_REL = new NumericoData("DT_FIN_REL");

        public Registro0180(IContabilStore contabilStore) : base("0180") => AddFields();

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        private void AddFields()
        {
            AddField(COD_REL);
            AddField(DT_INI_REL);
            AddField(DT_FIN_REL);
        }
    }
}
