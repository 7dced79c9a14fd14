/*
 * Provides the three process-indicator choices keyed by IndicadorDoProcessoEnum. The constructor
 * hooks OnBeforeLoadValues, and the handler sets InicialValues to one new instance per member,
 * each labelled from Definition. ListaSuspensoes stores the chosen value in its IndicadorProcesso
 * field.
 */
using Obberel.DI;

namespace GaldeZa.DI.DCTF.Settings
{
    public class IndicadorDoProcesso : TableAdapterDomain<IndicadorDoProcessoEnum>
    {
        #region Definição da DI
        public struct Definition
        {
            public static readonly string TableName = "IndicadorDoProcessoMITEnum";
            public static readonly string DescricaoNaoPreenchido = "Não Preenchido";
            public static readonly string DescricaoSim = "Sim";
            public static readonly string DescricaoNao = "Não";
        }
        #endregion

        public IndicadorDoProcesso() : base(Definition.TableName)
        {
            OnBeforeLoadValues += IndicadorDoProcesso_OnBeforeLoadValues;
        }

        private void IndicadorDoProcesso_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Rebuilt on every firing, so the list always holds exactly these three entries,
            // starting with NaoPreenchido.
            InicialValues = new System.Collections.Generic.List<TableAdapter>
            {
                new IndicadorDoProcesso(){ID = IndicadorDoProcessoEnum.NaoPreenchido, Description = Definition.DescricaoNaoPreenchido},
                new IndicadorDoProcesso(){ID = IndicadorDoProcessoEnum.Sim, Description = Definition.DescricaoSim},
                new IndicadorDoProcesso(){ID = IndicadorDoProcessoEnum.Nao, Description = Definition.DescricaoNao},
            };
        }
    }
}
