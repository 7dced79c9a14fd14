/*
 * Declares the seven-field layout of record 0020: indicator, CNPJ, UF, IE, municipality code, IM
 * and NIRE, in that order. The constructor keeps the store and registers the fields, but nothing
 * in this class assigns them a value.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedContabil.Bloco0
{
    public class Registro0020 : Registro
    {
        public Registro0020(IContabilStore contabilStore) : base("0020")
        {
            this._contabilstore = contabilStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(IND_DEC);
            AddField(CNPJ);
            AddField(UF);
            AddField(IE);
            AddField(COD_MUN);
            AddField(IM);
            AddField(NIRE);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        #region Campos

        private IContabilStore _contabilstore;
        private readonly Campos.Numerico IND_DEC = new Campos.Numerico("IND_DEC", 1);
        /// <summary>
        /// CNPJ uses the same field type and the same arguments as the CNPJ field of record 0000.
        /// </summary>
        private readonly Campos.NumericoCodigoIdentificacao CNPJ = new Campos.NumericoCodigoIdentificacao("CNPJ", 14, true);
        private readonly Campos.Alpha UF = new Campos.Alpha("UF", 2);
        private readonly Campos.Alpha IE = new Campos.Alpha("IE");
        private readonly Campos.Numerico COD_MUN = new Campos.Numerico("COD_MUN", 7, true, false, 0);
        private readonly Campos.Alpha IM = new Campos.Alpha("IM");
        private readonly Campos.Numerico NIRE = new Campos.Numerico("NIRE", 11, true, false, 0);

        #endregion
    }
}
