/*
 * Supplies the two-entry value set for the LcdprVersao table, Versão 1.1 and Versão 1.3, keyed by
 * LcdprVersaoEnum. The entries are built into InicialValues whenever OnBeforeLoadValues fires.
 */
using Obberel.DI;
using System.Collections.Generic;
using GaldeZa.Tipos.Eventos;

namespace GaldeZa.DI.Lcdpr.Settings
{
    public class LcdprVersao : TableAdapterDomain<LcdprVersaoEnum>
    {
        public LcdprVersao() : base(Definition.TableName)
        {
            OnBeforeLoadValues += LcdprVersao_OnBeforeLoadValues;
        }

        private void LcdprVersao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new LcdprVersao {ID = LcdprVersaoEnum.Versao11, Description = "Versão 1.1"},                  
                new LcdprVersao {ID = LcdprVersaoEnum.Versao13, Description = "Versão 1.3"}          
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "LcdprVersao";
        }
    }
}
