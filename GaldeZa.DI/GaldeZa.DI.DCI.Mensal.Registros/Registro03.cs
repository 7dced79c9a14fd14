/*
 * Builds one record with the code "03", holding the number of the declaration being rectified, a
 * process number, and a fixed set of amounts (differences, fines and interest per tax and
 * modality). The constructor stores the store and registers every field once through AddFields.
 * Each call to Append reads the current settings from the store, fills all the fields, and writes
 * them as one line. Every amount comes from GetRetificacaoValueBy, which looks up a rectification
 * entry by modality and description and falls back to zero when no entry matches.
 */
using GaldeZa.DI.DCI.Mensal.Registros.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DCI.Mensal.Registros
{
    public class Registro03 : RegistroDCI
    {
        /// <summary>
        /// Only the settings are read through this store, and only when Append runs, so settings
        /// changed after construction still show up in the next line written.
        /// </summary>
        private readonly DCIStore _dciStore;
        /// <summary>
        /// The field objects are instance fields that Append overwrites on every call, so one
        /// Registro03 instance can write many lines with no leftover values, as long as each call
        /// sets every field again.
        /// </summary>
        private readonly NumericoDCI NR_DCI_A_RETIFICAR = new NumericoDCI("NR_DCI_A_RETIFICAR", 10, true, true, 0);
        private readonly NumericoDCI NR_PAF_RESTITUICAO = new NumericoDCI("NR_PAF_RESTITUICAO", 17, true, true, 0);
        /// <summary>
        /// From here on each tax has three amounts within a modality: the difference, the fine
        /// ("MULTA") and the interest ("JUROS"). The PE block covers II, IPI, PIS and COFINS.
        /// </summary>
        private readonly NumericoDCI VL_DIF_II_PE = new NumericoDCI("VL_DIF_II_PE", 15, true, true, 2);
        private readonly NumericoDCI VL_MULTA_DIF_II_PE = new NumericoDCI("VL_MULTA_DIF_II_PE", 15, true, true, 2);
        private readonly NumericoDCI VL_JUROS_DIF_II_PE = new NumericoDCI("VL_JUROS_DIF_II_PE", 15, true, true, 2);
        private readonly NumericoDCI VL_DIF_IPI_PE = new NumericoDCI("VL_DIF_IPI_PE", 15, true, true, 2);
        private readonly NumericoDCI VL_MULTA_DIF_IPI_PE = new NumericoDCI("VL_MULTA_DIF_IPI_PE", 15, true, true, 2);
        private readonly NumericoDCI VL_JUROS_DIF_IPI_PE = new NumericoDCI("VL_JUROS_DIF_IPI_PE", 15, true, true, 2);
        private readonly NumericoDCI VL_DIF_PIS_PE = new NumericoDCI("VL_DIF_PIS_PE", 15, true, true, 2);
        private readonly NumericoDCI VL_MULTA_DIF_PIS_PE = new NumericoDCI("VL_MULTA_DIF_PIS_PE", 15, true, true, 2);
        private readonly NumericoDCI VL_JUROS_DIF_PIS_PE = new NumericoDCI("VL_JUROS_DIF_PIS_PE", 15, true, true, 2);
        private readonly NumericoDCI VL_DIF_COFINS_PE = new NumericoDCI("VL_DIF_COFINS_PE", 15, true, true, 2);
        private readonly NumericoDCI VL_MULTA_DIF_COFINS_PE = new NumericoDCI("VL_MULTA_DIF_COFINS_PE", 15, true, true, 2);
        private readonly NumericoDCI VL_JUROS_DIF_COFINS_PE = new NumericoDCI("VL_JUROS_DIF_COFINS_PE", 15, true, true, 2);
        /// <summary>
        /// The "PI com PPB" block has no IPI amounts, so it holds nine fields where PE and "PI Sem
        /// PPB" hold twelve. AddFields and Append both skip IPI for this block, and the two must
        /// stay in step.
        /// </summary>
        private readonly NumericoDCI VL_DIF_II_PI_COM_PPB = new NumericoDCI("VL_DIF_II_PI_COM_PPB", 15, true, true, 2);
        private readonly NumericoDCI VL_MULTA_DIF_II_PI_COM_PPB = new NumericoDCI("VL_MULTA_DIF_II_PI_COM_PPB", 15, true, true, 2);
        private readonly NumericoDCI VL_JUROS_DIF_II_PI_COM_PPB = new NumericoDCI("VL_JUROS_DIF_II_PI_COM_PPB", 15, true, true, 2);
        private readonly NumericoDCI VL_DIF_PIS_PI_COM_PPB = new NumericoDCI("VL_DIF_PIS_PI_COM_PPB", 15, true, true, 2);
        private readonly NumericoDCI VL_MULTA_DIF_PIS_PI_COM_PPB = new NumericoDCI("VL_MULTA_DIF_PIS_PI_COM_PPB", 15, true, true, 2);
        private readonly NumericoDCI VL_JUROS_DIF_PIS_PI_COM_PPB = new NumericoDCI("VL_JUROS_DIF_PIS_PI_COM_PPB", 15, true, true, 2);
        private readonly NumericoDCI VL_DIF_COFINS_PI_COM_PPB = new NumericoDCI("VL_DIF_COFINS_PI_COM_PPB", 15, true, true, 2);
        private readonly NumericoDCI VL_MULTA_DIF_COFINS_PI_COM_PPB = new NumericoDCI("VL_MULTA_DIF_COFINS_PI_COM_PPB", 15, true, true, 2);
        private readonly NumericoDCI VL_JUROS_DIF_COFINS_PI_COM_PPB = new NumericoDCI("VL_JUROS_DIF_COFINS_PI_COM_PPB", 15, true, true, 2);
        private readonly NumericoDCI VL_DIF_II_PI_SEM_PPB = new NumericoDCI("VL_DIF_II_PI_SEM_PPB", 15, true, true, 2);
        private readonly NumericoDCI VL_MULTA_DIF_II_PI_SEM_PPB = new NumericoDCI("VL_MULTA_DIF_II_PI_SEM_PPB", 15, true, true, 2);
        private readonly NumericoDCI VL_JUROS_DIF_II_PI_SEM_PPB = new NumericoDCI("VL_JUROS_DIF_II_PI_SEM_PPB", 15, true, true, 2);
        private readonly NumericoDCI VL_DIF_IPI_PI_SEM_PPB = new NumericoDCI("VL_DIF_IPI_PI_SEM_PPB", 15, true, true, 2);
        private readonly NumericoDCI VL_MULTA_DIF_IPI_PI_SEM_PPB = new NumericoDCI("VL_MULTA_DIF_IPI_PI_SEM_PPB", 15, true, true, 2);
        private readonly NumericoDCI VL_JUROS_DIF_IPI_PI_SEM_PPB = new NumericoDCI("VL_JUROS_DIF_IPI_PI_SEM_PPB", 15, true, true, 2);
        private readonly NumericoDCI VL_DIF_PIS_PI_SEM_PPB = new NumericoDCI("VL_DIF_PIS_PI_SEM_PPB", 15, true, true, 2);
        private readonly NumericoDCI VL_MULTA_DIF_PIS_PI_SEM_PPB = new NumericoDCI("VL_MULTA_DIF_PIS_PI_SEM_PPB", 15, true, true, 2);
        private readonly NumericoDCI VL_JUROS_DIF_PIS_PI_SEM_PPB = new NumericoDCI("VL_JUROS_DIF_PIS_PI_SEM_PPB", 15, true, true, 2);
        private readonly NumericoDCI VL_DIF_COFINS_PI_SEM_PPB = new NumericoDCI("VL_DIF_COFINS_PI_SEM_PPB", 15, true, true, 2);
        private readonly NumericoDCI VL_MULTA_DIF_COFINS_PI_SEM_PPB = new NumericoDCI("VL_MULTA_DIF_COFINS_PI_SEM_PPB", 15, true, true, 2);
        private readonly NumericoDCI VL_JUROS_DIF_COFINS_PI_SEM_PPB = new NumericoDCI("VL_JUROS_DIF_COFINS_PI_SEM_PPB", 15, true, true, 2);

        /// <summary>
        /// Passes "03" to the base as the record code, then turns on NotIncludeLineDelimiter and
        /// registers the fields before any Append can run.
        /// </summary>
        public Registro03(DCIStore dciStore) : base("03")
        {
            _dciStore = dciStore;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        /// <summary>
        /// Registers the 35 fields (2 identifiers, 12 PE, 9 PI com PPB, 12 PI Sem PPB) in a fixed
        /// sequence. To add a field, declare it, add it here in the right place and assign it in
        /// Append.
        /// </summary>
        private void AddFields()
        {
            AddField(NR_DCI_A_RETIFICAR);
            AddField(NR_PAF_RESTITUICAO);
            AddField(VL_DIF_II_PE);
            AddField(VL_MULTA_DIF_II_PE);
            AddField(VL_JUROS_DIF_II_PE);
            AddField(VL_DIF_IPI_PE);
            AddField(VL_MULTA_DIF_IPI_PE);
            AddField(VL_JUROS_DIF_IPI_PE);
            AddField(VL_DIF_PIS_PE);
            AddField(VL_MULTA_DIF_PIS_PE);
            AddField(VL_JUROS_DIF_PIS_PE);
            AddField(VL_DIF_COFINS_PE);
            AddField(VL_MULTA_DIF_COFINS_PE);
            AddField(VL_JUROS_DIF_COFINS_PE);
            AddField(VL_DIF_II_PI_COM_PPB);
            AddField(VL_MULTA_DIF_II_PI_COM_PPB);
            AddField(VL_JUROS_DIF_II_PI_COM_PPB);
            AddField(VL_DIF_PIS_PI_COM_PPB);
            AddField(VL_MULTA_DIF_PIS_PI_COM_PPB);
            AddField(VL_JUROS_DIF_PIS_PI_COM_PPB);
            AddField(VL_DIF_COFINS_PI_COM_PPB);
            AddField(VL_MULTA_DIF_COFINS_PI_COM_PPB);
            AddField(VL_JUROS_DIF_COFINS_PI_COM_PPB);
            AddField(VL_DIF_II_PI_SEM_PPB);
            AddField(VL_MULTA_DIF_II_PI_SEM_PPB);
            AddField(VL_JUROS_DIF_II_PI_SEM_PPB);
            AddField(VL_DIF_IPI_PI_SEM_PPB);
            AddField(VL_MULTA_DIF_IPI_PI_SEM_PPB);
            AddField(VL_JUROS_DIF_IPI_PI_SEM_PPB);
            AddField(VL_DIF_PIS_PI_SEM_PPB);
            AddField(VL_MULTA_DIF_PIS_PI_SEM_PPB);
            AddField(VL_JUROS_DIF_PIS_PI_SEM_PPB);
            AddField(VL_DIF_COFINS_PI_SEM_PPB);
            AddField(VL_MULTA_DIF_COFINS_PI_SEM_PPB);
            AddField(VL_JUROS_DIF_COFINS_PI_SEM_PPB);
        }

        /// <summary>
        /// The chaveRegistroSuperior argument is not used. The record depends only on the store's
        /// settings, so each call writes exactly one line.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The two identifiers come straight from the settings. Nothing here checks whether
            // they are empty or zero.
            NR_DCI_A_RETIFICAR.Value = _dciStore.setting.NumeroDCI;
            NR_PAF_RESTITUICAO.Value = _dciStore.setting.NumeroProcesso;
            // Each amount is looked up by a (modality, description) pair. A pair with no matching
            // rectification entry writes 0 and does not fail.
            VL_DIF_II_PE.Value = GetRetificacaoValueBy("DCI - PE", "Imposto de Importação");
            VL_MULTA_DIF_II_PE.Value = GetRetificacaoValueBy("DCI - PE", "Multa de mora II");
            VL_JUROS_DIF_II_PE.Value = GetRetificacaoValueBy("DCI - PE", "Juros de Mora II");
            VL_DIF_IPI_PE.Value = GetRetificacaoValueBy("DCI - PE", "Imposto sobre Produtos Industrializados");
            VL_MULTA_DIF_IPI_PE.Value = GetRetificacaoValueBy("DCI - PE", "Multa de Mora IPI");
            VL_JUROS_DIF_IPI_PE.Value = GetRetificacaoValueBy("DCI - PE", "Juros de Mora IPI");
            VL_DIF_PIS_PE.Value = GetRetificacaoValueBy("DCI - PE", "PIS/PASEP");
            VL_MULTA_DIF_PIS_PE.Value = GetRetificacaoValueBy("DCI - PE", "Multa de Mora PIS/PASEP");
            VL_JUROS_DIF_PIS_PE.Value = GetRetificacaoValueBy("DCI - PE", "Juros de Mora PIS/PASEP");
            VL_DIF_COFINS_PE.Value = GetRetificacaoValueBy("DCI - PE", "COFINS");
            VL_MULTA_DIF_COFINS_PE.Value = GetRetificacaoValueBy("DCI - PE", "Multa de Mora COFINS");
            VL_JUROS_DIF_COFINS_PE.Value = GetRetificacaoValueBy("DCI - PE", "Juros de Mora COFINS");
            // The modality text must match the stored Modalidade exactly. Here it is "com" in
            // lower case, while the next block uses "Sem" with a capital letter.
            VL_DIF_II_PI_COM_PPB.Value = GetRetificacaoValueBy("DCI - PI com PPB", "Imposto de Importação");
            VL_MULTA_DIF_II_PI_COM_PPB.Value = GetRetificacaoValueBy("DCI - PI com PPB", "Multa de mora II");
            VL_JUROS_DIF_II_PI_COM_PPB.Value = GetRetificacaoValueBy("DCI - PI com PPB", "Juros de Mora II");
            VL_DIF_PIS_PI_COM_PPB.Value = GetRetificacaoValueBy("DCI - PI com PPB", "PIS/PASEP");
            VL_MULTA_DIF_PIS_PI_COM_PPB.Value = GetRetificacaoValueBy("DCI - PI com PPB", "Multa de Mora PIS/PASEP");
            VL_JUROS_DIF_PIS_PI_COM_PPB.Value = GetRetificacaoValueBy("DCI - PI com PPB", "Juros de Mora PIS/PASEP");
            VL_DIF_COFINS_PI_COM_PPB.Value = GetRetificacaoValueBy("DCI - PI com PPB", "COFINS");
            VL_MULTA_DIF_COFINS_PI_COM_PPB.Value = GetRetificacaoValueBy("DCI - PI com PPB", "Multa de Mora COFINS");
            VL_JUROS_DIF_COFINS_PI_COM_PPB.Value = GetRetificacaoValueBy("DCI - PI com PPB", "Juros de Mora COFINS");
            // Descriptions are compared in the same exact way. For example, the II fine uses
            // "Multa de mora II" in lower case, while the other fines use "Multa de Mora …", so
            // the stored Descricao must carry the same spelling.
            VL_DIF_II_PI_SEM_PPB.Value = GetRetificacaoValueBy("DCI - PI Sem PPB", "Imposto de Importação");
            VL_MULTA_DIF_II_PI_SEM_PPB.Value = GetRetificacaoValueBy("DCI - PI Sem PPB", "Multa de mora II");
            VL_JUROS_DIF_II_PI_SEM_PPB.Value = GetRetificacaoValueBy("DCI - PI Sem PPB", "Juros de Mora II");
            VL_DIF_IPI_PI_SEM_PPB.Value = GetRetificacaoValueBy("DCI - PI Sem PPB", "Imposto sobre Produtos Industrializados");
            VL_MULTA_DIF_IPI_PI_SEM_PPB.Value = GetRetificacaoValueBy("DCI - PI Sem PPB", "Multa de Mora IPI");
            VL_JUROS_DIF_IPI_PI_SEM_PPB.Value = GetRetificacaoValueBy("DCI - PI Sem PPB", "Juros de Mora IPI");
            VL_DIF_PIS_PI_SEM_PPB.Value = GetRetificacaoValueBy("DCI - PI Sem PPB", "PIS/PASEP");
            VL_MULTA_DIF_PIS_PI_SEM_PPB.Value = GetRetificacaoValueBy("DCI - PI Sem PPB", "Multa de Mora PIS/PASEP");
            VL_JUROS_DIF_PIS_PI_SEM_PPB.Value = GetRetificacaoValueBy("DCI - PI Sem PPB", "Juros de Mora PIS/PASEP");
            VL_DIF_COFINS_PI_SEM_PPB.Value = GetRetificacaoValueBy("DCI - PI Sem PPB", "COFINS");
            VL_MULTA_DIF_COFINS_PI_SEM_PPB.Value = GetRetificacaoValueBy("DCI - PI Sem PPB", "Multa de Mora COFINS");
            VL_JUROS_DIF_COFINS_PI_SEM_PPB.Value = GetRetificacaoValueBy("DCI - PI Sem PPB", "Juros de Mora COFINS");

            // Called only after every field has a fresh value. Moving it earlier would write
            // values left over from the previous Append.
            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Scans Retificacoes for the first entry whose Modalidade and Descricao both equal the
        /// arguments, using C# string equality (ordinal and case-sensitive), and returns its Valor.
        /// If there is no match it returns 0m. For example, with entries ("DCI - PE", "COFINS",
        /// 150.25) and ("DCI - PE", "COFINS", 10), asking for ("DCI - PE", "COFINS") gives 150.25,
        /// because later duplicates are ignored, and asking for ("DCI - PE", "cofins") gives 0.
        /// </summary>
        private decimal GetRetificacaoValueBy(string Modalidade, string Descricao)
        {
            return _dciStore.setting.Retificacoes.FirstOrDefault(
                c => c.Modalidade == Modalidade && c.Descricao == Descricao,
                d => d.Valor,
                0m);
        }
    }
}
