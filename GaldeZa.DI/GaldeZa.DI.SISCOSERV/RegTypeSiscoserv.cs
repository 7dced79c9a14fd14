/*
 * Builds a lookup table named "RegTypeSiscoserv" keyed by RegTypeEnum. Its constructor hooks the
 * base class's before-load event, which supplies three initial rows with Portuguese descriptions.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.SISCOSERV
{
    public class RegTypeSiscoserv : TableAdapterDomain<RegTypeEnum>
    {
        #region 

        public struct Definition
        {
            public readonly static string TableName = "RegTypeSiscoserv";
        }

        #endregion

        public RegTypeSiscoserv() : base(Definition.TableName)
        {
            base.OnBeforeLoadValues += RegType_OnBeforeLoadValues;
        }

        private void RegType_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Each time the event fires, a new list is assigned rather than added to, so the
            // initial rows are rebuilt instead of piling up across loads.
            base.InicialValues = new List<TableAdapter>()
            {
                new RegTypeSiscoserv(){ ID = RegTypeEnum.NFS,           Description = "Descrição Pedido de Compra."},
                new RegTypeSiscoserv(){ ID = RegTypeEnum.PagRec,        Description = "Descrição Pagamentos/Recebimentos."},
                new RegTypeSiscoserv(){ ID = RegTypeEnum.Pedido,        Description = "Descrição Pedido de Venda."}
            };
        }
    }
}
