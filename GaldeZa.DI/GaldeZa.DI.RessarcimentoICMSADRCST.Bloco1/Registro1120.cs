/*
 * Writes one 1120 line for each returned-goods entry of an item. Append takes the Item passed as
 * the parent key and filters the store's ressarcimento return entries by that item's code. For
 * each entry it fills the record's fields from the entry, from the item and from the store's
 * establishment, then emits the line. The field objects are created once and reused, so each entry
 * overwrites their values before AppendLine writes them.
 */
using System.Linq;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST.Registros_ADRC_ST;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco1
{
    public class Registro1120 : Registro
    {
        /// <summary>
        /// Supplies the establishment used for the emitter columns on every line, and the return
        /// entries that are filtered per item.
        /// </summary>
        private readonly IRessarcimentoADRCSTStore _ressarcimentoADRCSTfiscalStore;
        private readonly NumericoData _dt_Doc = new NumericoData("DT_DOC", true);
        private readonly Alpha _cst_Csosn = new Alpha("CST_CSOSN", 3, true, true, null);
        private readonly Alpha _chave = new Alpha("CHAVE", 44);
        private readonly Numerico _n_Nf = new Numerico("N_NF", 9, true, false, 0);
        private readonly Alpha _cnpj_Emit = new Alpha("CNPJ_EMIT", 14);
        private readonly Alpha _uf_Emit = new Alpha("UF_EMIT", 2);
        private readonly Alpha _cnpj_Cpf_Dest = new Alpha("CNPJ_CPF_DEST", 14);
        private readonly Alpha _uf_Dest = new Alpha("UF_DEST", 2);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, true, false, 0);
        private readonly Numerico _n_Item = new Numerico("N_ITEM", 3, true, false, 0);
        private readonly Alpha _unid_Item = new Alpha("UNID_ITEM", 10);
        private readonly Numerico _qtd_Devolvida = new Numerico("QTD_DEVOLVIDA", 1, true, false, 3);
        private readonly Numerico _vl_Unit_Item = new Numerico("VL_UNIT_ITEM", 1, true, false, 2);
        private readonly Numerico _vl_bc_icms_st = new Numerico("VL_BC_ICMS_ST", 1, true, false, 2);
        private readonly Numerico _vl_icms_suport_entr = new Numerico("VL_ICMS_SUPORT_ENTR", 1, true, false, 2);
        private readonly Alpha _chave_Ref = new Alpha("CHAVE_REF", 44);

        private readonly Numerico _vl_ICMS_Efetivo = new Numerico("VL_ICMS_EFETIVO", 1, true, false, 2);
        private readonly Numerico _n_Item_Ref = new Numerico("N_ITEM_REF", 3, true, false, 0);

        /// <summary>
        /// The store must be given here, because Append reads it on every call without a null
        /// check.
        /// </summary>
        public Registro1120(IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore) : base("1120")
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
            AddField(_qtd_Devolvida);
            AddField(_vl_Unit_Item);
            AddField(_vl_bc_icms_st);
            AddField(_vl_icms_suport_entr);
            AddField(_chave_Ref);
            AddField(_n_Item_Ref);
        }

        /// <summary>
        /// The first element of chaveRegistroSuperior must be an Item. The as-cast gives null for
        /// any other type, and item.Codigo then throws. An empty array makes First throw
        /// InvalidOperationException. When no entry matches the item code, nothing is appended.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var estabelecimento = _ressarcimentoADRCSTfiscalStore.Estabelecimento;
            var item = chaveRegistroSuperior.First() as Item;
            // ToList runs the filter once, before the loop starts.
            var devolucoesFiscalizadas = _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST.RessarcimentoDevolucoesEntradas
                .Where(c => c.Item == item.Codigo)
                .ToList();

            foreach (var devolucaoFiscalizada in devolucoesFiscalizadas)
            {
                _dt_Doc.Value = devolucaoFiscalizada.DataMov;
                _cst_Csosn.Value = devolucaoFiscalizada.CstIcms.NoSimbols().FormatarCst();
                _chave.Value = devolucaoFiscalizada.ChaveAcesso;
                _n_Nf.Value = devolucaoFiscalizada.Serial;
                // The emitter CNPJ and UF come from the establishment, not from the entry, so they
                // are the same on every line. The stored number is passed through NoSimbols and
                // NoSpaces first.
                _cnpj_Emit.Value = estabelecimento.Cnpj.NoSimbols().NoSpaces();
                _uf_Emit.Value = estabelecimento.UF;
                _cnpj_Cpf_Dest.Value = devolucaoFiscalizada.CNPJ.NoSimbols().NoSpaces();
                _uf_Dest.Value = devolucaoFiscalizada.UF;
                _cfop.Value = devolucaoFiscalizada.CFOP;
                _n_Item.Value = devolucaoFiscalizada.LineNum;
                // The unit comes from the parent item rather than from the return entry, so all
                // lines written for one item share it.
                _unid_Item.Value = item.Unidade.NoSpaces().NoSimbols().NoAccents();
                // The returned quantity is scaled by ItensPorUnidade. For example, Quantidade 2
                // with ItensPorUnidade 12 gives 24.
                _qtd_Devolvida.Value = devolucaoFiscalizada.Quantidade * devolucaoFiscalizada.ItensPorUnidade;
                _vl_Unit_Item.Value = devolucaoFiscalizada.ValorUnitario;
                _vl_bc_icms_st.Value = devolucaoFiscalizada.BaseIcmsSt;
                _vl_icms_suport_entr.Value = devolucaoFiscalizada.ValorSuportado;
                _chave_Ref.Value = devolucaoFiscalizada.ChaveReferenciada;

                _n_Item_Ref.Value = devolucaoFiscalizada.LineNumReferenciado;
                
                // Called only after every registered field has been set, so no value from the
                // previous entry carries over into this line.
                AppendLine(stringBuilder);
            }
        }
    }
}
