/*
 * Builds the fixed-layout "02" record of the monthly DCI file, which reports court-order (mandado)
 * amounts for each tax. Registro02 keeps one indicator field and one value field per tax line. The
 * constructor registers them with the base record in output order. Each Append call fills every
 * field from the court-order entries held by the shared DCIStore settings and then writes the
 * line. Lookups go through ExistsMandadoBy and GetMandadoValueBy, which match entries on an exact
 * (Modalidade, Descricao) text pair. An absent entry therefore becomes "N" and a zero-fallback
 * value rather than an error.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.DCI.Mensal.Registros.Campos;

namespace GaldeZa.DI.DCI.Mensal.Registros
{
    public class Registro02 : RegistroDCI
    {
        /// <summary>
        /// Settings holder shared with the rest of the export. It is only read, and only inside
        /// Append, so edits made to its setting after construction still show up in the next
        /// written line.
        /// </summary>
        private readonly DCIStore _dciStore;
        /// <summary>
        /// Global court-order flag, filled from the Mandado setting rather than from the list of
        /// entries. Its length of 1 matches the one-character "S"/"N" values assigned to it and to
        /// every other AlphaDCI indicator here.
        /// </summary>
        private readonly AlphaDCI IN_MANDADO_JUDIC = new AlphaDCI("IN_MANDADO_JUDIC", 1);
        private readonly AlphaDCI IN_TOT_II_DIVER_PE = new AlphaDCI("IN_TOT_II_DIVER_PE", 1);
        /// <summary>
        /// Each NumericoDCI value field uses the same constructor arguments and receives a decimal
        /// from GetMandadoValueBy. It always follows the indicator it pairs with, forming an
        /// indicator/value couple for one tax line.
        /// </summary>
        private readonly NumericoDCI VL_TOT_II_DIVER_PE = new NumericoDCI("VL_TOT_II_DIVER_PE", 15, true, true, 2);
        private readonly AlphaDCI IN_MULTA_MORA_II_DIVER_PE = new AlphaDCI("IN_MULTA_MORA_II_DIVER_PE", 1);
        private readonly NumericoDCI VL_MULTA_MORA_II_DIVER_PE = new NumericoDCI("VL_MULTA_MORA_II_DIVER_PE", 15, true, true, 2);
        private readonly AlphaDCI IN_JUROS_MORA_II_DIVER_PE = new AlphaDCI("IN_JUROS_MORA_II_DIVER_PE", 1);
        private readonly NumericoDCI VL_JUROS_MORA_II_DIVER_PE = new NumericoDCI("VL_JUROS_MORA_II_DIVER_PE", 15, true, true, 2);
        private readonly AlphaDCI IN_TOT_IPI_DIVER_PE = new AlphaDCI("IN_TOT_IPI_DIVER_PE", 1);
        private readonly NumericoDCI VL_TOT_IPI_DIVER_PE = new NumericoDCI("VL_TOT_IPI_DIVER_PE", 15, true, true, 2);
        private readonly AlphaDCI IN_MULTA_MORA_IPI_DIVER_PE = new AlphaDCI("IN_MULTA_MORA_IPI_DIVER_PE", 1);
        private readonly NumericoDCI VL_MULTA_MORA_IPI_DIVER_PE = new NumericoDCI("VL_MULTA_MORA_IPI_DIVER_PE", 15, true, true, 2);
        private readonly AlphaDCI IN_JUROS_MORA_IPI_DIVER_PE = new AlphaDCI("IN_JUROS_MORA_IPI_DIVER_PE", 1);
        private readonly NumericoDCI VL_JUROS_MORA_IPI_DIVER_PE = new NumericoDCI("VL_JUROS_MORA_IPI_DIVER_PE", 15, true, true, 2);
        private readonly AlphaDCI IN_TOT_PIS_DIVER_PE = new AlphaDCI("IN_TOT_PIS_DIVER_PE", 1);
        private readonly NumericoDCI VL_TOT_PIS_DIVER_PE = new NumericoDCI("VL_TOT_PIS_DIVER_PE", 15, true, true, 2);
        private readonly AlphaDCI IN_MULTA_MORA_PIS_DIVER_PE = new AlphaDCI("IN_MULTA_MORA_PIS_DIVER_PE", 1);
        private readonly NumericoDCI VL_MULTA_MORA_PIS_DIVER_PE = new NumericoDCI("VL_MULTA_MORA_PIS_DIVER_PE", 15, true, true, 2);
        private readonly AlphaDCI IN_JUROS_MORA_PIS_DIVER_PE = new AlphaDCI("IN_JUROS_MORA_PIS_DIVER_PE", 1);
        private readonly NumericoDCI VL_JUROS_MORA_PIS_DIVER_PE = new NumericoDCI("VL_JUROS_MORA_PIS_DIVER_PE", 15, true, true, 2);
        private readonly AlphaDCI IN_TOT_COFINS_DIVER_PE = new AlphaDCI("IN_TOT_COFINS_DIVER_PE", 1);
        private readonly NumericoDCI VL_TOT_COFINS_DIVER_PE = new NumericoDCI("VL_TOT_COFINS_DIVER_PE", 15, true, true, 2);
        private readonly AlphaDCI IN_MULTA_MORA_COFINS_DIVER_PE = new AlphaDCI("IN_MULTA_MORA_COFINS_DIVER_PE", 1);
        private readonly NumericoDCI VL_MULTA_MORA_COFINS_DIVER_PE = new NumericoDCI("VL_MULTA_MORA_COFINS_DIVER_PE", 15, true, true, 2);
        private readonly AlphaDCI IN_JUROS_MORA_COFINS_DIVER_PE = new AlphaDCI("IN_JUROS_MORA_COFINS_DIVER_PE", 1);
        private readonly NumericoDCI VL_JUROS_MORA_COFINS_DIVER_PE = new NumericoDCI("VL_JUROS_MORA_COFINS_DIVER_PE", 15, true, true, 2);
        /// <summary>
        /// The "PI com PPB" group has three tax lines, II, PIS/PASEP and COFINS, each with total,
        /// late-payment fine and interest. It has no IPI fields, unlike the PE and "PI Sem PPB"
        /// groups, which have four tax lines each.
        /// </summary>
        private readonly AlphaDCI IN_TOT_II_DIVER_PI_PPB = new AlphaDCI("IN_TOT_II_DIVER_PI_PPB", 1);
        private readonly NumericoDCI VL_TOT_II_DIVER_PI_PPB = new NumericoDCI("VL_TOT_II_DIVER_PI_PPB", 15, true, true, 2);
        private readonly AlphaDCI IN_MULTA_MORA_II_DIVER_PI_PPB = new AlphaDCI("IN_MULTA_MORA_II_DIVER_PI_PPB", 1);
        private readonly NumericoDCI VL_MULTA_MORA_II_DIVER_PI_PPB = new NumericoDCI("VL_MULTA_MORA_II_DIVER_PI_PPB", 15, true, true, 2);
        private readonly AlphaDCI IN_JUROS_MORA_II_DIVER_PI_PPB = new AlphaDCI("IN_JUROS_MORA_II_DIVER_PI_PPB", 1);
        private readonly NumericoDCI VL_JUROS_MORA_II_DIVER_PI_PPB = new NumericoDCI("VL_JUROS_MORA_II_DIVER_PI_PPB", 15, true, true, 2);
        private readonly AlphaDCI IN_TOT_PIS_DIVER_PI_PPB = new AlphaDCI("IN_TOT_PIS_DIVER_PI_PPB", 1);
        private readonly NumericoDCI VL_TOT_PIS_DIVER_PI_PPB = new NumericoDCI("VL_TOT_PIS_DIVER_PI_PPB", 15, true, true, 2);
        private readonly AlphaDCI IN_MULTA_MORA_PIS_DIVER_PI_PPB = new AlphaDCI("IN_MULTA_MORA_PIS_DIVER_PI_PPB", 1);
        private readonly NumericoDCI VL_MULTA_MORA_PIS_DIVER_PI_PPB = new NumericoDCI("VL_MULTA_MORA_PIS_DIVER_PI_PPB", 15, true, true, 2);
        private readonly AlphaDCI IN_JUROS_MORA_PIS_DIVER_PI_PPB = new AlphaDCI("IN_JUROS_MORA_PIS_DIVER_PI_PPB", 1);
        private readonly NumericoDCI VL_JUROS_MORA_PIS_DIVER_PI_PPB = new NumericoDCI("VL_JUROS_MORA_PIS_DIVER_PI_PPB", 15, true, true, 2);
        private readonly AlphaDCI IN_TOT_COFINS_DIVER_PI_PPB = new AlphaDCI("IN_TOT_COFINS_DIVER_PI_PPB", 1);
        private readonly NumericoDCI VL_TOT_COFINS_DIVER_PI_PPB = new NumericoDCI("VL_TOT_COFINS_DIVER_PI_PPB", 15, true, true, 2);
        private readonly AlphaDCI IN_MULTA_MORA_COFINS_DIVER_PI_PPB = new AlphaDCI("IN_MULTA_MORA_COFINSDIVER_PI_PPB", 1);
        private readonly NumericoDCI VL_MULTA_MORA_COFINS_DIVER_PI_PPB = new NumericoDCI("VL_MULTA_MORA_COFINS_DIVER_PI_PPB", 15, true, true, 2);
        private readonly AlphaDCI IN_JURO_MORA_COFINS_DIVER_PI_PPB = new AlphaDCI("IN_JURO_MORA_COFINS_DIVER_PI_PPB", 1);
        private readonly NumericoDCI VL_JUROS_MORA_COFINS_DIVER_PI_PPB = new NumericoDCI("VL_JUROS_MORA_COFINS_DIVER_PI_PPB", 15, true, true, 2);
        /// <summary>
        /// First field of the "PI Sem PPB" group. The name string passed here is the one the base
        /// record receives for this field, independent of the C# field name.
        /// </summary>
        private readonly AlphaDCI IN_TOT_II_DIVER_PI_SEM_PPB = new AlphaDCI("IN_TOT_II_DIVER_PI_PPB", 1);
        private readonly NumericoDCI VL_TOT_II_DIVER_PI_SEM_PPB = new NumericoDCI("VL_TOT_II_DIVER_PI_SEM_PPB", 15, true, true, 2);
        private readonly AlphaDCI IN_MULTA_MORA_II_DIVER_PI_SEM_PPB = new AlphaDCI("IN_MULTA_MORA_II_DIVER_PI_SEM_PPB", 1);
        private readonly NumericoDCI VL_MULTA_MORA_II_DIVER_PI_SEM_PPB = new NumericoDCI("VL_MULTA_MORA_II_DIVER_PI_SEM_PPB", 15, true, true, 2);
        private readonly AlphaDCI IN_JUROS_MORA_II_DIVER_PI_SEM_PPB = new AlphaDCI("IN_JUROS_MORA_II_DIVER_PI_SEM_PPB", 1);
        private readonly NumericoDCI VL_JUROS_MORA_II_DIVER_PI_SEM_PPB = new NumericoDCI("VL_JUROS_MORA_II_DIVER_PI_SEM_PPB", 15, true, true, 2);
        private readonly AlphaDCI IN_TOT_IPI_DIVER_PI_SEM_PPB = new AlphaDCI("IN_TOT_IPI_DIVER_PI_SEM_PPB", 1);
        private readonly NumericoDCI VL_TOT_IPI_DIVER_PI_SEM_PPB = new NumericoDCI("VL_TOT_IPI_DIVER_PI_SEM_PPB", 15, true, true, 2);
        private readonly AlphaDCI IN_MULTA_MORA_IPI_DIVER_PI_SEM_PPB = new AlphaDCI("IN_MULTA_MORA_IPI_DIVER_PI_SEM_PPB", 1);
        private readonly NumericoDCI VL_MULTA_MORA_IPI_DIVER_PI_SEM_PPB = new NumericoDCI("VL_MULTA_MORA_IPI_DIVER_PI_SEM_PPB", 15, true, true, 2);
        private readonly AlphaDCI IN_JUROS_MORA_IPI_DIVER_PI_SEM_PPB = new AlphaDCI("IN_JUROS_MORA_IPI_DIVER_PI_SEM_PPB", 1);
        private readonly NumericoDCI VL_JUROS_MORA_IPI_DIVER_PI_SEM_PPB = new NumericoDCI("VL_JUROS_MORA_IPI_DIVER_PI_SEM_PPB", 15, true, true, 2);
        private readonly AlphaDCI IN_TOT_PIS_DIVER_PI_SEM_PPB = new AlphaDCI("IN_TOT_PIS_DIVER_PI_SEM_PPB", 1);
        private readonly NumericoDCI VL_TOT_PIS_DIVER_PI_SEM_PPB = new NumericoDCI("VL_TOT_PIS_DIVER_PI_SEM_PPB", 15, true, true, 2);
        private readonly AlphaDCI IN_MULTA_MORA_PIS_DIVER_PI_SEM_PPB = new AlphaDCI("IN_MULTA_MORA_PIS_DIVER_PI_SEM_PPB", 1);
        private readonly NumericoDCI VL_MULTA_MORA_PIS_DIVER_PI_SEM_PPB = new NumericoDCI("VL_MULTA_MORA_PIS_DIVER_PI_SEM_PPB", 15, true, true, 2);
        private readonly AlphaDCI IN_JUROS_MORA_PIS_DIVER_PI_SEM_PPB = new AlphaDCI("IN_JUROS_MORA_PIS_DIVER_PI_SEM_PPB", 1);
        private readonly NumericoDCI VL_JUROS_MORA_PIS_DIVER_PI_SEM_PPB = new NumericoDCI("VL_JUROS_MORA_PIS_DIVER_PI_SEM_PPB", 15, true, true, 2);
        private readonly AlphaDCI IN_TOT_COFINS_DIVER_PI_SEM_PPB = new AlphaDCI("IN_TOT_COFINS_DIVER_PI_SEM_PPB", 1);
        private readonly NumericoDCI VL_TOT_COFINS_DIVER_PI_SEM_PPB = new NumericoDCI("VL_TOT_COFINS_DIVER_PI_SEM_PPB", 15, true, true, 2);
        private readonly AlphaDCI IN_MULTA_MORA_COFINS_DIVER_PI_SEM_PPB = new AlphaDCI("IN_MULTA_MORA_COFINS_DIVER_PI_SEM_PPB", 1);
        private readonly NumericoDCI VL_MULTA_MORA_COFINS_DIVER_PI_SEM_PPB = new NumericoDCI("VL_MULTA_MORA_COFINS_DIVER_PI_SEM_PPB", 15, true, true, 2);
        private readonly AlphaDCI IN_JUROS_MORA_COFINS_DIVER_PI_SEM_PPB = new AlphaDCI("IN_JUROS_MORA_COFINS_DIVER_PI_SEM_PPB", 1);
        private readonly NumericoDCI VL_JUROS_MORA_COFINS_DIVER_PI_SEM_PPB = new NumericoDCI("VL_JUROS_MORA_COFINS_DIVER_PI_SEM_PPB", 15, true, true, 2);
        /// <summary>
        /// The two final pairs are not split by modality and are looked up under the plain "DCI"
        /// modality in Append.
        /// </summary>
        private readonly AlphaDCI IN_MULTA_ATRA_DIVER_DCI = new AlphaDCI("IN_MULTA_ATRA_DIVER_DCI", 1);

        private readonly NumericoDCI VL_MULTA_ATRA_DIVER_DCI = new NumericoDCI("VL_MULTA_ATRA_DIVER_DCI", 15, true, true, 2);

        private readonly AlphaDCI IN_TAXA_UTIL_DIVER_DCI = new AlphaDCI("IN_TAXA_UTIL_DIVER_DCI", 1);

        private readonly NumericoDCI VL_TAXA_UTIL_DIVER_DCI = new NumericoDCI("VL_TAXA_UTIL_DIVER_DCI", 15, true, true, 2);

        /// <summary>
        /// Creates the record with code "02" and binds it to the store it reads at write time. A
        /// single instance can be appended repeatedly because Append reassigns all fields each
        /// time.
        /// </summary>
        public Registro02(DCIStore dciStore) : base("02")
        {
            this._dciStore = dciStore;
            // Set before any field is registered. Its effect on the written line is handled by the
            // base record.
            NotIncludeLineDelimiter = true;
            // Fields must be registered here, before the first Append, because AppendLine writes
            // whatever the base record holds.
            AddFields();
        }
        /// <summary>
        /// Registers all 71 fields: the global flag, then 35 indicator/value pairs (12 PE, 9 "PI
        /// com PPB", 12 "PI Sem PPB", 2 plain "DCI"). The call order is the field order the base
        /// record keeps. Moving or dropping a line here changes the record layout even though the
        /// values assigned in Append stay the same.
        /// </summary>
        private void AddFields()
        {
            // The global flag comes first, ahead of every tax pair.
            AddField(IN_MANDADO_JUDIC);
            AddField(IN_TOT_II_DIVER_PE);
            AddField(VL_TOT_II_DIVER_PE);
            AddField(IN_MULTA_MORA_II_DIVER_PE);
            AddField(VL_MULTA_MORA_II_DIVER_PE);
            AddField(IN_JUROS_MORA_II_DIVER_PE);
            AddField(VL_JUROS_MORA_II_DIVER_PE);
            AddField(IN_TOT_IPI_DIVER_PE);
            AddField(VL_TOT_IPI_DIVER_PE);
            AddField(IN_MULTA_MORA_IPI_DIVER_PE);
            AddField(VL_MULTA_MORA_IPI_DIVER_PE);
            AddField(IN_JUROS_MORA_IPI_DIVER_PE);
            AddField(VL_JUROS_MORA_IPI_DIVER_PE);
            AddField(IN_TOT_PIS_DIVER_PE);
            AddField(VL_TOT_PIS_DIVER_PE);
            AddField(IN_MULTA_MORA_PIS_DIVER_PE);
            AddField(VL_MULTA_MORA_PIS_DIVER_PE);
            AddField(IN_JUROS_MORA_PIS_DIVER_PE);
            AddField(VL_JUROS_MORA_PIS_DIVER_PE);
            AddField(IN_TOT_COFINS_DIVER_PE);
            AddField(VL_TOT_COFINS_DIVER_PE);
            AddField(IN_MULTA_MORA_COFINS_DIVER_PE);
            AddField(VL_MULTA_MORA_COFINS_DIVER_PE);
            AddField(IN_JUROS_MORA_COFINS_DIVER_PE);
            AddField(VL_JUROS_MORA_COFINS_DIVER_PE);
            // Start of the nine "PI com PPB" pairs. The sequence jumps from II straight to
            // PIS/PASEP, matching the declarations.
            AddField(IN_TOT_II_DIVER_PI_PPB);
            AddField(VL_TOT_II_DIVER_PI_PPB);
            AddField(IN_MULTA_MORA_II_DIVER_PI_PPB);
            AddField(VL_MULTA_MORA_II_DIVER_PI_PPB);
            AddField(IN_JUROS_MORA_II_DIVER_PI_PPB);
            AddField(VL_JUROS_MORA_II_DIVER_PI_PPB);
            AddField(IN_TOT_PIS_DIVER_PI_PPB);
            AddField(VL_TOT_PIS_DIVER_PI_PPB);
            AddField(IN_MULTA_MORA_PIS_DIVER_PI_PPB);
            AddField(VL_MULTA_MORA_PIS_DIVER_PI_PPB);
            AddField(IN_JUROS_MORA_PIS_DIVER_PI_PPB);
            AddField(VL_JUROS_MORA_PIS_DIVER_PI_PPB);
            AddField(IN_TOT_COFINS_DIVER_PI_PPB);
            AddField(VL_TOT_COFINS_DIVER_PI_PPB);
            AddField(IN_MULTA_MORA_COFINS_DIVER_PI_PPB);
            AddField(VL_MULTA_MORA_COFINS_DIVER_PI_PPB);
            AddField(IN_JURO_MORA_COFINS_DIVER_PI_PPB);
            AddField(VL_JUROS_MORA_COFINS_DIVER_PI_PPB);
            // Start of the twelve "PI Sem PPB" pairs, laid out in the same II, IPI, PIS/PASEP,
            // COFINS order as the PE group.
            AddField(IN_TOT_II_DIVER_PI_SEM_PPB);
            AddField(VL_TOT_II_DIVER_PI_SEM_PPB);
            AddField(IN_MULTA_MORA_II_DIVER_PI_SEM_PPB);
            AddField(VL_MULTA_MORA_II_DIVER_PI_SEM_PPB);
            AddField(IN_JUROS_MORA_II_DIVER_PI_SEM_PPB);
            AddField(VL_JUROS_MORA_II_DIVER_PI_SEM_PPB);
            AddField(IN_TOT_IPI_DIVER_PI_SEM_PPB);
            AddField(VL_TOT_IPI_DIVER_PI_SEM_PPB);
            AddField(IN_MULTA_MORA_IPI_DIVER_PI_SEM_PPB);
            AddField(VL_MULTA_MORA_IPI_DIVER_PI_SEM_PPB);
            AddField(IN_JUROS_MORA_IPI_DIVER_PI_SEM_PPB);
            AddField(VL_JUROS_MORA_IPI_DIVER_PI_SEM_PPB);
            AddField(IN_TOT_PIS_DIVER_PI_SEM_PPB);
            AddField(VL_TOT_PIS_DIVER_PI_SEM_PPB);
            AddField(IN_MULTA_MORA_PIS_DIVER_PI_SEM_PPB);
            AddField(VL_MULTA_MORA_PIS_DIVER_PI_SEM_PPB);
            AddField(IN_JUROS_MORA_PIS_DIVER_PI_SEM_PPB);
            AddField(VL_JUROS_MORA_PIS_DIVER_PI_SEM_PPB);
            AddField(IN_TOT_COFINS_DIVER_PI_SEM_PPB);
            AddField(VL_TOT_COFINS_DIVER_PI_SEM_PPB);
            AddField(IN_MULTA_MORA_COFINS_DIVER_PI_SEM_PPB);
            AddField(VL_MULTA_MORA_COFINS_DIVER_PI_SEM_PPB);
            AddField(IN_JUROS_MORA_COFINS_DIVER_PI_SEM_PPB);
            AddField(VL_JUROS_MORA_COFINS_DIVER_PI_SEM_PPB);
            // The last two pairs close the record: late-filing fine, then usage fee.
            AddField(IN_MULTA_ATRA_DIVER_DCI);
            AddField(VL_MULTA_ATRA_DIVER_DCI);
            AddField(IN_TAXA_UTIL_DIVER_DCI);
            AddField(VL_TAXA_UTIL_DIVER_DCI);
        }

        /// <summary>
        /// Fills every field from the current settings and then writes one line. Every one of the
        /// 71 fields is assigned on each call, so no value from an earlier call can leak into the
        /// next line. The chaveRegistroSuperior arguments take no part in building this record.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            #region DCI - PE

            // Example: with Mandado true this writes "S" even if MandadosJudiciais holds no entry
            // for any tax line, because the per-line indicators below are computed independently.
            IN_MANDADO_JUDIC.Value = _dciStore.setting.Mandado ? "S" : "N";
            // Each line below pairs an indicator with a value for the same (modality, description)
            // key. Example: if the only entry is Modalidade "DCI - PE", Descricao "COFINS", Valor
            // 1234.56, then IN_TOT_COFINS_DIVER_PE becomes "S" and VL_TOT_COFINS_DIVER_PE becomes
            // 1234.56. Every other indicator becomes "N" and every other value becomes the zero
            // fallback.
            IN_TOT_II_DIVER_PE.Value = ExistsMandadoBy("DCI - PE", "Imposto de Importação");
            VL_TOT_II_DIVER_PE.Value = GetMandadoValueBy("DCI - PE", "Imposto de Importação");
            // Matching is exact text equality, case and accents included. An entry must carry
            // "Multa de mora II" with a lowercase m to be found here, while the IPI, PIS/PASEP and
            // COFINS fine descriptions use "Multa de Mora".
            IN_MULTA_MORA_II_DIVER_PE.Value = ExistsMandadoBy("DCI - PE", "Multa de mora II");
            VL_MULTA_MORA_II_DIVER_PE.Value = GetMandadoValueBy("DCI - PE", "Multa de mora II");
            IN_JUROS_MORA_II_DIVER_PE.Value = ExistsMandadoBy("DCI - PE", "Juros de Mora II");
            VL_JUROS_MORA_II_DIVER_PE.Value = GetMandadoValueBy("DCI - PE", "Juros de Mora II");

            IN_TOT_IPI_DIVER_PE.Value = ExistsMandadoBy("DCI - PE", "Imposto sobre Produtos Industrializados");
            VL_TOT_IPI_DIVER_PE.Value = GetMandadoValueBy("DCI - PE", "Imposto sobre Produtos Industrializados");
            IN_MULTA_MORA_IPI_DIVER_PE.Value = ExistsMandadoBy("DCI - PE", "Multa de Mora IPI");
            VL_MULTA_MORA_IPI_DIVER_PE.Value = GetMandadoValueBy("DCI - PE", "Multa de Mora IPI");
            IN_JUROS_MORA_IPI_DIVER_PE.Value = ExistsMandadoBy("DCI - PE", "Juros de Mora IPI");
            VL_JUROS_MORA_IPI_DIVER_PE.Value = GetMandadoValueBy("DCI - PE", "Juros de Mora IPI");

            IN_TOT_PIS_DIVER_PE.Value = ExistsMandadoBy("DCI - PE", "PIS/PASEP");
            VL_TOT_PIS_DIVER_PE.Value = GetMandadoValueBy("DCI - PE", "PIS/PASEP");
            IN_MULTA_MORA_PIS_DIVER_PE.Value = ExistsMandadoBy("DCI - PE", "Multa de Mora PIS/PASEP");
            VL_MULTA_MORA_PIS_DIVER_PE.Value = GetMandadoValueBy("DCI - PE", "Multa de Mora PIS/PASEP");
            IN_JUROS_MORA_PIS_DIVER_PE.Value = ExistsMandadoBy("DCI - PE", "Juros de Mora PIS/PASEP");
            VL_JUROS_MORA_PIS_DIVER_PE.Value = GetMandadoValueBy("DCI - PE", "Juros de Mora PIS/PASEP");

            IN_TOT_COFINS_DIVER_PE.Value = ExistsMandadoBy("DCI - PE", "COFINS");
            VL_TOT_COFINS_DIVER_PE.Value = GetMandadoValueBy("DCI - PE", "COFINS");
            IN_MULTA_MORA_COFINS_DIVER_PE.Value = ExistsMandadoBy("DCI - PE", "Multa de Mora COFINS");
            VL_MULTA_MORA_COFINS_DIVER_PE.Value = GetMandadoValueBy("DCI - PE", "Multa de Mora COFINS");
            IN_JUROS_MORA_COFINS_DIVER_PE.Value = ExistsMandadoBy("DCI - PE", "Juros de Mora COFINS");
            VL_JUROS_MORA_COFINS_DIVER_PE.Value = GetMandadoValueBy("DCI - PE", "Juros de Mora COFINS");

            #endregion

            #region DCI - PI com PPB

            // The modality text here is "DCI - PI com PPB" with lowercase "com". The next group
            // uses "DCI - PI Sem PPB" with a capital S, and entries must use the same spelling to
            // match.
            IN_TOT_II_DIVER_PI_PPB.Value = ExistsMandadoBy("DCI - PI com PPB", "Imposto de Importação");
            VL_TOT_II_DIVER_PI_PPB.Value = GetMandadoValueBy("DCI - PI com PPB", "Imposto de Importação");
            IN_MULTA_MORA_II_DIVER_PI_PPB.Value = ExistsMandadoBy("DCI - PI com PPB", "Multa de mora II");
            VL_MULTA_MORA_II_DIVER_PI_PPB.Value = GetMandadoValueBy("DCI - PI com PPB", "Multa de mora II");
            IN_JUROS_MORA_II_DIVER_PI_PPB.Value = ExistsMandadoBy("DCI - PI com PPB", "Juros de Mora II");
            VL_JUROS_MORA_II_DIVER_PI_PPB.Value = GetMandadoValueBy("DCI - PI com PPB", "Juros de Mora II");

            IN_TOT_PIS_DIVER_PI_PPB.Value = ExistsMandadoBy("DCI - PI com PPB", "PIS/PASEP");
            VL_TOT_PIS_DIVER_PI_PPB.Value = GetMandadoValueBy("DCI - PI com PPB", "PIS/PASEP");
            IN_MULTA_MORA_PIS_DIVER_PI_PPB.Value = ExistsMandadoBy("DCI - PI com PPB", "Multa de Mora PIS/PASEP");
            VL_MULTA_MORA_PIS_DIVER_PI_PPB.Value = GetMandadoValueBy("DCI - PI com PPB", "Multa de Mora PIS/PASEP");
            IN_JUROS_MORA_PIS_DIVER_PI_PPB.Value = ExistsMandadoBy("DCI - PI com PPB", "Juros de Mora PIS/PASEP");
            VL_JUROS_MORA_PIS_DIVER_PI_PPB.Value = GetMandadoValueBy("DCI - PI com PPB", "Juros de Mora PIS/PASEP");

            IN_TOT_COFINS_DIVER_PI_PPB.Value = ExistsMandadoBy("DCI - PI com PPB", "COFINS");
            VL_TOT_COFINS_DIVER_PI_PPB.Value = GetMandadoValueBy("DCI - PI com PPB", "COFINS");
            IN_MULTA_MORA_COFINS_DIVER_PI_PPB.Value = ExistsMandadoBy("DCI - PI com PPB", "Multa de Mora COFINS");
            VL_MULTA_MORA_COFINS_DIVER_PI_PPB.Value = GetMandadoValueBy("DCI - PI com PPB", "Multa de Mora COFINS");
            IN_JURO_MORA_COFINS_DIVER_PI_PPB.Value = ExistsMandadoBy("DCI - PI com PPB", "Juros de Mora COFINS");
            VL_JUROS_MORA_COFINS_DIVER_PI_PPB.Value = GetMandadoValueBy("DCI - PI com PPB", "Juros de Mora COFINS");

            // These "PI Sem PPB" lookups sit inside the same region as the "PI com PPB" lookups
            // but query a different modality string.
            IN_TOT_II_DIVER_PI_SEM_PPB.Value = ExistsMandadoBy("DCI - PI Sem PPB", "Imposto de Importação");
            VL_TOT_II_DIVER_PI_SEM_PPB.Value = GetMandadoValueBy("DCI - PI Sem PPB", "Imposto de Importação");
            IN_MULTA_MORA_II_DIVER_PI_SEM_PPB.Value = ExistsMandadoBy("DCI - PI Sem PPB", "Multa de mora II");
            VL_MULTA_MORA_II_DIVER_PI_SEM_PPB.Value = GetMandadoValueBy("DCI - PI Sem PPB", "Multa de mora II");
            IN_JUROS_MORA_II_DIVER_PI_SEM_PPB.Value = ExistsMandadoBy("DCI - PI Sem PPB", "Juros de Mora II");
            VL_JUROS_MORA_II_DIVER_PI_SEM_PPB.Value = GetMandadoValueBy("DCI - PI Sem PPB", "Juros de Mora II");

            IN_TOT_IPI_DIVER_PI_SEM_PPB.Value = ExistsMandadoBy("DCI - PI Sem PPB", "Imposto sobre Produtos Industrializados");
            VL_TOT_IPI_DIVER_PI_SEM_PPB.Value = GetMandadoValueBy("DCI - PI Sem PPB", "Imposto sobre Produtos Industrializados");
            IN_MULTA_MORA_IPI_DIVER_PI_SEM_PPB.Value = ExistsMandadoBy("DCI - PI Sem PPB", "Multa de Mora IPI");
            VL_MULTA_MORA_IPI_DIVER_PI_SEM_PPB.Value = GetMandadoValueBy("DCI - PI Sem PPB", "Multa de Mora IPI");
            IN_JUROS_MORA_IPI_DIVER_PI_SEM_PPB.Value = ExistsMandadoBy("DCI - PI Sem PPB", "Juros de Mora IPI");
            VL_JUROS_MORA_IPI_DIVER_PI_SEM_PPB.Value = GetMandadoValueBy("DCI - PI Sem PPB", "Juros de Mora IPI");

            IN_TOT_PIS_DIVER_PI_SEM_PPB.Value = ExistsMandadoBy("DCI - PI Sem PPB", "PIS/PASEP");
            VL_TOT_PIS_DIVER_PI_SEM_PPB.Value = GetMandadoValueBy("DCI - PI Sem PPB", "PIS/PASEP");
            IN_MULTA_MORA_PIS_DIVER_PI_SEM_PPB.Value = ExistsMandadoBy("DCI - PI Sem PPB", "Multa de Mora PIS/PASEP");
            VL_MULTA_MORA_PIS_DIVER_PI_SEM_PPB.Value = GetMandadoValueBy("DCI - PI Sem PPB", "Multa de Mora PIS/PASEP");
            IN_JUROS_MORA_PIS_DIVER_PI_SEM_PPB.Value = ExistsMandadoBy("DCI - PI Sem PPB", "Juros de Mora PIS/PASEP");
            VL_JUROS_MORA_PIS_DIVER_PI_SEM_PPB.Value = GetMandadoValueBy("DCI - PI Sem PPB", "Juros de Mora PIS/PASEP");

            IN_TOT_COFINS_DIVER_PI_SEM_PPB.Value = ExistsMandadoBy("DCI - PI Sem PPB", "COFINS");
            VL_TOT_COFINS_DIVER_PI_SEM_PPB.Value = GetMandadoValueBy("DCI - PI Sem PPB", "COFINS");
            IN_MULTA_MORA_COFINS_DIVER_PI_SEM_PPB.Value = ExistsMandadoBy("DCI - PI Sem PPB", "Multa de Mora COFINS");
            VL_MULTA_MORA_COFINS_DIVER_PI_SEM_PPB.Value = GetMandadoValueBy("DCI - PI Sem PPB", "Multa de Mora COFINS");
            IN_JUROS_MORA_COFINS_DIVER_PI_SEM_PPB.Value = ExistsMandadoBy("DCI - PI Sem PPB", "Juros de Mora COFINS");
            VL_JUROS_MORA_COFINS_DIVER_PI_SEM_PPB.Value = GetMandadoValueBy("DCI - PI Sem PPB", "Juros de Mora COFINS");

            // Uses the bare modality "DCI", so entries stored under any of the more specific
            // modalities do not count toward these two pairs.
            IN_MULTA_ATRA_DIVER_DCI.Value = ExistsMandadoBy("DCI", "Multa por Atraso");
            VL_MULTA_ATRA_DIVER_DCI.Value = GetMandadoValueBy("DCI", "Multa por Atraso");
            IN_TAXA_UTIL_DIVER_DCI.Value = ExistsMandadoBy("DCI", "Taxa de Utilização");
            VL_TAXA_UTIL_DIVER_DCI.Value = GetMandadoValueBy("DCI", "Taxa de Utilização");

            #endregion

            // Writing happens only after every field value has been set, so the line reflects the
            // complete state of this call.
            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Returns "S" when at least one court-order entry has exactly this modality and
        /// description, otherwise "N". It scans the whole list on each call, and Append calls it 35
        /// times per line.
        /// </summary>
        private string ExistsMandadoBy(string Modalidade, string Descricao)
        {
            // Any stops at the first match, so duplicate entries still produce a single "S".
            if (!_dciStore.setting.MandadosJudiciais.Any(c => c.Modalidade == Modalidade && c.Descricao == Descricao))
            {
                return "N";
            }

            return "S";
        }

        /// <summary>
        /// Returns the Valor of a court-order entry matching the same key that ExistsMandadoBy
        /// checks. It can therefore disagree with the indicator only through what the extension
        /// method returns.
        /// </summary>
        private decimal GetMandadoValueBy(string Modalidade, string Descricao)
        {
            // The three-argument FirstOrDefault takes the match predicate, a selector for Valor
            // and decimal.Zero as the fallback for when no entry matches. With duplicate keys it
            // selects from the first matching entry, so later duplicates are not added in.
            return _dciStore.setting.MandadosJudiciais.FirstOrDefault(c => c.Modalidade == Modalidade && c.Descricao == Descricao, d => d.Valor, decimal.Zero);
        }
    }
}
