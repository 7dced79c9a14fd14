/*
 * Describes the XmlTypeEnum values as a table-backed domain named XmlTypeEcf. The constructor
 * passes that name to TableAdapterDomain and subscribes to OnBeforeLoadValues. When the event
 * fires, the handler supplies the starting rows, one XmlType per listed enum value, each paired
 * with a display description.
 */
#region Usings.

using Obberel.DI;
using System;
using System.Collections.Generic;
#endregion

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls
{
    public class XmlType : TableAdapterDomain<XmlTypeEnum>
    {
        #region Property & Variables.

        public struct Definition
        {
            public static readonly String TableName = "XmlTypeEcf";
        }

        #endregion


        public XmlType() : base(XmlType.Definition.TableName)
        {
            OnBeforeLoadValues += XmlType_OnBeforeLoadValues;
        }

        private void XmlType_OnBeforeLoadValues(object sender, Obberel.DI.TableAdapterEventArgs e)
        {
            // Nine rows are given: None as "Nenhum" plus the eight types XmlFactory can build. The
            // list is rebuilt each time the event fires.
            InicialValues = new List<TableAdapter>()
            {
                new XmlType() {ID = XmlTypeEnum.None, Description = "Nenhum" },
                new XmlType() {ID = XmlTypeEnum.Nfe310, Description = "NFe310" },
                new XmlType() {ID = XmlTypeEnum.Nfe400, Description = "NFe400" },
                new XmlType() {ID = XmlTypeEnum.EventCancel, Description = "Event. Cancelamento" },
                new XmlType() {ID = XmlTypeEnum.CFeSat, Description = "CFeSat" },
                new XmlType() {ID = XmlTypeEnum.CFeSatCancel, Description = "CFeSat Cancel." },
                new XmlType() {ID = XmlTypeEnum.CFeEcf, Description = "CF-e ECF" },
                new XmlType() {ID = XmlTypeEnum.CFeEcfCancel, Description = "CF-e ECF Cancel." },
                new XmlType() {ID = XmlTypeEnum.EventCancelInut, Description = "Event. Cancelamento Inut." }
            };
        }
    }
}
