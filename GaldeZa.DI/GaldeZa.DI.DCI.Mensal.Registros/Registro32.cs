/*
 * Builds one record of type "32" that ties an input item to a product code. The constructor
 * registers seven fields in a fixed order. The typed Append fills those fields from a
 * DCIInvoiceItem and the caller's product code, then writes them through AppendLine. The inherited
 * params-based Append throws NotSupportedException, so callers must use the typed overload.
 */
using GaldeZa.DI.DCI.Mensal.Registros.Campos;
using GaldeZa.DI.Sped;
using System;

namespace GaldeZa.DI.DCI.Mensal.Registros
{
    public class Registro32 : RegistroDCI
    {
        private readonly AlphaDCI FILLER01 = new AlphaDCI("FILLER01", 3);
        private readonly AlphaDCI CD_INT_PRODUTO = new AlphaDCI("CD_INT_PRODUTO", 15);
        private readonly AlphaDCI CD_INT_INSUMO = new AlphaDCI("CD_INT_INSUMO", 15);
        private readonly AlphaDCI CD_NCM_INSUMO = new AlphaDCI("CD_NCM_INSUMO", 8);
        private readonly AlphaDCI NM_INT_INSUMO = new AlphaDCI("NM_INT_INSUMO", 45);
        private readonly AlphaDCI NM_UNID_MED_INSUMO = new AlphaDCI("NM_UNID_MED_INSUMO", 20);
        private readonly NumericoDCI QT_INSUMO_POR_PROD = new NumericoDCI("QT_INSUMO_POR_PROD", 14, true, true, 5);

        public Registro32() : base("32")
        {
            NotIncludeLineDelimiter = true;

            AddFields();
        }

        private void AddFields()
        {
            // These calls set the order in which the fields are registered with the base record.
            AddField(FILLER01);
            AddField(CD_INT_PRODUTO);
            AddField(CD_INT_INSUMO);
            AddField(CD_NCM_INSUMO);
            AddField(NM_INT_INSUMO);
            AddField(NM_UNID_MED_INSUMO);
            AddField(QT_INSUMO_POR_PROD);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) // Not need
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The field objects are instance state shared across calls, so every value is overwritten
        /// here before writing. After a call the instance holds only the last record's data.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, DCIInvoiceItem insumo, string codProduto)
        {
            FILLER01.Value = "000";
            CD_INT_PRODUTO.Value = codProduto;
            // Codes longer than 15 characters keep only their first 15. For example, a
            // 20-character code keeps characters 0 to 14, and shorter codes pass unchanged. A null
            // CodigoProduto would throw at the Length check.
            CD_INT_INSUMO.Value = insumo.CodigoProduto.Length > 15 ? insumo.CodigoProduto.Substring(0, 15) : insumo.CodigoProduto;
            CD_NCM_INSUMO.Value = insumo.NCM;
            NM_INT_INSUMO.Value = insumo.DescricaoProduto;
            NM_UNID_MED_INSUMO.Value = insumo.UnidadeComercial;
            QT_INSUMO_POR_PROD.Value = insumo.QuantidadePorProduto;

            AppendLine(stringBuilder);
        }
    }
}
