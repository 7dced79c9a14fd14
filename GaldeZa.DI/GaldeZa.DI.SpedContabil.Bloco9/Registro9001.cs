/*
 * Opens block 9 by writing its own indicator line, then has the wrapped register write its lines.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedContabil;

namespace GaldeZa.DI.SpedContabil.Bloco9
{
    public class Registro9001 : RegistroAbertura
    {
        private readonly IRegistro registro;

        public Registro9001(IRegistro registro) : base("9001")
        {
            this.registro = registro;

            // AddRecord registers the wrapped register with the base class; the field keeps it for
            // Append.
            this.AddRecord(registro);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The indicator is fixed at ComDados, whatever the wrapped register goes on to write.
            AppendLineIndicadorMovimento(stringBuilder, (int) IndicadorMovimento.ComDados);
            registro.Append(stringBuilder);
        }
    }
}
