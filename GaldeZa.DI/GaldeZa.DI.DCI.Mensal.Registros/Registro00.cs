/*
 * Builds the fixed-width opening line of the monthly DCI file from constants, the store's start
 * date and the store setting's internador CNPJ. The constructor registers the fields once. Each
 * Append call overwrites every field value and then writes a single line. The list order in
 * AddFields is the order in which the fields are handed to the base register.
 */
using System.Collections.Generic;
using GaldeZa.DI.DCI.Mensal.Registros.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DCI.Mensal.Registros
{
    public class Registro00 : RegistroDCI
    {
        private readonly DCIStore _dciStore;

        public Registro00(DCIStore dciStore) : base("00")
        {
            // The store is kept so Append reads its current data at write time, not at
            // construction.
            _dciStore = dciStore;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Each constant's length matches its field width: "DCI/ZFM" is 7 characters for width
            // 7, and "02.00" is 5 for width 5.
            ID_ARQUIVO.Value = "DCI/ZFM";
            CD_ORIGEM_DCI.Value = "1";
            NR_VERSAO.Value = "02.00";
            CD_TIPO_DCI.Value = "2";
            // The "yyyyMM" format always yields six digits, matching the field width of 6.
            DT_REFERENCIA_DCI.Value = _dciStore.DataInicial.ToString("yyyyMM");
            FILLER01.Value = "00000000000000";
            FILLER02.Value = string.Empty;
            FILLER03.Value = "000000";
            NR_CNPJ_INTERNADOR.Value = _dciStore.setting.CNPJInternadorParaArquivo;

            AppendLine(stringBuilder);
        }

        private readonly AlphaDCI ID_ARQUIVO = new AlphaDCI("ID_ARQUIVO", 7, false, false);
        private readonly AlphaDCI CD_ORIGEM_DCI = new AlphaDCI("CD_ORIGEM_DCI", 1, false, false);
        private readonly AlphaDCI NR_VERSAO = new AlphaDCI("NR_VERSAO", 5, false, false);
        private readonly AlphaDCI CD_TIPO_DCI = new AlphaDCI("CD_TIPO_DCI", 1, false, false);
        private readonly AlphaDCI DT_REFERENCIA_DCI = new AlphaDCI("DT_REFERENCIA_DCI", 6, false, false);
        private readonly AlphaDCI FILLER01 = new AlphaDCI("FILLER01", 14, false, false);
        private readonly AlphaDCI FILLER02 = new AlphaDCI("FILLER02", 5, false, false);
        private readonly AlphaDCI FILLER03 = new AlphaDCI("FILLER03", 6, false, false);
        private readonly AlphaDCI NR_CNPJ_INTERNADOR = new AlphaDCI("NR_CNPJ_INTERNADOR", 14, false, false);

        private void AddFields()
        {
            // Fields are registered in this list order, so reordering the list changes the column
            // layout of the line.
            foreach (var item in new List<Campo>
            {
                ID_ARQUIVO,
                CD_ORIGEM_DCI,
                NR_VERSAO,
                CD_TIPO_DCI,
                DT_REFERENCIA_DCI,
                FILLER01,
                FILLER02,
                FILLER03,
                NR_CNPJ_INTERNADOR
            })
                AddField(item);
        }
    }
}
