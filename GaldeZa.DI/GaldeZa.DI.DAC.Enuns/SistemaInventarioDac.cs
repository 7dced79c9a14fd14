/*
 * Lookup table for SistemaInventarioDacEnum, registered under the name in Definition.TableName.
 * The constructor subscribes to the base class's OnBeforeLoadValues event. The handler then fills
 * InicialValues with two new instances of this class, Anual and Periodico, each with an ID and a
 * Description.
 */
using GaldeZa.DI.DAC.Enuns;
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DAC.Enuns
{
    public class SistemaInventarioDac : TableAdapterDomain<SistemaInventarioDacEnum>
    {
        public SistemaInventarioDac()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += SistemaInventarioDacEnum_OnBeforeLoadValues;
        }

        private void SistemaInventarioDacEnum_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new SistemaInventarioDac { ID = SistemaInventarioDacEnum.Anual, Description = "Anual" },
                new SistemaInventarioDac { ID = SistemaInventarioDacEnum.Periodico, Description = "Periódico" }
            };
        }



        public struct Definition
        {
            public static readonly string TableName = "SistemaInventarioDacEnum";
        }
    }
}
