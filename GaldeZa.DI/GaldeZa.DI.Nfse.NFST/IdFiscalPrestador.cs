/*
 * Defines the IdFiscalPrestador domain table, whose rows are keyed by IdFiscalPrestadorEnum. The
 * constructor hooks OnBeforeLoadValues, so that whenever the base adapter raises it, InicialValues
 * is replaced with three fixed seed rows.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.Nfse.NFST
{
    public class IdFiscalPrestador : TableAdapterDomain<IdFiscalPrestadorEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "IdFiscalPrestador";
        }

        public IdFiscalPrestador() : base(Definition.TableName)
        {
            OnBeforeLoadValues += ServicoTomadoAutenticador_OnBeforeLoadValues;
        }

        private void ServicoTomadoAutenticador_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // A new list is built on each raise, and each row is a new instance that pairs one
            // enum member with its display label.
            InicialValues = new List<TableAdapter>()
            {
                new IdFiscalPrestador () { ID = IdFiscalPrestadorEnum.Nenhum, Description = "Nenhum" },
                new IdFiscalPrestador () { ID = IdFiscalPrestadorEnum.Cnpj, Description = "CNPJ" },
                new IdFiscalPrestador () { ID = IdFiscalPrestadorEnum.CnpjIm, Description = "CNPJ / IM" }
            };
        }
    }
}
