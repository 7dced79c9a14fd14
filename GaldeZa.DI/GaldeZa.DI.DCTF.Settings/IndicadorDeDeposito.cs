/*
 * Provides the three deposit-indicator choices keyed by IndicadorDepositoEnum. The constructor
 * hooks OnBeforeLoadValues, and the handler sets InicialValues to one new instance per member,
 * each labelled from Definition. ListaSuspensoes stores the chosen value in its IndicativoDeposito
 * field.
 */
using Obberel.DI;

namespace GaldeZa.DI.DCTF.Settings
{
    public class IndicadorDeDeposito : TableAdapterDomain<IndicadorDepositoEnum>
    {
        #region Definição da DI
        public struct Definition
        {
            public static readonly string TableName = "IndicadorDeDepositoMITEnum";
            public static readonly string DescricaoNaoPreenchido = "Não Preenchido";
            public static readonly string DescricaoSim = "Sim";
            public static readonly string DescricaoNao = "Não";
        }
        #endregion

        public IndicadorDeDeposito() : base(Definition.TableName)
        {
            OnBeforeLoadValues += IndicadorDeDeposito_OnBeforeLoadValues;
        }

        private void IndicadorDeDeposito_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Replaced on each firing, not extended; NaoPreenchido is listed first, so it gets its
            // own entry and label like the two real answers.
            InicialValues = new System.Collections.Generic.List<TableAdapter>
            {
                new IndicadorDeDeposito(){ID = IndicadorDepositoEnum.NaoPreenchido, Description = Definition.DescricaoNaoPreenchido},
                new IndicadorDeDeposito(){ID = IndicadorDepositoEnum.Sim, Description = Definition.DescricaoSim},
                new IndicadorDeDeposito(){ID = IndicadorDepositoEnum.Nao, Description = Definition.DescricaoNao},
            };
        }
    }
}
