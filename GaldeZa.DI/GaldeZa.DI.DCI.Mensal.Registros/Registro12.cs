/*
 * Builds one record with the code "12" for each line item of an incoming document, holding the
 * supplier identifier, series, number, item, issue date, CFOP, two S/N flags, quantity, unit value
 * and an obsolete-total amount. Callers must use the overload that takes a DCIDocumentoDeEntrada,
 * which fills the fields and writes one line; the generic Append override only throws.
 */
using System;
using GaldeZa.DI.DCI.Mensal.Registros.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DCI.Mensal.Registros
{
    public class Registro12 : RegistroDCI
    {
        private readonly AlphaDCI NR_CNPJ_FORNECEDOR = new AlphaDCI("NR_CNPJ_FORNECEDOR", 14);
        private readonly AlphaDCI NR_SERIE_NF_AQUIS = new AlphaDCI("NR_SERIE_NF_AQUIS", 5);
        private readonly NumericoDCI NR_NF_AQUIS = new NumericoDCI("NR_NF_AQUIS", 6, true, true, 0);
        private readonly NumericoDCI NR_ITEM_NF_AQUIS = new NumericoDCI("NR_ITEM_NF_AQUIS", 3, true, true, 0);
        private readonly DataDCI DT_EMISS_NF_AQUIS = new DataDCI("DT_EMISS_NF_AQUIS", true, 8);
        private readonly AlphaDCI CD_CFOP_NF_AQUIS = new AlphaDCI("CD_CFOP_NF_AQUIS", 4);
        private readonly AlphaDCI IN_DL_288_67_NFA = new AlphaDCI("IN_DL_288_67_NFA", 1);
        private readonly AlphaDCI IN_OBSOLE_RESIDUO_NFA = new AlphaDCI("IN_OBSOLE_RESIDUO_NFA", 1);
        private readonly NumericoDCI QT_PROD_UNID_NFA = new NumericoDCI("QT_PROD_UNID_NFA", 14, true, true, 5);
        private readonly NumericoDCI VL_PROD_UNID_NFA = new NumericoDCI("VL_PROD_UNID_NFA", 20, true, true, 7);
        private readonly NumericoDCI VL_TOT_PROD_OBSOLE_NFA = new NumericoDCI("VL_TOT_PROD_OBSOLE_NFA", 15, true, true, 2);

        /// <summary>
        /// Registers the fields once. Each Append then overwrites their values, so one instance can
        /// write many lines.
        /// </summary>
        public Registro12() : base("12")
        {
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        private void AddFields()
        {
            AddField(NR_CNPJ_FORNECEDOR);
            AddField(NR_SERIE_NF_AQUIS);
            AddField(NR_NF_AQUIS);
            AddField(NR_ITEM_NF_AQUIS);
            AddField(DT_EMISS_NF_AQUIS);
            AddField(CD_CFOP_NF_AQUIS);
            AddField(IN_DL_288_67_NFA);
            AddField(IN_OBSOLE_RESIDUO_NFA);
            AddField(QT_PROD_UNID_NFA);
            AddField(VL_PROD_UNID_NFA);
            AddField(VL_TOT_PROD_OBSOLE_NFA);
        }

        /// <summary>
        /// This form cannot work here because the record needs a DCIDocumentoDeEntrada, so any call
        /// through the base signature throws NotSupportedException.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, DCIDocumentoDeEntrada dciDocumentoDeEntrada)
        {
            // The supplier field takes CNPJInternadorParaArquivo from the document, not some other
            // CNPJ property.
            NR_CNPJ_FORNECEDOR.Value = dciDocumentoDeEntrada.CNPJInternadorParaArquivo;
            NR_SERIE_NF_AQUIS.Value = dciDocumentoDeEntrada.Serie;
            NR_NF_AQUIS.Value = dciDocumentoDeEntrada.Serial;
            NR_ITEM_NF_AQUIS.Value = dciDocumentoDeEntrada.LineNum;
            DT_EMISS_NF_AQUIS.Value = dciDocumentoDeEntrada.DataEmissao;
            CD_CFOP_NF_AQUIS.Value = dciDocumentoDeEntrada.CFOP;
            // The two boolean flags are written as "S" for true and "N" for false.
            IN_DL_288_67_NFA.Value = dciDocumentoDeEntrada.DecretoLei ? "S" : "N";
            IN_OBSOLE_RESIDUO_NFA.Value = dciDocumentoDeEntrada.Obsolescencia ? "S" : "N";
            QT_PROD_UNID_NFA.Value = dciDocumentoDeEntrada.QuantidadeComercial;
            VL_PROD_UNID_NFA.Value = dciDocumentoDeEntrada.ValorUnitario;
            // The total is filled only for obsolete items: quantity times unit value, for example
            // 2.5 × 4.00 = 10.00. When Obsolescencia is false it is written as 0, even though the
            // quantity and unit value above are still written.
            VL_TOT_PROD_OBSOLE_NFA.Value = dciDocumentoDeEntrada.Obsolescencia ? dciDocumentoDeEntrada.QuantidadeComercial * dciDocumentoDeEntrada.ValorUnitario : 0;

            // Called only after every field is set for this document, so each line reflects only
            // the current item.
            AppendLine(stringBuilder);
        }
    }
}
