/*
 * Lookup table for FinalidadeDacEnum, registered under the name "FinalidadeDacEnum" held in
 * Definition.TableName. The constructor hooks OnBeforeLoadValues. The handler then sets
 * InicialValues to two entries, Original and Retificadora, each with a descriptive remittance
 * text.
 */
using GaldeZa.DI.DAC.Enuns;
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DAC.Enuns
{
    public class FinalidadeDac : TableAdapterDomain<FinalidadeDacEnum>
    {
        public FinalidadeDac()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += className_OnBeforeLoadValues;
        }

        private void className_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new FinalidadeDac { ID = FinalidadeDacEnum.Original, Description =  "Remessa do arquivo original."},
                new FinalidadeDac { ID = FinalidadeDacEnum.Retificadora, Description = "Remessa do arquivo Retificadora." }
            };
        }

       

        public struct Definition
        {
            public static readonly string TableName = "FinalidadeDacEnum";
        }
    }
}
