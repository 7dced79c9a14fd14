/*
 * Writes one 1210 detail line for each consumer-final sale of the item passed as key, in order of
 * movement date. Sales are selected by the same item, CPF/CNPJ and CFOP-prefix filter that the
 * 1200 summary uses to sum them. Emitter data comes from the store's establishment, and the rest
 * comes from the sale and the item. The same field objects are overwritten on every pass before
 * AppendLine, so each line reflects exactly one sale. Returns are not listed here, although the
 * summary nets them.
 */
using System.Linq;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco1
{
    public class Registro1210 : Registro
    {
        private readonly IRessarcimentoADRCSTStore _ressarcimentoADRCSTfiscalStore;
        private readonly RessarcimentoIcmsADRCST _ressarcimentoICMSADRCST;
        private readonly NumericoData _dt_Doc = new NumericoData("DT_DOC", true);
        private readonly Alpha _cst_Csosn = new Alpha("CST_CSOSN", 3, true, true, null);
        private readonly Alpha _chave = new Alpha("CHAVE", 44);
        private readonly Numerico _n_Nf = new Numerico("N_NF", 9, true, false, 0);
        private readonly Alpha _cnpj_Emit = new Alpha("CNPJ_EMIT", 14);
        private readonly Alpha _uf_Emit = new Alpha("UF_EMIT", 2);
        private readonly Alpha _cnpj_Cpf_Dest = new Alpha("CNPJ_CPF_DEST", 14, false, false, null);
        private readonly Alpha _uf_Dest = new Alpha("UF_DEST", 2, false, false, null);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, true, false, 0);
        private readonly Numerico _n_Item = new Numerico("N_ITEM", 3, true, false, 0);
        private readonly Alpha _unid_Item = new Alpha("UNID_ITEM", 10);
        private readonly Numerico _qtd_Saida = new Numerico("QTD_SAIDA", 1, true, false, 3);
        private readonly Numerico _vl_Unit_Item = new Numerico("VL_UNIT_ITEM", 1, true, false, 2);
        private readonly Numerico _vl_ICMS_Efet = new Numerico("VL_ICMS_EFET", 1, true, false, 2);

        /// <summary>
        /// Fields are created once per instance and registered in the constructor. Append only
        /// replaces their values.
        /// </summary>
        public Registro1210(IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore,
            RessarcimentoIcmsADRCST ressarcimentoICMSADRCST)
            : base("1210")
        {
            _ressarcimentoADRCSTfiscalStore = ressarcimentoADRCSTfiscalStore;
            _ressarcimentoICMSADRCST = ressarcimentoICMSADRCST;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        /// <summary>
        /// Registration order here is the order in which the fields are handed to the base record,
        /// so changes must keep it aligned with the record layout.
        /// </summary>
        private void AddFields()
        {
            AddField(_dt_Doc);
            AddField(_cst_Csosn);
            AddField(_chave);
            AddField(_n_Nf);
            AddField(_cnpj_Emit);
            AddField(_uf_Emit);
            AddField(_cnpj_Cpf_Dest);
            AddField(_uf_Dest);
            AddField(_cfop);
            AddField(_n_Item);
            AddField(_unid_Item);
            AddField(_qtd_Saida);
            AddField(_vl_Unit_Item);
            AddField(_vl_ICMS_Efet);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The same ROTSt gate as the summary applies, so no detail lines are written when it
            // is set.
            if (_ressarcimentoICMSADRCST.ROTSt)
                return;

            var item = chaveRegistroSuperior.First() as Item;
            // The establishment is read once and reused for every line's emitter CNPJ and UF.
            var estabelecimento = _ressarcimentoADRCSTfiscalStore.Estabelecimento;
            // OrderBy is stable, so sales with the same DataMov keep the store's order.
            var vendasConsumidorFinal = _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST.RessarcimentoSaidas
                .Where(c => c.Item == item.Codigo && (c.CPF != string.Empty || c.CNPJ != string.Empty) && c.CFOP.StartsWith(IcmsADRCSTConts.CFOPConsumidorFinal))
                .OrderBy(c=> c.DataMov)
                .ToList();

            foreach (var vendaConsumidorFinal in vendasConsumidorFinal)
            {
                _dt_Doc.Value = vendaConsumidorFinal.DataMov;
                // The CST has its symbols removed before FormatarCst is applied.
                _cst_Csosn.Value = vendaConsumidorFinal.CSTIcms.NoSimbols().FormatarCst();
                _chave.Value = vendaConsumidorFinal.ChaveAcesso;
                _n_Nf.Value = vendaConsumidorFinal.Serial;
                _cnpj_Emit.Value = estabelecimento.Cnpj.NoSimbols().NoSpaces();
                _uf_Emit.Value = estabelecimento.UF;
                // The CPF is preferred, and the CNPJ is used only when the CPF is empty. The
                // filter guarantees that at least one of them is non-empty, and the chosen value
                // is stripped of symbols and spaces.
                _cnpj_Cpf_Dest.Value = vendaConsumidorFinal.CPF == string.Empty ? vendaConsumidorFinal.CNPJ.NoSimbols().NoSpaces() : vendaConsumidorFinal.CPF.NoSimbols().NoSpaces();
                _uf_Dest.Value = vendaConsumidorFinal.UF;
                _cfop.Value = vendaConsumidorFinal.CFOP;
                _n_Item.Value = vendaConsumidorFinal.LineNum;
                // The unit comes from the item, not the sale, so every line for the item carries
                // the same unit, stripped of spaces, symbols and accents.
                _unid_Item.Value = item.Unidade.NoSpaces().NoSimbols().NoAccents();
                _qtd_Saida.Value = vendaConsumidorFinal.Quantidade;
                _vl_Unit_Item.Value = vendaConsumidorFinal.ValorUnitario;
                _vl_ICMS_Efet.Value = vendaConsumidorFinal.ValorIcms;

                // When no sale matches, the loop never runs and nothing is written for the item.
                AppendLine(stringBuilder);
            }
        }

        public static readonly string[] ModeloDocumentosNaoEletronicos = { "2D" };
    }

}
