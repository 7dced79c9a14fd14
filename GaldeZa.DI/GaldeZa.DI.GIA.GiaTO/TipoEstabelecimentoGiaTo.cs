/*
 * Defines the lookup table of GIA establishment types, keyed by TipoEstabelecimentoGiaToEnum and
 * stored under the table name in Definition. Its before-load handler supplies the initial rows
 * through InicialValues.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.GIA.GiaTO
{
    public class TipoEstabelecimentoGiaTo : TableAdapterDomain<TipoEstabelecimentoGiaToEnum>
    {
        public TipoEstabelecimentoGiaTo() : base(Definition.TableName)
        {
            OnBeforeLoadValues += OnOnBeforeLoadValues;
        }

        private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            // Each entry is a new instance whose constructor also subscribes this handler. The
            // list of three rows, Único, Matriz and Filial, replaces InicialValues each time the
            // event fires.
            InicialValues = new List<TableAdapter>
            {
                new TipoEstabelecimentoGiaTo {ID = TipoEstabelecimentoGiaToEnum.Unico, Description = "Único"},
                new TipoEstabelecimentoGiaTo {ID = TipoEstabelecimentoGiaToEnum.Matriz, Description = "Matriz"},
                new TipoEstabelecimentoGiaTo {ID = TipoEstabelecimentoGiaToEnum.Filial, Description = "Filial"},
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "TipoEstabelecimentoGiaToEnum";
        }
    }
}
