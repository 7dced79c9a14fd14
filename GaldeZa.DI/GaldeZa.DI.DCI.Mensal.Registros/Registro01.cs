/*
 * Writes the second fixed-width line of the monthly DCI file. It repeats the type, origin, period
 * and CNPJ values, pads a run of filler fields, and ends with the collecting bank, agency and
 * account from the store setting. The constructor registers the fields once. Each Append call
 * assigns every field and emits exactly one line. Unlike Registro00, the period here is taken from
 * the setting's DataInicial.
 */
using System.Collections.Generic;
using GaldeZa.DI.DCI.Mensal.Registros.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DCI.Mensal.Registros
{
    public class Registro01 : RegistroDCI
    {
        private readonly DCIStore _dciStore;


        public Registro01(DCIStore dciStore) : base("01")
        {
            // The store is read on every Append, so setting changes made after construction still
            // reach the output.
            _dciStore = dciStore;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        /// <summary>
        /// The parent key arguments are not used, because this line depends only on the store.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            CD_TIPO_DCI.Value = "2";
            CD_ORIGEM_DCI.Value = "1";
            // Gives six digits, year then month, to fit the width-6 field.
            DT_REFERENCIA_DCI.Value = _dciStore.setting.DataInicial.ToString("yyyyMM");
            NR_CNPJ_INTERNADOR.Value = _dciStore.setting.CNPJInternadorParaArquivo;
            // Each zero filler string has exactly its field's width: 14, 6, 8, 8, 4 and 1
            // characters for FILLER01, 03, 04, 05, 06 and 07. FILLER02, 08, 09 and 10 are left
            // empty.
            FILLER01.Value = "00000000000000";
            FILLER02.Value = string.Empty;
            FILLER03.Value = "000000";
            FILLER04.Value = "00000000";
            FILLER05.Value = "00000000";
            FILLER06.Value = "0000";
            FILLER07.Value = "0";
            FILLER08.Value = string.Empty;
            FILLER09.Value = string.Empty;
            FILLER10.Value = string.Empty;
            // Bank and agency go into numeric fields of width 3 and 4 with no decimal places. The
            // account goes into an alphanumeric field 19 wide.
            NR_BANCO_ARREC.Value = _dciStore.setting.Banco;
            NR_AG_BCO_ARREC.Value = _dciStore.setting.Agencia;
            NR_CC_AG_BCO_ARREC.Value = _dciStore.setting.ContaBancaria;
            
            AppendLine(stringBuilder);
        }

        #region Campos

        private readonly AlphaDCI CD_TIPO_DCI = new AlphaDCI("CD_TIPO_DCI", 1, false, false);
        private readonly AlphaDCI CD_ORIGEM_DCI = new AlphaDCI("CD_ORIGEM_DCI", 1, false, false);
        private readonly AlphaDCI DT_REFERENCIA_DCI = new AlphaDCI("DT_REFERENCIA_DCI", 6, false, false);
        private readonly AlphaDCI NR_CNPJ_INTERNADOR = new AlphaDCI("NR_CNPJ_INTERNADOR", 14, false, false);
        private readonly AlphaDCI FILLER01 = new AlphaDCI("FILLER01", 14, false, false);
        private readonly AlphaDCI FILLER02 = new AlphaDCI("FILLER02", 5, false, false);
        private readonly AlphaDCI FILLER03 = new AlphaDCI("FILLER03", 6, false, false);
        private readonly AlphaDCI FILLER04 = new AlphaDCI("FILLER04", 8, false, false);
        private readonly AlphaDCI FILLER05 = new AlphaDCI("FILLER05", 8, false, false);
        private readonly AlphaDCI FILLER06 = new AlphaDCI("FILLER06", 4, false, false);
        private readonly AlphaDCI FILLER07 = new AlphaDCI("FILLER07", 1, false, false);
        private readonly AlphaDCI FILLER08 = new AlphaDCI("FILLER08", 14, false, false);
        private readonly AlphaDCI FILLER09 = new AlphaDCI("FILLER09", 2, false, false);
        private readonly AlphaDCI FILLER10 = new AlphaDCI("FILLER10", 1, false, false);
        /// <summary>
        /// The numeric arguments are width 3 and zero decimals. Compare the quantity fields in
        /// Registro11, which use width 14 with 5 decimals.
        /// </summary>
        private readonly NumericoDCI NR_BANCO_ARREC = new NumericoDCI("NR_BANCO_ARREC", 3, true, true, 0);
        private readonly NumericoDCI NR_AG_BCO_ARREC = new NumericoDCI("NR_AG_BCO_ARREC", 4, true, true, 0);
        private readonly AlphaDCI NR_CC_AG_BCO_ARREC = new AlphaDCI("NR_CC_AG_BCO_ARREC", 19, false, false);

        private void AddFields()
        {
            // The list order sets the column order, which must stay in step with the layout the
            // file's reader expects.
            foreach (var item in new List<Campo>
            {
                CD_TIPO_DCI,
                CD_ORIGEM_DCI,
                DT_REFERENCIA_DCI,
                NR_CNPJ_INTERNADOR,
                FILLER01,
                FILLER02,
                FILLER03,
                FILLER04,
                FILLER05,
                FILLER06,
                FILLER07,
                FILLER08,
                FILLER09,
                FILLER10,
                NR_BANCO_ARREC,
                NR_AG_BCO_ARREC,
                NR_CC_AG_BCO_ARREC
            })
                AddField(item);
        }
        #endregion
    }
}
