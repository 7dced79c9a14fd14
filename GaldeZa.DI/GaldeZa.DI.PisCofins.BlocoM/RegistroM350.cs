/*
 * Writes one M350 line for each entry in the store's M350Records, copying five values from the
 * entry into reusable field objects and then calling AppendLine. The constructor registers the
 * given child records in the base Registros collection and then adds the five fields, whose
 * registration order sets the column order of every line.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM350 : Registro
    {
        /// <summary>
        /// Append reads M350Records from this store on each call, so the lines reflect the store's
        /// contents at write time rather than at construction.
        /// </summary>
        private readonly IContribStore _storeContrib;

        /// <summary>
        /// The field objects are shared across rows: Append overwrites every Value before each
        /// AppendLine, so no row keeps a value from the row before it.
        /// </summary>
        private readonly Numerico _valorTotalFolha = new("VL_TOT_FOL", 19, true, false, 2);
        private readonly Numerico _totalExclusoesBase = new("VL_EXC_BC", 19, true, false, 2);
        private readonly Numerico _totalBaseCalculo = new("VL_TOT_BC", 19, true, false, 2);
        private readonly Numerico _aliquotaPisFolha = new("ALIQ_PIS_FOL", 6, true, false, 2);
        private readonly Numerico _totalContribuicaoFolha = new("VL_TOT_CONT_FOL", 19, true, false, 2);

        public RegistroM350(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos) : base("M350")
        {
            _storeContrib = storeContrib;

            // Children go into the base Registros collection before the fields are registered.
            registrosFilhos.ForEach(c => Registros.Add(c));

            AddFields();
        }

        /// <summary>
        /// The order of these calls is the column order of the emitted line, so reordering them
        /// changes the layout.
        /// </summary>
        private void AddFields()
        {
            AddField(_valorTotalFolha);
            AddField(_totalExclusoesBase);
            AddField(_totalBaseCalculo);
            AddField(_aliquotaPisFolha);
            AddField(_totalContribuicaoFolha);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // An empty M350Records yields no output at all, not a blank line.
            foreach (PisCofinsM350 m350 in _storeContrib.M350Records)
            {
                _valorTotalFolha.Value = m350.ValorTotalFolhaSalarios;
                _totalExclusoesBase.Value = m350.ValorTotalExclusoesBaseCalculo;
                _totalBaseCalculo.Value = m350.ValorTotalBaseCalculo;
                _aliquotaPisFolha.Value = m350.AliquotaPISPASEPFolhaSalarios;
                _totalContribuicaoFolha.Value = m350.ValorTotalContribuiçaoSocialSobreFolhaSalarios;

                // AppendLine reads the fields' current values, so it has to follow all five
                // assignments.
                AppendLine(stringBuilder);
            }
        }
    }
}
