/*
 * Defines the AtividadeSpedFiscal lookup table, keyed by AtividadeSpedFiscalEnum, and supplies its
 * initial rows through the base class's before-load event.
 */
namespace GaldeZa.DI.SpedFiscal
{
    using Obberel.DI;
    using System.Collections.Generic;
 
    public class AtividadeSpedFiscal : TableAdapterDomain<AtividadeSpedFiscalEnum>
    {
        public AtividadeSpedFiscal() : base(Definition.TableName)
        {
            OnBeforeLoadValues += OnOnBeforeLoadValues;
        }
        public struct Definition
        {
            public static readonly string TableName = nameof(AtividadeSpedFiscal);
        }

        /// <summary>
        /// Runs when the base class raises OnBeforeLoadValues and replaces InicialValues with
        /// exactly two entries, each pairing an enum value with its description text.
        /// </summary>
        private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            InicialValues = new List<TableAdapter>
                                {
                                    new AtividadeSpedFiscal{ID = AtividadeSpedFiscalEnum.IndustrialEquiparadoIndustrial, Description = "Industrial ou equiparado a industrial"},
                                    new AtividadeSpedFiscal{ID = AtividadeSpedFiscalEnum.Outros, Description = "Outros"}                                                 
                                };
        }
    }
}
