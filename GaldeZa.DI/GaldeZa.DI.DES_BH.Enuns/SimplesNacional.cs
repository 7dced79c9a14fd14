/*
 * Supplies the three fixed rows of the SimplesNacional lookup table, keyed by SimplesNacionalEnum.
 * On OnBeforeLoadValues, the handler calls Remove on each row that DBGaldeZa.GetAll returns for
 * this type, then sets InicialValues to the three pairs.
 */
using Obberel.DI;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES_BH.Enuns;

namespace GaldeZa.DI.DES_BH.Enuns
{
    public class SimplesNacional : TableAdapterDomain<SimplesNacionalEnum>
    {
        public SimplesNacional()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += SimplesNacional_OnBeforeLoadValues;
        }

        void SimplesNacional_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            List<SimplesNacional> SimplesNacional = DBGaldeZa.GetAll<SimplesNacional>();

            if (SimplesNacional.Any())
            {
                SimplesNacional.ForEach(c => c.Remove());
            }

            // Each entry binds one enum member to its text, so a member added to
            // SimplesNacionalEnum needs a matching entry here to get a row.
            InicialValues = new List<TableAdapter>()
            {
                new SimplesNacional() { ID = SimplesNacionalEnum.OptanteMEEPP    , Description = "Optante ME/EPP"}  
              , new SimplesNacional() { ID = SimplesNacionalEnum.NaoOptante      , Description = "Não Optante"}  
              , new SimplesNacional() { ID = SimplesNacionalEnum.OptanteMEI      , Description = "Optante MEI"        
              }            
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "SimplesNacional";
        }
    }
}
