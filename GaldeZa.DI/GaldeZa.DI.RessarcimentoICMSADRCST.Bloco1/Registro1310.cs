/*
 * Lists one 1310 detail line for each sale of an item to other states, in DataMov order. It uses
 * the same CFOP prefix and item filter as the sales side of the 1300 record, so the quantities and
 * ICMS values written here are the ones 1300 sums before it subtracts returns. Returns themselves
 * get no line here. The emitter columns come from the store's establishment, while the destination
 * and the amounts come from each sale.
 */
using System.Linq;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco1
{
    public class Registro1310 : Registro
    {
        private readonly IRessarcimentoADRCSTStore _ressarcimentoADRCSTfiscalStore;
        private readonly NumericoData _dt_Doc = new NumericoData("DT_DOC", true);
        private readonly Alpha _cst_Csosn = new Alpha("CST_CSOSN", 3, true, true);
        private readonly Alpha _chave = new Alpha("CHAVE", 44, false, true);
        private readonly Numerico _n_Nf = new Numerico("N_NF", 9, true);
        private readonly Alpha _cnpj_Emit = new Alpha("CNPJ_EMIT", 14, false, true);
        private readonly Alpha _uf_Emit = new Alpha("UF_EMIT", 2, false, true);
        private readonly Alpha _cnpj_Cpf_Dest = new Alpha("CNPJ_CPF_DEST", 14, false, false);
        private readonly Alpha _uf_Dest = new Alpha("UF_DEST", 2, false, false);
		private readonly Numerico _cfop = new Numerico("CFOP", 4, true);
        private readonly Numerico _n_Item = new Numerico("N_ITEM", 3, true);
        private readonly Alpha _unid_Item = new Alpha("UNID_ITEM", 10, false, true);
        private readonly Numerico _qtd_Saida = new Numerico("QTD_SAIDA", 1, true, isFixed: false, scale: 3);
        private readonly Numerico _vl_Unit_Item = new Numerico("VL_UNIT_ITEM", 1, true, isFixed: false, scale: 2);
        private readonly Numerico _vl_ICMS_Efet = new Numerico("VL_ICMS_EFET", 1, true, isFixed: false, scale: 2);

        public Registro1310(IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore) : base("1310")
        {
            _ressarcimentoADRCSTfiscalStore = ressarcimentoADRCSTfiscalStore;
            NotIncludeLineDelimiter = true;
            AddFields();
        }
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
            // Same precondition as 1300: the first key must be an Item, or item.Codigo throws.
            var item = chaveRegistroSuperior.First() as Item;

            var estabelecimento = _ressarcimentoADRCSTfiscalStore.Estabelecimento;
            // The filtered list is materialized before the loop, and sorting by DataMov puts the
            // lines in date order.
            foreach (var ressarcimentoSaida in _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST
				.RessarcimentoSaidas.Where(c => c.CFOP.StartsWith(IcmsADRCSTConts.CFOPOutrosEstados)
                                                && c.Item == item.Codigo).OrderBy(c => c.DataMov).ToList())
            {
                // The same field objects are reused for every sale, but all fourteen are
                // reassigned on each pass, so no value carries over from the previous line.
                _dt_Doc.Value = ressarcimentoSaida.DataMov;
                _cst_Csosn.Value = StringExtentions.NoSimbols(ressarcimentoSaida.CSTIcms).FormatarCst();
                _chave.Value = ressarcimentoSaida.ChaveAcesso;
                _n_Nf.Value = ressarcimentoSaida.Serial;
                // The emitter is always the establishment, so these two columns are identical on
                // every line.
                _cnpj_Emit.Value = estabelecimento.Cnpj.NoSimbols().NoSpaces();
                _uf_Emit.Value = estabelecimento.UF;
                var cnpj = ressarcimentoSaida.CNPJ.NoSimbols().NoSpaces();
                // The destination is the sale's CNPJ once symbols and spaces are removed. If that
                // result is null or empty, for example when the CNPJ held only punctuation, the
                // CPF is used instead.
                _cnpj_Cpf_Dest.Value = string.IsNullOrEmpty(cnpj) ? ressarcimentoSaida.CPF.NoSimbols().NoSpaces() : cnpj;
                _uf_Dest.Value = ressarcimentoSaida.UF;
                _cfop.Value = ressarcimentoSaida.CFOP;
                // The item number comes from the sale's LineNum.
                _n_Item.Value = ressarcimentoSaida.LineNum;
                // The unit comes from the Item rather than the sale, so it is the same on every
                // line for that item.
                _unid_Item.Value = StringExtentions.NoSimbols(item.Unidade.NoSpaces()).NoAccents();
                // These per-line quantity and ICMS values add up to the sales totals that 1300
                // uses before subtracting returns.
                _qtd_Saida.Value = ressarcimentoSaida.Quantidade;
                _vl_Unit_Item.Value = ressarcimentoSaida.ValorUnitario;
                _vl_ICMS_Efet.Value = ressarcimentoSaida.ValorIcms;
                AppendLine(stringBuilder);

            }
        }
    }
}
