/*
 * Lookup domain over EmissorDaAutorizacaoEnum, stored under the table name in
 * Definition.TableName. Each time OnBeforeLoadValues fires, the handler assigns a new list of two
 * rows, Municipal and Nacional, to InicialValues. Each row is built with the parameterless
 * constructor.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.Nfse
{
    public class EmissorDaAutorizacao : TableAdapterDomain<EmissorDaAutorizacaoEnum>
    {

        public struct Definition
        {
            public static readonly string TableName = "EmissorDeAutorizacao";
        }

        public EmissorDaAutorizacao() : base(Definition.TableName)
        {
            OnBeforeLoadValues += EmissorDeAutorizacao_OnBeforeLoadValues;
        }

        private void EmissorDeAutorizacao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>()
            {
                new EmissorDaAutorizacao
                {
                    ID = EmissorDaAutorizacaoEnum.Municipal,
                    Description = "Municipal"
                },
                new EmissorDaAutorizacao
                {
                    ID = EmissorDaAutorizacaoEnum.Nacional,
                    Description = "Nacional"
                }
            };
        }

    }
}
