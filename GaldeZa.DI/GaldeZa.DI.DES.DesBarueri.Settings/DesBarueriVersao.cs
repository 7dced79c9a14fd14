/*
 * Domain table of Barueri file versions. When the adapter is about to load its values, the handler
 * registered in the constructor supplies the initial rows: a single entry with ID Versao3 and
 * description V100.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DES.DesBarueri.Settings
{
    public class DesBarueriVersao : TableAdapterDomain<DesBarueriVersaoEnum>
    {
        public DesBarueriVersao() : base(Definition.TableName)
        {
            OnBeforeLoadValues += DesBarueriVersao_OnBeforeLoadValues;
        }

        private void DesBarueriVersao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>()
            {
                new DesBarueriVersao() { ID=DesBarueriVersaoEnum.Versao3 , Description = "V100" }
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "DesBarueriVersaoEnum";
        }
    }
}
