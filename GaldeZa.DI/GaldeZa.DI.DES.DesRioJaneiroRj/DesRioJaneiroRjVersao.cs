/*
 * Domain table of Rio de Janeiro DES file versions, keyed by DesRioJaneiroRjVersaoEnum. Before
 * values load, the handler sets InicialValues to a single entry, Versao3 labelled "Versão 3.1", so
 * a new version needs its own entry in that list.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DES.DesRioJaneiroRj
{
    public class DesRioJaneiroRjVersao : TableAdapterDomain<DesRioJaneiroRjVersaoEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "DesRioJaneiroRjVersaoEnum";
        }

        public DesRioJaneiroRjVersao() : base(Definition.TableName)
        {
            OnBeforeLoadValues += DesRioJaneiroRjVersao_OnBeforeLoadValues;
        }

        private void DesRioJaneiroRjVersao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new DesRioJaneiroRjVersao {ID = DesRioJaneiroRjVersaoEnum.Versao3, Description = "Versão 3.1"}
            };
        }
    }
}
