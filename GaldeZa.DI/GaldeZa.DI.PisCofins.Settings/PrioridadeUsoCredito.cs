/*
 * Supplies the three credit-use priority options. The constructor passes the table name to the
 * domain base and subscribes a handler that, when OnBeforeLoadValues is raised, sets InicialValues
 * to entries built from PrioridadeUsoCreditoEnum.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PrioridadeUsoCredito : TableAdapterDomain<PrioridadeUsoCreditoEnum>
    {
        #region Construtores

        public PrioridadeUsoCredito() : base(Definition.TableName)
        {
            OnBeforeLoadValues += PrioridadeUsoCredito_OnBeforeLoadValues;
        }

        #endregion Construtores

        #region Eventos

        private void PrioridadeUsoCredito_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // NaoInformado comes first, before the two priorities. Each entry is a new
            // PrioridadeUsoCredito and so subscribes its own handler.
            InicialValues = new List<TableAdapter>
            {
                new PrioridadeUsoCredito {ID = PrioridadeUsoCreditoEnum.NaoInformado, Description = "Não Informado"},
                new PrioridadeUsoCredito {ID = PrioridadeUsoCreditoEnum.PriorizarCreditoAtual, Description = "Priorizar Crédito Atual"},
                new PrioridadeUsoCredito {ID = PrioridadeUsoCreditoEnum.PriorizarCreditoAnterior, Description = "Priorizar Crédito Anterior"}
            };
        }

        #endregion Eventos

        #region Estruturas

        public struct Definition
        {
            public static readonly string TableName = "PrioridadeUsoCredito";
        }

        #endregion Estruturas
    }
}
