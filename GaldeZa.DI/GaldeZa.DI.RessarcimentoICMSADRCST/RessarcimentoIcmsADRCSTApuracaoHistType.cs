/*
 * Defines the lookup domain for history types, keyed by HistTypeEnum, which the history records
 * store as the integer TipoHist. The constructor hooks a handler that supplies the initial values
 * just before the base class loads them. The copy constructor builds a fresh instance first and
 * then copies field values from the source.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.RessarcimentoICMSADRCST
{
    public class RessarcimentoIcmsADRCSTApuracaoHistType : TableAdapterDomain<HistTypeEnum>
    {        
        /// <summary>
        /// Construtor
        /// </summary>
	    public RessarcimentoIcmsADRCSTApuracaoHistType()
            : base("RessarcimentoIcmsADRCSTApuracaoHistType")
        {            
            OnBeforeLoadValues += RessarcimentoIcmsADRCSTApuracaoHistType_OnBeforeLoadValues;
        }

        private void RessarcimentoIcmsADRCSTApuracaoHistType_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The list is reassigned each time the event fires, so the same five entries result on
            // every load. Each entry pairs an enum value with its display text.
            InicialValues = new List<TableAdapter>
            {
                new RessarcimentoIcmsADRCSTApuracaoHistType { ID = HistTypeEnum.RemoveMov, Description = "Remoção de Movimento" },
                new RessarcimentoIcmsADRCSTApuracaoHistType { ID = HistTypeEnum.Cancellation, Description = "Apuração Cancelada" },
                new RessarcimentoIcmsADRCSTApuracaoHistType { ID = HistTypeEnum.UpdateMov, Description = "Movimento Atualizado" },
                new RessarcimentoIcmsADRCSTApuracaoHistType { ID = HistTypeEnum.RecalcMov, Description = "Apuração Recalculada" },
                new RessarcimentoIcmsADRCSTApuracaoHistType { ID = HistTypeEnum.Closed, Description = "Apuração Fechada" }
            };
        }

        /// <summary>
        /// Copia 
        /// </summary>
        /// <param name="ressarcimentoIcmsADRCSTApuracaoHistType"></param>
        public RessarcimentoIcmsADRCSTApuracaoHistType(RessarcimentoIcmsADRCSTApuracaoHistType ressarcimentoIcmsADRCSTApuracaoHistType)
                 : this()
        {
            // Because this() runs first, the copy also has the load handler attached.
            CopyBy(ressarcimentoIcmsADRCSTApuracaoHistType);
        }
    }
}
