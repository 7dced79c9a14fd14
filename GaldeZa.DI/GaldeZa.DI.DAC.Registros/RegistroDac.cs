using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros
{
    /// <summary>
    /// Registro da DAC (Alagoas): linha posicional, o tipo do registro e os campos em seguida, sem delimitador;
    /// cada campo (AlphaDac, NumericoDac, ...) já sai no seu tamanho.
    /// </summary>
    public abstract class RegistroDac : Registro
    {
        protected RegistroDac(string registro) : base(registro)
        {
            NotIncludeLineDelimiter = true;
        }

        public IParametroDac ParametroDac { get; set; }

        protected override void ApendField(ref IStringBuilder stringBuilder, ref ICampo campo, bool noIncludeDelimiter)
        {
            stringBuilder.Append(campo.ToString());
        }
    }
}
