/*
 * Domain table of service types keyed by TipoServicoPrestadoEnum. Just before its values are
 * loaded, it supplies five seed rows, AD, ED, NP, SG and SU, each with a description.
 */
using System.Collections.Generic;
using Obberel.DI;
using GaldeZa.DI.Sped.Repositories;

namespace GaldeZa.DI.DMS
{
    public class TipoServicoPrestado : TableAdapterDomain<TipoServicoPrestadoEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "TipoServicoPrestadoEnum";
        }

        public TipoServicoPrestado()
            : base(Definition.TableName)
        {
            // Every instance subscribes in its constructor, including the seed rows built in the
            // handler.
            OnBeforeLoadValues += OnOnBeforeLoadValues;
        }

        private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            // Builds a new list each time the event fires, so the seed values replace any earlier
            // InicialValues.
            InicialValues = new List<TableAdapter>()
            {
                new TipoServicoPrestado(){ID = TipoServicoPrestadoEnum.AD, Description = "Instituições Financeiras e Administradoras de Cartões de Créditos"},                                   
                new TipoServicoPrestado(){ID = TipoServicoPrestadoEnum.ED, Description = "Educação"},
                new TipoServicoPrestado(){ID = TipoServicoPrestadoEnum.NP, Description = "Não Prestadores de Serviços (Não Importa Cupom Fiscal)"},
                new TipoServicoPrestado(){ID = TipoServicoPrestadoEnum.SG, Description = "Outros Serviços Gerais Tributados pelo ISS"},
                new TipoServicoPrestado(){ID = TipoServicoPrestadoEnum.SU, Description = "Sociedade Uni-Profissional "},
            };
        }
    }
}
