/*
 * Represents record 0206, which registers no fields, and whose Append writes nothing.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.Bloco0
{
    internal class Registro0206 : Registro
    {
        public Registro0206(IContribStore storeContrib)
            : base("0206")
        {
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
