/*
 * Lookup table for MetodoCalculoEstoqueDacEnum, registered under the name in Definition.TableName.
 * The constructor subscribes a handler to OnBeforeLoadValues. The handler replaces InicialValues
 * with two instances of this class, CustoMedio ("Custo Médio") and Peps ("PEPS"), each with its ID
 * and Description.
 */
using GaldeZa.DI.DAC.Enuns;
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DAC.Enuns
{
    public class MetodoCalculoEstoqueDac : TableAdapterDomain<MetodoCalculoEstoqueDacEnum>
    {
        public MetodoCalculoEstoqueDac()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += FormaTributacaoLucro_OnBeforeLoadValues;
        }

        private void FormaTributacaoLucro_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new MetodoCalculoEstoqueDac { ID = MetodoCalculoEstoqueDacEnum.CustoMedio, Description = "Custo Médio" },
                new MetodoCalculoEstoqueDac { ID = MetodoCalculoEstoqueDacEnum.Peps, Description = "PEPS" }
            };
        }

       

        public struct Definition
        {
            public static readonly string TableName = "MetodoCalculoEstoqueEnum";
        }
    }
}
