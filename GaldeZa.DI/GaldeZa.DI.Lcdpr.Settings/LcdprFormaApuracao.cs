/*
 * Defines a lookup domain over LcdprFormaApuracaoEnum whose entries are supplied from code. Before
 * values load, the handler registered in the constructor replaces InicialValues with two entries,
 * one for each listed enum member, and each entry has a description.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.Lcdpr.Settings
{
    public class LcdprFormaApuracao : TableAdapterDomain<LcdprFormaApuracaoEnum>
    {
        public LcdprFormaApuracao() : base(Definition.TableName)
        {
            this.OnBeforeLoadValues += LcdprFormaApuracao_OnBeforeLoadValues;
        }

        /// <summary>
        /// Builds a new list on every load, so the two entries are fresh instances each time.
        /// </summary>
        private void LcdprFormaApuracao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            base.InicialValues = new List<TableAdapter>()
            {
                new LcdprFormaApuracao() { ID = LcdprFormaApuracaoEnum.LivroCaixa, Description = "Livro Caixa" },
                new LcdprFormaApuracao() { ID = LcdprFormaApuracaoEnum.ApuracaoLucro, Description = "Apuração do lucro" },
            };
        }
        public struct Definition
        {
            public static readonly string TableName = "LcdprFormaApuracao";
        }
    }
}
