/*
 * Defines register "1502" as three Numerico fields of width 19, each built with only a name and
 * width. The constructor passes the code to Registro and then registers the three fields through
 * AddiFields in declaration order.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco1
{
    public class Registro1502 : Registro
    {
        private readonly Numerico _parcelaCreditoCofinsReceitaTrib = new Numerico("VL_CRED_COFINS_TRIB_MI", 19);
        private readonly Numerico _parcelaCreditoCofinsReceitaNaoTrib = new Numerico("VL_CRED_COFINS_NT_MI", 19);
        private readonly Numerico _parcelaCreditoCofinsReceitaExport = new Numerico("VL_CRED_COFINS_ EXP", 19);

        public Registro1502() : base("1502")
        {
            AddiFields();
        }
        private void AddiFields()
        {
            AddField(_parcelaCreditoCofinsReceitaTrib);
            AddField(_parcelaCreditoCofinsReceitaNaoTrib);
            AddField(_parcelaCreditoCofinsReceitaExport);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
