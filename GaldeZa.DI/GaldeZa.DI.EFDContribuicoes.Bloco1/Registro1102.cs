using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco1
{
    /// <summary>
    /// Holds the three PIS credit fields. Their values are set by the parent record, so this class
    /// writes nothing on its own.
    /// </summary>
    public class Registro1102 : Registro, IRegistroMovimentoFilho
    {
        // PIS
        private readonly Numerico _parcelaCreditoPisReceitaTrib = new Numerico("VL_CRED_PIS_TRIB_MI", 19);
        private readonly Numerico _parcelaCreditoPisReceitaNaoTrib = new Numerico("VL_CRED_PIS_NT_MI", 19);
        private readonly Numerico _parcelaCreditoPisReceitaExport = new Numerico("VL_CRED_PIS_ EXP", 19);

        public Registro1102()
            : base("1102")
        {
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_parcelaCreditoPisReceitaTrib);
            AddField(_parcelaCreditoPisReceitaNaoTrib);
            AddField(_parcelaCreditoPisReceitaExport);
        }

        /// <summary>
        /// Left empty on purpose. Both Append overloads rely on the parent record to write this
        /// line.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Campo é gerado através do registro pai, pois somente ele conhece as regras que vai ser gerado o valor do campo.
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Campo é gerado através do registro pai, pois somente ele conhece as regras que vai ser gerado o valor do campo.
        }
    }
}
