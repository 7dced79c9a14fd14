using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros
{
    /// <summary>Registro tipo 01 da DAC (Alagoas): o endereço de correio eletrônico do estabelecimento declarante; sem e-mail cadastrado, não sai.</summary>
    public class Tipo01_Endereco_De_Correio_Eletronico : RegistroDac
    {
        private readonly AlphaDac _email = new AlphaDac("EMAIL", 100);

        public Tipo01_Endereco_De_Correio_Eletronico(IParametroDac parametroDac) : base("01")
        {
            ParametroDac = parametroDac;
            AddField(_email);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var email = ParametroDac.Estabelecimento.Email;
            if (string.IsNullOrWhiteSpace(email))
                return;

            _email.Value = email.Trim();
            AppendLine(stringBuilder);
        }
    }
}
