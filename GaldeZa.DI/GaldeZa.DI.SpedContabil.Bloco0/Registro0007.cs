/*
 * Emits record 0007 as a single line with two text fields, both read from the store's
 * ParametroSpedContabil while the record is built.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedContabil.Bloco0
{
    public class Registro0007 : Registro
    {
        public Registro0007(IContabilStore contabilStore) : base("0007")
        {
            this.contabilStore= contabilStore;
            // Values are assigned before the fields are registered. Because they are read only
            // once here, later changes to the store's parameters do not reach this record.
            SetFields();
            AddFields();
        }

        private void SetFields()
        {
            COD_ENT_REF.Value = contabilStore.ParametroSpedContabil.CodEntRef.GetEmptyIfNull();
            COD_INSCR.Value = contabilStore.ParametroSpedContabil.CodInscricaoCadastral.GetEmptyIfNull();
        }

        private void AddFields()
        {
            AddField(COD_ENT_REF);
            AddField(COD_INSCR);
        }

        /// <summary>
        /// Writes exactly one line per call and has no child records to visit.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLine(stringBuilder);
        }

        #region Campos

        private readonly IContabilStore contabilStore;
        private readonly Campos.Alpha COD_ENT_REF = new Campos.Alpha("COD_ENT _REF");
        private readonly Campos.Alpha COD_INSCR = new Campos.Alpha("COD_INSCR");

        #endregion
    }
}
