/*
 * Writes record 20, holding one detail's secondary IPTU number as an 11-digit, zero-padded field.
 */
using GaldeZa.DI.DAI.GeracaoDeArquivo.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAI.GeracaoDeArquivo
{
    public class DaiRegistroIptuSecundario : RegistrosDai, IRegistrosMovimentoDai, IRegistroDaiSp
    {
        private readonly NumericoDaiSp _numeroIptuSecundario = new NumericoDaiSp("NUMERO_IPTU", 11);

        public DaiRegistroIptuSecundario() : base("20")
        {
            AddField(_numeroIptuSecundario);
        }

        public override void Append(IStringBuilder stringBuilder, DaiSpDetalhe daiSpDetalhe = null)
        {
            // Called without a detail, as from the header's movement loop, it writes nothing.
            if (daiSpDetalhe == null)
            {
                return;
            }

            _numeroIptuSecundario.Value = daiSpDetalhe.NumeroIptuSecundario;

            AppendLine(stringBuilder);
        }
    }
}
