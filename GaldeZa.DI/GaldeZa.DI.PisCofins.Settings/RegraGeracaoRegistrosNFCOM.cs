/*
 * Lookup table of the rules for generating NFCOM registers, stored under a table named after the
 * class. Before its values load, the handler rebuilds InicialValues with two entries. "Nenhum"
 * applies no grouping. The other groups by fiscal model, series, issue date, payment form and the
 * prepaid indicator. Each entry is an instance of this class holding an enum ID and a description.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class RegraGeracaoRegistrosNFCOM : TableAdapterDomain<RegraGeracaoRegistrosNFCOMEnum>
    {
        #region Public Definitions

        public struct Definition
        {
            /// <summary>
            /// The table name resolves to "RegraGeracaoRegistrosNFCOM".
            /// </summary>
            public static readonly string TableName = nameof(RegraGeracaoRegistrosNFCOM);
        }

        #endregion Public Definitions

        #region Public Constructors

        public RegraGeracaoRegistrosNFCOM() : base(Definition.TableName)
        {
            // This handler fills this class's values despite the D750 in its name.
            OnBeforeLoadValues += AgruparRegistroD750_OnBeforeLoadValues;
        }
        #endregion Public Constructors

        #region Private Methods
        private void AgruparRegistroD750_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Replaced on every load, so the list always holds exactly these two options.
            InicialValues = new List<TableAdapter>  {
            {
                new RegraGeracaoRegistrosNFCOM{
                ID = RegraGeracaoRegistrosNFCOMEnum.Nenhum,
                Description = "Nenhum"
            }},
            {
                new RegraGeracaoRegistrosNFCOM
             {
                ID = RegraGeracaoRegistrosNFCOMEnum.ModFiscalSerieDtEmissãoDoc,
                Description = "Modelo fiscal, Série, Data Emissão do Documento, Forma de pagamento Ind. Prepago"
            }},
            };
        }
        #endregion Private Methods
    }
}
