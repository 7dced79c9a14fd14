/*
 * Defines the lot status lookup table StatusLoteSiscoserv, with each status enum value paired with
 * a Portuguese label.
 */
using Obberel.DI;
using Obberel.DI.Attributes;
using Obberel.DI.B1.Fields;
using static TaxOne.Tipos.Enums;
using System.Collections.Generic;

namespace GaldeZa.DI.SISCOSERV
{
    public class StatusLoteSiscoserv : TableAdapterDomain<StatusLoteEnum>
    {
        public StatusLoteSiscoserv() : base(Definition.TableName)
        {
            OnBeforeLoadValues += StatusLote_OnBeforeLoadValues;
        }

        private void StatusLote_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Rows supplied just before values load: New ("Novo") and Processed ("Processado"),
            // which ServiceSiscoserv sets after writing a lot's zip files.
            InicialValues = new List<TableAdapter>()
            {
                new StatusLoteSiscoserv {ID = StatusLoteEnum.New, Description = "Novo"},
                new StatusLoteSiscoserv {ID = StatusLoteEnum.Processed, Description = "Processado"},
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "StatusLoteSiscoserv";
        }
    }
}
