/*
 * A Registro subclass that passes the given string to the base constructor and whose Append writes
 * nothing to the builder.
 */
namespace GaldeZa.DI.Sped
{
    public class RegistroNaoImplementando : Registro
    {
        public RegistroNaoImplementando(string registro) : base(registro)
        {
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
