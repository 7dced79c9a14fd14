namespace GaldeZa.DI.SpedContabil.BlocoJ
{
    /// <summary>
    /// Declares COD_HIST_FAT and DESC_FAT under code J200. Append writes no line for this record.
    /// </summary>
    public class RegistroJ200 : Sped.Registro
    {
        private readonly Sped.Campos.Alpha COD_HIST_FAT = new Sped.Campos.Alpha("COD_HIST_FAT", 255, false, false, null); //Campo não existe na Demostrativo DRE do governo
        private readonly Sped.Campos.Alpha DESC_FAT = new Sped.Campos.Alpha("DESC_FAT", 255, false, false, null); //Campo não existe na Demostrativo DRE do governo

        public RegistroJ200(IContabilStore contabilStore)
            : base("J200")
        {
            AddFields();
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        private void AddFields()
        {
            // Fields are added in declaration order, the same as the first two fields of J215.
            this.AddField<Sped.Campos.Alpha>(COD_HIST_FAT);
            this.AddField<Sped.Campos.Alpha>(DESC_FAT);
        }
    }
}
