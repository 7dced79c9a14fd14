/*
 * Defines the DiaProcessStatus lookup table keyed by DiaProcessStatusType. A handler that runs
 * before values are loaded supplies four initial rows, each pairing a status with a Portuguese
 * description.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DIA
{
    public class ProcessStatusDia : TableAdapterDomain<DiaProcessStatusType>
    {
        #region Builder
        public ProcessStatusDia() :
            base(Definition.TableName)
        {
            base.OnBeforeLoadValues += DiaProcessStatus_OnBeforeLoadValues;
        }


        /// <summary>
        /// Builds a new list each time the event fires. Every entry is itself a ProcessStatusDia,
        /// so each one subscribes its own handler when constructed.
        /// </summary>
        private void DiaProcessStatus_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            base.InicialValues = new List<TableAdapter>
            {
                new ProcessStatusDia
                {
                     ID = DiaProcessStatusType.None,
                     Description = "Não Informado"
                },
                   new ProcessStatusDia
                {
                     ID = DiaProcessStatusType.Open,
                     Description = "Em Aberto"
                },
                  new ProcessStatusDia
                {
                     ID = DiaProcessStatusType.Processed,
                     Description = "Processado"
                },
                new ProcessStatusDia
                {
                     ID = DiaProcessStatusType.Validate,
                     Description = "Validado"
                }
             };
        }        
       
        /// <summary>
        /// Runs the default constructor first, so the handler is attached before CopyBy copies from
        /// the given instance.
        /// </summary>
        public ProcessStatusDia(ProcessStatusDia pDiaProcessStatus)
            : this()
        {
            CopyBy(pDiaProcessStatus);
        }
        #endregion

        #region Definition
        public struct Definition
        {
            public static readonly string TableName = "DiaProcessStatus";
        }
        #endregion
    }
}
