/*
 * Lookup domain for the DDS movement indication, keyed by DDSIndicacaoMovimentoEnum and backed by
 * the table named in Definition; its two rows come from a handler hooked up in the constructor.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DDS
{
    public class DDSIndicacaoMovimento : TableAdapterDomain<DDSIndicacaoMovimentoEnum>
    {
        public DDSIndicacaoMovimento() : base( Definition.TableName )
        {
            OnBeforeLoadValues += className_OnBeforeLoadValues;
        }

        /// <summary>
        /// Runs on OnBeforeLoadValues and replaces InicialValues with exactly two rows, Sem and
        /// Com.
        /// </summary>
        private void className_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new DDSIndicacaoMovimento { ID = DDSIndicacaoMovimentoEnum.Sem, Description = "Sem Movimento"},
                new DDSIndicacaoMovimento { ID = DDSIndicacaoMovimentoEnum.Com, Description = "Com Movimento"}
            };

        }

        public struct Definition
        {
            public static readonly string TableName = "DDSIndicacaoMovimento";
        }
    }
}
