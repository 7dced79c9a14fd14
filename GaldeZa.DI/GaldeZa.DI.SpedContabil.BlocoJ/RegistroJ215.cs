/*
 * Holds one J215 accounting-fact line: the caller loads the four values through SetFields and then
 * calls Append, which writes a line from whatever values are currently set.
 */
namespace GaldeZa.DI.SpedContabil.BlocoJ
{
    public class RegistroJ215 : Sped.Registro
    {
        private readonly Sped.Campos.Alpha COD_HIST_FAT = new Sped.Campos.Alpha("COD_HIST_FAT", 255, false, false, null); //Campo não existe na Demostrativo DRE do governo
        private readonly Sped.Campos.Alpha DESC_FAT = new Sped.Campos.Alpha("DESC_FAT", 255, false, false, null); //Campo não existe na Demostrativo DRE do governo
        private readonly Sped.Campos.Numerico VL_FAT_CONT = new Sped.Campos.Numerico("VL_FAT_CONT", 19, true, false, 2);
        private readonly Sped.Campos.Alpha IND_DC_FAT = new Sped.Campos.Alpha("IND_DC_FAT", 1, false, false, null);

        public RegistroJ215()
            : base("J215")
        {
            AddFields();
        }

        /// <summary>
        /// Each call replaces all four values; RegistroJ210 reuses one instance and calls this
        /// before every Append.
        /// </summary>
        public void SetFields(string codhist, string descfat, decimal vlfato, string inddc)
        {
            COD_HIST_FAT.Value = codhist;
            DESC_FAT.Value = descfat;
            VL_FAT_CONT.Value = vlfato;
            IND_DC_FAT.Value = inddc;
        }

        /// <summary>
        /// The parent keys are ignored and nothing is fetched here.
        /// </summary>
        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLine(stringBuilder);
        }

        private void AddFields()
        {
            AddField(COD_HIST_FAT);
            AddField(DESC_FAT);
            AddField(VL_FAT_CONT);
            AddField(IND_DC_FAT);
        }
    }
}
