/*
 * Defines the tax regime domain table, stored as TaxRegimeNfe, whose rows are keyed by
 * TaxRegimeEnum. Just before values load, the handler supplies four rows: not informed, Simples
 * Nacional, Simples Nacional over the gross revenue sublimit, and the normal regime.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.Nfse
{
    public class TaxRegime : TableAdapterDomain<TaxRegimeEnum>
    {
        public TaxRegime() : base(Definition.TableName)
        {
            OnBeforeLoadValues += TaxRegime_OnBeforeLoadValues;
        }

        private void TaxRegime_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Each seed row is a fresh TaxRegime whose ID is the enum member and whose Description
            // is its Portuguese label.
            InicialValues = new List<TableAdapter>
            {
                new TaxRegime {ID = TaxRegimeEnum.None, Description = "Não informado"},
                new TaxRegime {ID = TaxRegimeEnum.Simple, Description = "Simples Nacional"},
                new TaxRegime
                {
                    ID = TaxRegimeEnum.Excess, Description = "Simples Nacional – excesso de sublimite de receita bruta"
                },
                new TaxRegime {ID = TaxRegimeEnum.Normal, Description = "Regime Normal"}
            };
        }
        
        public TaxRegime(TaxRegime pTaxRegimeEnum) : this()
        {
            CopyBy(pTaxRegimeEnum);
        }

        public struct Definition
        {
            public static readonly string TableName = "TaxRegimeNfe";
        }
    }
}
