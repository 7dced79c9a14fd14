/*
 * Supplies the fixed value set for the LcdprTipoDocumento table, keyed by LcdprTipoDocumentoEnum.
 * Whenever OnBeforeLoadValues fires, the handler fills InicialValues with six entries, from Nota
 * Fiscal through Outros, each pairing one enum member with its description.
 */
using Obberel.DI;
using System.Collections.Generic;
using GaldeZa.Tipos.Eventos;

namespace GaldeZa.DI.Lcdpr.Settings
{
    public class LcdprTipoDocumento : TableAdapterDomain<LcdprTipoDocumentoEnum>
    {
        public LcdprTipoDocumento() : base(Definition.TableName)
        {
            OnBeforeLoadValues += LcdprTipoDocumento_OnBeforeLoadValues;
        }

        /// <summary>
        /// Entries are listed in the order they are added to InicialValues, and a fresh list
        /// replaces the previous one on each raise.
        /// </summary>
        private void LcdprTipoDocumento_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new LcdprTipoDocumento {ID = LcdprTipoDocumentoEnum.NotaFiscal, Description = "Nota Fiscal"},                  
                new LcdprTipoDocumento {ID = LcdprTipoDocumentoEnum.Fatura, Description = "Fatura"},
                new LcdprTipoDocumento {ID = LcdprTipoDocumentoEnum.Recibo, Description = "Recibo"},
                new LcdprTipoDocumento {ID = LcdprTipoDocumentoEnum.Contrato, Description = "Contrato"},
                new LcdprTipoDocumento {ID = LcdprTipoDocumentoEnum.FolhadePagamento, Description = "Folha de Pagamento"},
                new LcdprTipoDocumento {ID = LcdprTipoDocumentoEnum.Outros, Description = "Outros"}
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "LcdprTipoDocumento";
        }
    }
}
