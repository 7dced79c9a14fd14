/*
 * Writes one J930 signatory line for each accountant in the store, reusing the same field objects
 * and overwriting them for each person. The store's DataFinal picks the layout once, in the
 * constructor: before the cutoff only the first five fields are registered, otherwise all eleven.
 * SetFields fills every value regardless of the layout, and derives the CRC-related fields from
 * the three-digit function code.
 */
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedContabil.BlocoJ
{
    public class RegistroJ930 : Sped.Registro
    {
        private readonly Sped.Campos.Alpha IDENT_NOM = new Sped.Campos.Alpha("IDENT_NOM", 255, false, false, null);
        private readonly Sped.Campos.Alpha IDENT_CPF_CNPJ = new Sped.Campos.Alpha("IDENT_CPF", 14, false, false, null);
        private readonly Sped.Campos.Alpha IDENT_QUALIF = new Sped.Campos.Alpha("IDENT_QUALIF", 255, false, false, null);
        private readonly Sped.Campos.NumericoCodigoIdentificacao COD_ASSIN = new Sped.Campos.NumericoCodigoIdentificacao("COD_ASSIN", 3, false);
        private readonly Sped.Campos.Alpha IND_CRC = new Sped.Campos.Alpha("IND_CRC", 255, false, false, null);
        private readonly Sped.Campos.Alpha EMAIL = new Sped.Campos.Alpha("EMAIL", 60, false, false, null);
        private readonly Sped.Campos.Alpha FONE = new Sped.Campos.Alpha("FONE", 11, false, false, null);
        private readonly Sped.Campos.Alpha UF_CRC = new Sped.Campos.Alpha("UF_CRC", 2, false, false, null);
        private readonly Sped.Campos.Alpha NUM_SEQ_CRC = new Sped.Campos.Alpha("NUM_SEQ_CRC", 255, false, false, null);
        private readonly Sped.Campos.NumericoData DT_CRC = new Sped.Campos.NumericoData("DT_CRC", true);
        private readonly Sped.Campos.Alpha IND_RESP_LEGAL = new Sped.Campos.Alpha("IND_RESP_LEGAL", 255, false, false, null); //Registro Opcional
        private IContabilStore contabilStore;


        public RegistroJ930(IContabilStore contabilStore)
            : base("J930")
        {
            this.contabilStore = contabilStore;

            AddFields();
        }

        private void AddFields()
        {
            // The comparison is strict, so a DataFinal exactly on the cutoff uses the newer
            // layout.
            if (contabilStore.DataFinal < new System.DateTime(2013, 1, 1))
            {
                AddFields1LayoutAte2013();
            }
            else
            {
                AddFields2LayoutApartirDe2013();
            }
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            //Pode ter mais de um contador
            foreach (var responsavel in contabilStore.Contabilistas)
            {
                // The previous accountant's values are fully replaced before each line is written,
                // and an empty list means no J930 lines.
                SetFields(responsavel);
                AppendLine(stringBuilder);
            }
        }

        private void SetFields(Sped.Contabilista responsavel)
        {
            // CodigoFuncao is left-padded to three digits so it can be compared with the codes
            // below: 900 stays "900" and 1 becomes "001".
            var codeString = responsavel.CodigoFuncao.ToString().PadLeft(3, '0');

            IDENT_NOM.Value = responsavel.Nome;
            // The CPF is used when present; only when it is null or empty is the CNPJ used, and
            // either one is reduced to digits.
            IDENT_CPF_CNPJ.Value = string.IsNullOrEmpty(responsavel.Cpf) ? responsavel.Cnpj.OnlyNumbers() : responsavel.Cpf.OnlyNumbers();
            IDENT_QUALIF.Value = responsavel.CargoNome;
            COD_ASSIN.Value = responsavel.CodigoFuncao;
            // The CRC number, its sequence and its date are filled only for code "900", and every
            // other code gets empty text or a null date.
            IND_CRC.Value = codeString.Equals("900") ? responsavel.Crc : string.Empty;
            EMAIL.Value = responsavel.Email;
            FONE.Value = responsavel.Fone.NoSimbols();
            // UF is written for every code except "001", which is the reverse of the CRC rule.
            UF_CRC.Value = !codeString.Equals("001") ? responsavel.Uf : string.Empty;
            NUM_SEQ_CRC.Value = codeString.Equals("900") ? responsavel.SequencialCrc : string.Empty;
            DT_CRC.Value = codeString.Equals("900") ? (System.DateTime?)responsavel.DataCrc : null;
            IND_RESP_LEGAL.Value = responsavel.ResponsalvelLegalRFB ? "S" : "N";
        }

        private void AddFields1LayoutAte2013()
        {
            AddField(IDENT_NOM);
            AddField(IDENT_CPF_CNPJ);
            AddField(IDENT_QUALIF);
            AddField(COD_ASSIN);
            AddField(IND_CRC);        
        }

        private void AddFields2LayoutApartirDe2013()
        {
            AddField(IDENT_NOM);
            AddField(IDENT_CPF_CNPJ);
            AddField(IDENT_QUALIF);
            AddField(COD_ASSIN);
            AddField(IND_CRC);
            AddField(EMAIL);
            AddField(FONE);
            AddField(UF_CRC);
            AddField(NUM_SEQ_CRC);
            AddField(DT_CRC);
            AddField(IND_RESP_LEGAL);
        }
    }
}
