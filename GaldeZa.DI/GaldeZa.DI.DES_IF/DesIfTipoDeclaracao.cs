/*
 * Domain table of declaration types keyed by DesIfTipoDeclaracaoEnum, stored under
 * Definition.TableName. Before values load, the handler supplies two initial rows: Normal and
 * Retificadora.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DES_IF
{
    public class DesIfTipoDeclaracao :TableAdapterDomain<DesIfTipoDeclaracaoEnum>
    {
        public DesIfTipoDeclaracao()
            :base(Definition.TableName)
        {
            OnBeforeLoadValues += DesIfTipoDeclaracao_OnBeforeLoadValues;
        }

        private void DesIfTipoDeclaracao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The list is rebuilt on every OnBeforeLoadValues event, and each entry is a new
            // DesIfTipoDeclaracao whose constructor subscribes its own handler.
            InicialValues = new List<TableAdapter>()
            {
                new DesIfTipoDeclaracao()
                {
                    ID=DesIfTipoDeclaracaoEnum.Normal,
                    Description = "Normal"
                },
                new DesIfTipoDeclaracao()
                {
                    ID=DesIfTipoDeclaracaoEnum.Retificadora,
                    Description = "Retificadora"
                },
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "DesIfTipoDeclaracaoEnum";
        }
    }
}
