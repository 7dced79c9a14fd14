/*
 * Defines the DDSVersao domain table over DDSVersaoEnum. Just before its values load, the handler
 * sets the initial values to one entry, Versao1000 with description "1000", replacing any list set
 * before.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DDS.Settings
{
    public class DDSVersao : TableAdapterDomain<DDSVersaoEnum>
    {
        public DDSVersao()
            : base(Definition.TableName)
        {
            this.OnBeforeLoadValues += new TableAdapterEventHandler(DDSVersao_OnBeforeLoadValues);
        }

        private void DDSVersao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            this.InicialValues = new List<TableAdapter>()
            {
                new DDSVersao()
                {
                    ID = DDSVersaoEnum.Versao1000,
                    Description = "1000"
                }
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "DDSVersao";
        }
    }

}
