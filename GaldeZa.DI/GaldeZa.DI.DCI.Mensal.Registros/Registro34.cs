/*
 * Writes records of type "34" that describe the acquisition invoice behind an input. Each record
 * carries the supplier identifier, series, number, item, issue date, CFOP, an S/N flag, and the
 * unit quantity and value. The public Append sums QtdDest1 to QtdDest4 over the grouped items and
 * writes one record for each destination with a positive sum, in order 1 to 4. Records from one
 * call repeat the same document and input data and differ only in CD_LOCAL_DESTINO. The
 * params-based Append override throws NotSupportedException.
 */
using GaldeZa.DI.DCI.Mensal.Registros.Campos;
using GaldeZa.DI.Sped;
using System;
using System.Linq;

namespace GaldeZa.DI.DCI.Mensal.Registros
{
    public class Registro34 : RegistroDCI
    {
        private readonly AlphaDCI NR_CNPJ_FORNECEDOR = new AlphaDCI("NR_CNPJ_FORNECEDOR", 14);
        private readonly AlphaDCI NR_SERIE_NF_AQUIS = new AlphaDCI("NR_SERIE_NF_AQUIS", 5);
        private readonly NumericoDCI NR_NF_AQUIS = new NumericoDCI("NR_NF_AQUIS", 6, true, true, 0);
        private readonly NumericoDCI NR_ITEM_NF_AQUIS = new NumericoDCI("NR_NF_AQUIS", 3, true, true, 0);
        private readonly DataDCI DT_EMISS_NF_AQUIS = new DataDCI("DT_EMISS_NF_AQUIS", true, 8);
        private readonly AlphaDCI CD_CFOP_NF_AQUIS = new AlphaDCI("CD_CFOP_NF_AQUIS", 4);
        private readonly AlphaDCI IN_DL_288_67_NFA = new AlphaDCI("IN_DL_288_67_NFA", 1);
        private readonly NumericoDCI QT_INSUMO_UNID_NFA = new NumericoDCI("QT_INSUMO_UNID_NFA", 14, true, true, 5);
        private readonly NumericoDCI VL_INSUMO_UNID_NFA = new NumericoDCI("VL_INSUMO_UNID_NFA", 20, true, true, 7);
        private readonly AlphaDCI CD_INT_INSUMO = new AlphaDCI("CD_INT_INSUMO", 15);
        private readonly AlphaDCI CD_LOCAL_DESTINO = new AlphaDCI("CD_LOCAL_DESTINO", 1);

        public Registro34() : base("34")
        {
            NotIncludeLineDelimiter = true;

            AddFields();
        }

        private void AddFields()
        {
            // The order of these calls is the order in which the fields are registered with the
            // base record.
            AddField(NR_CNPJ_FORNECEDOR);
            AddField(NR_SERIE_NF_AQUIS);
            AddField(NR_NF_AQUIS);
            AddField(NR_ITEM_NF_AQUIS);
            AddField(DT_EMISS_NF_AQUIS);
            AddField(CD_CFOP_NF_AQUIS);
            AddField(IN_DL_288_67_NFA);
            AddField(QT_INSUMO_UNID_NFA);
            AddField(VL_INSUMO_UNID_NFA);
            AddField(CD_INT_INSUMO);
            AddField(CD_LOCAL_DESTINO);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) // Not need
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The grouped items decide only which destinations get a record. No quantity from the
        /// group reaches the fields, unlike the "33" records. With all four sums at zero or below,
        /// nothing is written.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, DCIDocumentoDeEntrada dciDocumentoDeEntrada, DCIInvoiceItem insumo, System.Linq.IGrouping<object, DCIInvoiceItem> itensAgrupados)
        {
            if (itensAgrupados.Sum(c => c.QtdDest1) > 0)
                AppendRegistroPorCodDestino(stringBuilder, dciDocumentoDeEntrada, insumo, 1);
            if (itensAgrupados.Sum(c => c.QtdDest2) > 0)
                AppendRegistroPorCodDestino(stringBuilder, dciDocumentoDeEntrada, insumo, 2);
            if (itensAgrupados.Sum(c => c.QtdDest3) > 0)
                AppendRegistroPorCodDestino(stringBuilder, dciDocumentoDeEntrada, insumo, 3);
            if (itensAgrupados.Sum(c => c.QtdDest4) > 0)
                AppendRegistroPorCodDestino(stringBuilder, dciDocumentoDeEntrada, insumo, 4);
        }

        /// <summary>
        /// Every field comes from the entry document except two: CD_INT_INSUMO, taken from insumo,
        /// and the destination code. All shared field objects are overwritten before AppendLine.
        /// </summary>
        private void AppendRegistroPorCodDestino(IStringBuilder stringBuilder, DCIDocumentoDeEntrada dciDocumentoDeEntrada, DCIInvoiceItem insumo, int codDestino)
        {
            NR_CNPJ_FORNECEDOR.Value = dciDocumentoDeEntrada.CNPJInternadorParaArquivo;
            NR_SERIE_NF_AQUIS.Value = dciDocumentoDeEntrada.Serie;
            NR_NF_AQUIS.Value = dciDocumentoDeEntrada.Serial;
            NR_ITEM_NF_AQUIS.Value = dciDocumentoDeEntrada.LineNum;
            DT_EMISS_NF_AQUIS.Value = dciDocumentoDeEntrada.DataEmissao;
            CD_CFOP_NF_AQUIS.Value = dciDocumentoDeEntrada.CFOP;
            // DecretoLei drives two fields: the flag becomes "S" or "N", and the unit value is
            // written only when it is true, otherwise 0. For example, DecretoLei false with
            // ValorUnitario 12.5 writes "N" and 0.
            IN_DL_288_67_NFA.Value = dciDocumentoDeEntrada.DecretoLei ? "S" : "N";
            QT_INSUMO_UNID_NFA.Value = dciDocumentoDeEntrada.QuantidadeComercial;
            VL_INSUMO_UNID_NFA.Value = dciDocumentoDeEntrada.DecretoLei ? dciDocumentoDeEntrada.ValorUnitario : 0;
            // CodigoProduto is assigned as is, and no 15-character cut is applied in this method.
            CD_INT_INSUMO.Value = insumo.CodigoProduto;
            // This is the only value that changes between the records written for one document and
            // input.
            CD_LOCAL_DESTINO.Value = codDestino;

            AppendLine(stringBuilder);
        }
    }
}
