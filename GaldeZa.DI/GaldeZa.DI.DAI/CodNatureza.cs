/*
 * Defines the natureza code domain over the CodNatureza table. Whenever the base raises
 * OnBeforeLoadValues, it supplies two fixed entries: Venda as VENDA and Locacao as LOCAÇÃO.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DAI
{
    public class CodNatureza : TableAdapterDomain<CodNaturezaEnum>
    {
        public CodNatureza() : base(Definition.TableName)
        {
            OnBeforeLoadValues += CodNatureza_OnBeforeLoadValues;
        }

        private void CodNatureza_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // A fresh list is built on each event and replaces any earlier InicialValues.
            InicialValues = new List<TableAdapter>()
            {
                new CodNatureza {ID = CodNaturezaEnum.Venda,Description = "VENDA"},
                new CodNatureza {ID = CodNaturezaEnum.Locacao,Description = "LOCAÇÃO"}
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "CodNatureza";
        }
    }


}
