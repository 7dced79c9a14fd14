/*
 * Writes one record 13 line for a single import-declaration entry document. It maps the document's
 * declaration numbers, flags and per-unit value, freight and insurance amounts into fixed-width
 * DCI fields. The generic Append is refused, so callers must use the overload that takes a
 * DCIDocumentoDeEntrada. That overload assigns every field and then calls AppendLine from
 * RegistroDCI. The field instances live on the record object and are overwritten on each call, so
 * one Registro13 can emit several lines in turn.
 */
using System;
using GaldeZa.DI.DCI.Mensal.Registros.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DCI.Mensal.Registros
{
    public class Registro13 : RegistroDCI
    {
        private readonly NumericoDCI NR_DI = new NumericoDCI("NR_DI", 10, isMandatory: true, isFixed: true);
        private readonly NumericoDCI NR_DI_ANTIGA = new NumericoDCI("NR_DI_ANTIGA", 15, isMandatory: true, isFixed: true);
        private readonly NumericoDCI NR_ADICAO_DI = new NumericoDCI("NR_ADICAO_DI", 3, isMandatory: true, isFixed: true);
        private readonly NumericoDCI NR_ITEM_ADICAO = new NumericoDCI("NR_ITEM_ADICAO", 2, isMandatory: true, isFixed: true);
        private readonly AlphaDCI IN_DL_288_67_DI = new AlphaDCI("IN_DL_288_67_DI", 1);
        private readonly AlphaDCI IN_OBSOLE_RESIDUO_DI = new AlphaDCI("IN_OBSOLE_RESIDUO_DI", 1);
        private readonly NumericoDCI QT_PROD_UNID_DI = new NumericoDCI("QT_PROD_UNID_DI", 14, isMandatory: true, isFixed: true, scale: 5);
        private readonly NumericoDCI VL_PROD_UNID_DI = new NumericoDCI("VL_PROD_UNID_DI", 20, isMandatory: true, isFixed: true, scale: 7);
        private readonly NumericoDCI CD_MOEDA_NEG_DI = new NumericoDCI("CD_MOEDA_NEG_DI", 3, isMandatory: true, isFixed: true);
        private readonly NumericoDCI VL_FRETE_UNID_DI = new NumericoDCI("VL_PROD_UNID_DI", 20, isMandatory: true, isFixed: true, scale: 7);
        private readonly NumericoDCI CD_MOEDA_FRETE_DI = new NumericoDCI("CD_MOEDA_FRETE_DI", 3, isMandatory: true, isFixed: true);
        private readonly NumericoDCI VL_SEGURO_UNID_DI = new NumericoDCI("VL_SEGURO_UNID_DI", 20, isMandatory: true, isFixed: true, scale: 7);
        private readonly NumericoDCI CD_MOEDA_SEGURO_DI = new NumericoDCI("CD_MOEDA_SEGURO_DI", 3, isMandatory: true, isFixed: true);
        private readonly NumericoDCI VL_TOT_PROD_OBSOLE_DI = new NumericoDCI("VL_TOT_PROD_OBSOLE_DI", 15, isMandatory: true, isFixed: true, scale: 2);
        private readonly AlphaDCI IN_SUSPENSAO_PISCOFINS = new AlphaDCI("IN_SUSPENSAO_PISCOFINS ", 1);
        public Registro13()
           : base("13")
        {
            this.NotIncludeLineDelimiter = true;
            AddFields();
        }

        /// <summary>
        /// Registers the fields one by one, in the order they are declared above; keep a new or
        /// moved AddField call at the position the field must take in the line.
        /// </summary>
        private void AddFields()
        {
            AddField(NR_DI);
            AddField(NR_DI_ANTIGA);
            AddField(NR_ADICAO_DI);
            AddField(NR_ITEM_ADICAO);
            AddField(IN_DL_288_67_DI);
            AddField(IN_OBSOLE_RESIDUO_DI);
            AddField(QT_PROD_UNID_DI);
            AddField(VL_PROD_UNID_DI);
            AddField(CD_MOEDA_NEG_DI);
            AddField(VL_FRETE_UNID_DI);
            AddField(CD_MOEDA_FRETE_DI);
            AddField(VL_SEGURO_UNID_DI);
            AddField(CD_MOEDA_SEGURO_DI);
            AddField(VL_TOT_PROD_OBSOLE_DI);
            AddField(IN_SUSPENSAO_PISCOFINS);
        }

        /// <summary>
        /// Always throws, because record 13 needs a typed entry document that the params object[]
        /// signature does not carry; callers use the overload below.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, DCIDocumentoDeEntrada dciDocumentoDeEntrada)
        {

            // Electronic declarations fill NR_DI and zero NR_DI_ANTIGA; any other declaration does
            // the reverse.
            NR_DI.Value = dciDocumentoDeEntrada.DIEletronica ? dciDocumentoDeEntrada.NumeroDI : 0;
            // The old-style number is the text of year, agency and sequence joined and parsed as a
            // long: AnoDI 21, OrgaoDI 345 and SequencialDI 6789 give 213456789. long.Parse throws
            // if the joined text is not numeric or is out of the long range.
            NR_DI_ANTIGA.Value = dciDocumentoDeEntrada.DIEletronica ? 0 : long.Parse($"{dciDocumentoDeEntrada.AnoDI}{dciDocumentoDeEntrada.OrgaoDI}{dciDocumentoDeEntrada.SequencialDI}");
            // An empty addition number becomes 0; any other text must parse as an int, or
            // int.Parse throws.
            NR_ADICAO_DI.Value = dciDocumentoDeEntrada.AdicaoDIN == string.Empty ? 0 : int.Parse(dciDocumentoDeEntrada.AdicaoDIN);
            NR_ITEM_ADICAO.Value = dciDocumentoDeEntrada.ItemAdicaoDI;
            IN_DL_288_67_DI.Value = dciDocumentoDeEntrada.DecretoLei ? "S" : "N";
            IN_OBSOLE_RESIDUO_DI.Value = dciDocumentoDeEntrada.Obsolescencia ? "S" : "N";
            QT_PROD_UNID_DI.Value = dciDocumentoDeEntrada.QuantidadeComercial;
            // Unit value, freight, insurance and their three currency codes are reported only when
            // DecretoLei is set and Obsolescencia is not; in every other combination all six
            // fields are 0.
            VL_PROD_UNID_DI.Value = dciDocumentoDeEntrada.DecretoLei && !dciDocumentoDeEntrada.Obsolescencia ? dciDocumentoDeEntrada.ProdutoValorUnitario : 0;
            CD_MOEDA_NEG_DI.Value = dciDocumentoDeEntrada.DecretoLei && !dciDocumentoDeEntrada.Obsolescencia ? dciDocumentoDeEntrada.ProdutoMoeda : 0;
            VL_FRETE_UNID_DI.Value = dciDocumentoDeEntrada.DecretoLei && !dciDocumentoDeEntrada.Obsolescencia ? dciDocumentoDeEntrada.FreteValorUnitario : 0;
            CD_MOEDA_FRETE_DI.Value = dciDocumentoDeEntrada.DecretoLei && !dciDocumentoDeEntrada.Obsolescencia ? dciDocumentoDeEntrada.FreteMoeda : 0;
            VL_SEGURO_UNID_DI.Value = dciDocumentoDeEntrada.DecretoLei && !dciDocumentoDeEntrada.Obsolescencia ? dciDocumentoDeEntrada.SeguroValorUnitario : 0;
            CD_MOEDA_SEGURO_DI.Value = dciDocumentoDeEntrada.DecretoLei && !dciDocumentoDeEntrada.Obsolescencia ? dciDocumentoDeEntrada.SeguroMoeda : 0;
            // The obsolete-total field is written as zero whatever the document holds.
            VL_TOT_PROD_OBSOLE_DI.Value = 0;
            IN_SUSPENSAO_PISCOFINS.Value = dciDocumentoDeEntrada.DIComSuspensao ? "S" : "N";

            // Runs only after all fifteen fields have a fresh value, so nothing from a previous
            // document carries into this line.
            AppendLine(stringBuilder);
        }
    }
}
