/*
 * Registers five fields for an I020 record but never assigns them. Its Append has an empty body,
 * so an instance adds nothing to the output.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Dominio.SpedContabil;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI020 : Registro
    {
        private readonly Alpha REG_COD = new Alpha("REG_COD", 4);
        private readonly Numerico NUM_AD = new Numerico("NUM_AD", 1);
        private readonly Alpha CAMPO = new Alpha("CAMPO");
        private readonly Alpha DESCRIÇÃO = new Alpha("DESCRIÇÃO");
        private readonly Alpha TIPO = new Alpha("TIPO");

        /// <summary>
        /// Only field registration happens here; the store argument is not read.
        /// </summary>
        public RegistroI020(IContabilStore contabilStore) : base("I020")
        {
            AddFields();
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        private void AddFields()
        {
            this.AddField(REG_COD);
            this.AddField(NUM_AD);
            this.AddField(CAMPO);
            this.AddField(DESCRIÇÃO);
            this.AddField(TIPO);
        }
    }
}
