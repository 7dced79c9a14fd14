/*
 * Holds the account, cost center, debit and credit of one daily balance line. The caller sets them
 * with SetFields, then calls Append to write the line, and reuses the instance for each account.
 */
namespace GaldeZa.DI.SpedContabil.BlocoI
{
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;

    public class RegistroI310 : Registro
    {
        private readonly IContabilStore _contabilStore;
        private readonly Alpha COD_CTA = new Alpha("COD_CTA", 255);
        private readonly Alpha COD_CCUS = new Alpha("COD_CCUS", 255);
        private readonly Numerico VAL_DEBD = new Numerico("VAL_DEBD", 19, true, false, 2);
        private readonly Numerico VAL_CREDD = new Numerico("VAL_CREDD", 19, true, false, 2);

        public RegistroI310(IContabilStore contabilStore)
            : base("I310")
        {
            _contabilStore = contabilStore;
            AddFields();
        }

        /// <summary>
        /// Overwrites all four values, so nothing from the previous account remains.
        /// </summary>
        public void SetFields(string cOD_CTA, string cOD_CUS, decimal vL_VLDEB, decimal vL_VLCRED)
        {
            COD_CTA.Value = cOD_CTA;
            COD_CCUS.Value = cOD_CUS;
            VAL_DEBD.Value = vL_VLDEB;
            VAL_CREDD.Value = vL_VLCRED;
        }

        /// <summary>
        /// Writes from the values last set; the parent key arguments are unused.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLine(stringBuilder);
        }

        private void AddFields()
        {
            AddField(COD_CTA);
            AddField(COD_CCUS);
            AddField(VAL_DEBD);
            AddField(VAL_CREDD);
        }
    }
}
