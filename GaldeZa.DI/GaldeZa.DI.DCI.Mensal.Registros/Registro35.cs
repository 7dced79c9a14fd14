using System;
using System.Linq;
using GaldeZa.DI.DCI.Mensal.Registros.Campos;
using GaldeZa.DI.Sped;
using Environment = System.Environment;

namespace GaldeZa.DI.DCI.Mensal.Registros
{
    /// <summary>
    /// Each instance reuses the same field objects for every record it writes, so each record must
    /// set every field before AppendLine.
    /// </summary>
    public class Registro35 : RegistroDCI
    {
        /// <summary>
        /// Número de Registro da Declaração de importacação (SISCOMEX)
        /// </summary>
        private readonly NumericoDCI NR_DI = new NumericoDCI("NR_DI", 10);

        /// <summary>
        /// Número de Registro da Declaração de importacação antiga (SISCOMEX)
        /// </summary>
        private readonly NumericoDCI NR_DI_ANTIGA = new NumericoDCI("NR_DI_ANTIGA", 15);

        /// <summary>
        /// Número de Adição da DI
        /// </summary>
        private readonly NumericoDCI NR_ADICAO_DI = new NumericoDCI("NR_ADICAO_DI", 3);

        /// <summary>
        /// Número de Item da Adição da DI
        /// </summary>
        private readonly NumericoDCI NR_ITEM_ADICAO = new NumericoDCI("NR_ITEM_ADICAO", 2);

        /// <summary>
        /// Indicador de Ato Legal: Decreto Lei no 288/67 (Zona Franca)
        /// </summary>
        private readonly AlphaDCI IN_DL_288_67_DI = new AlphaDCI("IN_DL_288_67_DI", 1);

        /// <summary>
        /// Quantidade de Mercadoria do Registro “50” da DI (Honduras = 7 digitos fixo - 5 inteiros + 2 decimais)
        /// Quantidade de Mercadoria do Registro “50” da DI (Paraguai = 14 digitos fixo - 9 inteiros + 5 decimais) 
        /// </summary>
        private readonly NumericoDCI QT_INSUMO_UNID_INS = new NumericoDCI("QT_INSUMO_UNID_INS", 14, scale: 5);

        /// <summary>
        /// Valor Unitário da Mercadoria (Paraguai)
        /// Valor Unitário da Mercadoria (Honduras)
        /// </summary>
        private readonly NumericoDCI VL_INSUMO_UNID_DI = new NumericoDCI("VL_INSUMO_UNID_DI", 20, scale: 7);

        /// <summary>
        /// Moeda de negociação do Preco Unit do Insumo(Honduras opcional) (Paraguai não é usado)
        /// </summary>
        private readonly NumericoDCI CD_MOEDA_NEG_DI = new NumericoDCI("CD_MOEDA_NEG_DI", 3);

        /// <summary>
        /// Valor Unitário de Frete do Insumo
        /// </summary>
        private readonly NumericoDCI VL_FRETE_UNID_DI = new NumericoDCI("VL_FRETE_UNID_DI", 20, scale: 7);

        /// <summary>
        /// Moeda de negociação do Frete do Insumo (Honduras opcional)
        /// </summary>
        private readonly NumericoDCI CD_MOEDA_FRETE_DI = new NumericoDCI("CD_MOEDA_FRETE_DI", 3);

        /// <summary>
        /// Valor Unitário de Seguro do Insumo
        /// </summary>
        private readonly NumericoDCI VL_SEGURO_UNID_DI = new NumericoDCI("VL_SEGURO_UNID_DI", 20, scale: 7);

        /// <summary>
        /// Moeda de negociação do Seguro do Insumo
        /// </summary>
        private readonly NumericoDCI CD_MOEDA_SEGURO_DI = new NumericoDCI("CD_MOEDA_SEGURO_DI", 3);

        /// <summary>
        /// Código Interno do Insumo
        /// </summary>
        private readonly AlphaDCI CD_INT_INSUMO = new AlphaDCI("CD_INT_INSUMO", 15);

        /// <summary>
        /// Detalhamento da Venda Aduaneira de Origem
        /// </summary>
        private readonly AlphaDCI CD_LOCAL_DESTINO = new AlphaDCI("CD_LOCAL_DESTINO", 1);

        /// <summary>
        /// Indicador de Suspensão PIS COFINS
        /// </summary>
        private readonly AlphaDCI IN_SUSPENSAO_PISCOFINS = new AlphaDCI("IN_SUSPENSAO_PISCOFINS", 1);

        public Registro35() : base("35")
        {
            // Records are written without the leading pipe, as fixed-width columns.
            NotIncludeLineDelimiter = true;

            AddFields();
        }

        /// <summary>
        /// The AddField order is the column order of the output line.
        /// </summary>
        private void AddFields()
        {
            AddField(NR_DI);
            AddField(NR_DI_ANTIGA);
            AddField(NR_ADICAO_DI);
            AddField(NR_ITEM_ADICAO);
            AddField(IN_DL_288_67_DI);
            AddField(QT_INSUMO_UNID_INS);
            AddField(VL_INSUMO_UNID_DI);
            AddField(CD_MOEDA_NEG_DI);
            AddField(VL_FRETE_UNID_DI);
            AddField(CD_MOEDA_FRETE_DI);
            AddField(VL_SEGURO_UNID_DI);
            AddField(CD_MOEDA_SEGURO_DI);
            AddField(CD_INT_INSUMO);
            AddField(CD_LOCAL_DESTINO);
            AddField(IN_SUSPENSAO_PISCOFINS);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // This record needs the document, the insumo and the grouped items, so only the typed
            // overload below can write it.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Writes one record for each destination code 1 to 4 whose quantity, summed over the
        /// group, is positive, in that order. All records share the same data except
        /// CD_LOCAL_DESTINO. If no destination has a positive total, nothing is written.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, DCIDocumentoDeEntrada dciDocumentoDeEntrada, DCIInvoiceItem insumo, IGrouping<object, DCIInvoiceItem> itensAgrupados)
        {
            if (itensAgrupados.Sum(c => c.QtdDest1) > 0)
            {
                AppendRegistroPorCodDestino(stringBuilder, dciDocumentoDeEntrada, insumo, 1);
            }
            if (itensAgrupados.Sum(c => c.QtdDest2) > 0)
            {
                AppendRegistroPorCodDestino(stringBuilder, dciDocumentoDeEntrada, insumo, 2);
            }
            if (itensAgrupados.Sum(c => c.QtdDest3) > 0)
            {
                AppendRegistroPorCodDestino(stringBuilder, dciDocumentoDeEntrada, insumo, 3);
            }
            if (itensAgrupados.Sum(c => c.QtdDest4) > 0)
            {
                AppendRegistroPorCodDestino(stringBuilder, dciDocumentoDeEntrada, insumo, 4);
            }
        }

        private void AppendRegistroPorCodDestino(IStringBuilder stringBuilder, DCIDocumentoDeEntrada dciDocumentoDeEntrada, DCIInvoiceItem insumo, int codDestino)
        {
            // An electronic DI fills NR_DI and zeros the old number, and the reverse otherwise.
            NR_DI.Value = dciDocumentoDeEntrada.DIEletronica ? dciDocumentoDeEntrada.NumeroDI : 0;
            // The old number joins AnoDI, OrgaoDI and SequencialDI as text and parses the result.
            // For example, 98, 123 and 4567 give 981234567. A non-numeric part or a result beyond
            // the long range throws.
            NR_DI_ANTIGA.Value = dciDocumentoDeEntrada.DIEletronica ? 0 : long.Parse(string.Format("{0}{1}{2}", dciDocumentoDeEntrada.AnoDI, dciDocumentoDeEntrada.OrgaoDI, dciDocumentoDeEntrada.SequencialDI));
            // Only an empty AdicaoDIN maps to 0. Any other value must parse as int.
            NR_ADICAO_DI.Value = dciDocumentoDeEntrada.AdicaoDIN == string.Empty ? 0 : int.Parse(dciDocumentoDeEntrada.AdicaoDIN);
            NR_ITEM_ADICAO.Value = dciDocumentoDeEntrada.ItemAdicaoDI;
            IN_DL_288_67_DI.Value = dciDocumentoDeEntrada.DecretoLei ? "S" : "N";
            QT_INSUMO_UNID_INS.Value = dciDocumentoDeEntrada.QuantidadeComercial;
            // Values and currencies are filled only under DecretoLei. Otherwise they are 0, which
            // NumericoDCI writes as an all-zero column.
            VL_INSUMO_UNID_DI.Value = (dciDocumentoDeEntrada.DecretoLei && dciDocumentoDeEntrada.DecretoLei) ? dciDocumentoDeEntrada.ProdutoValorUnitario : 0;
            CD_MOEDA_NEG_DI.Value = (dciDocumentoDeEntrada.DecretoLei && dciDocumentoDeEntrada.DecretoLei) ? dciDocumentoDeEntrada.ProdutoMoeda : 0;
            VL_FRETE_UNID_DI.Value = (dciDocumentoDeEntrada.DecretoLei && dciDocumentoDeEntrada.DecretoLei) ? dciDocumentoDeEntrada.FreteValorUnitario : 0;
            CD_MOEDA_FRETE_DI.Value = (dciDocumentoDeEntrada.DecretoLei && dciDocumentoDeEntrada.DecretoLei) ? dciDocumentoDeEntrada.FreteMoeda : 0;
            VL_SEGURO_UNID_DI.Value = (dciDocumentoDeEntrada.DecretoLei && dciDocumentoDeEntrada.DecretoLei) ? dciDocumentoDeEntrada.SeguroValorUnitario : 0;
            CD_MOEDA_SEGURO_DI.Value = (dciDocumentoDeEntrada.DecretoLei && dciDocumentoDeEntrada.DecretoLei) ? dciDocumentoDeEntrada.SeguroMoeda : 0;
            // The product code is cut to the 15 characters of CD_INT_INSUMO.
            CD_INT_INSUMO.Value = insumo.CodigoProduto.Length > 15 ? insumo.CodigoProduto.Substring(0, 15) : insumo.CodigoProduto;
            // The destination code is 1 to 4, so it fits the one-character column.
            CD_LOCAL_DESTINO.Value = codDestino;
            IN_SUSPENSAO_PISCOFINS.Value = dciDocumentoDeEntrada.DIComSuspensao ? "S" : "N";

            AppendLine(stringBuilder);
        }
    }
}
