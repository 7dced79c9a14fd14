/*
 * Lookup table for EncerramentoAtividadesDacEnum, registered under Definition.TableName. The
 * constructor subscribes to the base OnBeforeLoadValues event. The handler then replaces
 * InicialValues with two entries, Sim and Nao. Each entry is a new instance of this class with its
 * ID and Description set.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DAC.Enuns
{
    public class EncerramentoAtividadesDac : TableAdapterDomain<EncerramentoAtividadesDacEnum>
    {
        public EncerramentoAtividadesDac()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += className_OnBeforeLoadValues;
        }

        private void className_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
               new EncerramentoAtividadesDac { ID = EncerramentoAtividadesDacEnum.Sim ,Description  = "Sim"},
               new EncerramentoAtividadesDac { ID = EncerramentoAtividadesDacEnum.Nao ,Description  = "Nao"}
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "EncerramentoAtividadesDac";
        }
    }
}
