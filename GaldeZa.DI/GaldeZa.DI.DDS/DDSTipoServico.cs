/*
 * Lookup domain for the DDS service type, keyed by DdsTipoServicoEnum; like the other DDS domains,
 * its constructor hooks OnBeforeLoadValues so the fixed rows are supplied just before loading.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DDS
{
    public class DDSTipoServico : TableAdapterDomain<DdsTipoServicoEnum>
    {
        public DDSTipoServico() : base( Definition.TableName )
        {
            OnBeforeLoadValues += className_OnBeforeLoadValues;
        }

        /// <summary>
        /// Replaces InicialValues with six rows, one per listed DdsTipoServicoEnum member, from
        /// general ISS services through the declaration of services taken, each paired with its
        /// Portuguese description.
        /// </summary>
        private void className_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new DDSTipoServico { ID = DdsTipoServicoEnum.ServicosEmGeralIss, Description = "Serviços em geral tributados pelo ISS"},
                new DDSTipoServico { ID = DdsTipoServicoEnum.IssComAutorizacaoEspecifica, Description = "Serviços tributados pelo ISS com autorização específica"},
                new DDSTipoServico { ID = DdsTipoServicoEnum.InstituicaoFinanceira, Description = "Serviços executados por Instituição Financeira"},
                new DDSTipoServico { ID = DdsTipoServicoEnum.EmpresasEducacao, Description = "Serviços executados por Empresas de Educação"},
                new DDSTipoServico { ID = DdsTipoServicoEnum.RegimeDeEstimativa, Description = "Empresas enquadradas no regime de estimativa"},
                new DDSTipoServico { ID = DdsTipoServicoEnum.ServicosTomados, Description = "Para Declaração dos Serviços Tomados"}
            };

        }

        /// <summary>
        /// Table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DDSTipoServico";
        }
    }
}
