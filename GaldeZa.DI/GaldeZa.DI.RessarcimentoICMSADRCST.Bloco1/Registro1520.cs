/*
 * Writes SPED record 1520 lines for one item. Append takes the item as its first argument, picks
 * that item's matching return entries from the injected store and writes one line per entry. The
 * fifteen field objects are registered once in the constructor, and the order in AddFields sets
 * the column order of every line. Append reuses these field objects as shared state and overwrites
 * all of them for each entry before AppendLine writes them, so no value carries over between
 * lines.
 */
using System.Linq;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco1
{
    public class Registro1520 : Registro
    {
        /// <summary>
        /// Supplies the return entries and the establishment whose CNPJ and UF fill the emitter
        /// columns.
        /// </summary>
        private readonly IRessarcimentoADRCSTStore _ressarcimentoADRCSTfiscalStore;

        private readonly NumericoData _dt_Doc = new NumericoData("DT_DOC", true);
        private readonly Alpha _cst_Csosn = new Alpha("CST_CSOSN", 3, true, true, null);
        private readonly Alpha _chave = new Alpha("CHAVE", 44, false, true, null);
        private readonly Numerico _n_Nf = new Numerico("N_NF", 9, true, false, 0);
        private readonly Numerico _cnpj_Emit = new Numerico("CNPJ_EMIT", 14, true, false, 0);
        private readonly Alpha _uf_Emit = new Alpha("UF_EMIT", 2, false, true, null);
        private readonly Alpha _cnpj_Dest = new Alpha("CNPJ_DEST", 14, false, true, null);
        private readonly Alpha _uf_Dest = new Alpha("UF_DEST", 2, false, true, null);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, true, false, 0);
        private readonly Numerico _n_Item = new Numerico("N_ITEM", 3, true, false, 0);
        private readonly Alpha _unid_Item = new Alpha("UNID_ITEM", 10, false, true, null);
        private readonly Numerico _qtd_Devolvida = new Numerico("QTD_DEVOLVIDA", 1, true, false, 3);
        private readonly Numerico _vl_Unit_Item = new Numerico("VL_UNIT_ITEM", 1, true, false, 2);
        private readonly Alpha _chave_Ref = new Alpha("CHAVE_REF", 44, true, true, null);
        private readonly Numerico _n_Item_Ref = new Numerico("N_ITEM_REF", 3, true, false, 0);

        public Registro1520(IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore) : base("1520")
        {
            _ressarcimentoADRCSTfiscalStore = ressarcimentoADRCSTfiscalStore;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        /// <summary>
        /// Columns are written in the order added here, so moving a call reorders every output
        /// line.
        /// </summary>
        private void AddFields()
        {
            AddField(_dt_Doc);
            AddField(_cst_Csosn);
            AddField(_chave);
            AddField(_n_Nf);
            AddField(_cnpj_Emit);
            AddField(_uf_Emit);
            AddField(_cnpj_Dest);
            AddField(_uf_Dest);
            AddField(_cfop);
            AddField(_n_Item);
            AddField(_unid_Item);
            AddField(_qtd_Devolvida);
            AddField(_vl_Unit_Item);
            AddField(_chave_Ref);
            AddField(_n_Item_Ref);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The first argument must be an Item. First throws on an empty array, and a non-Item
            // becomes null, which fails once the filter reads item.Codigo.
            var item = chaveRegistroSuperior.First() as Item;

            // Keeps entries for this item's code that have a non-blank CNPJ, a SimplesNacional
            // value other than the non-opting constant, and a CFOP starting with the internal
            // prefix. Every kept entry has the same Item, so the stable OrderBy leaves them in
            // store order.
            var devolucaoSaidas =
                _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST.RessarcimentoDevolucoesSaidas
                .Where(c => 
                c.Item == item.Codigo &&
                !string.IsNullOrWhiteSpace(c.CNPJ) &&
                c.SimplesNacional != IcmsADRCSTConts.NaoOptanteSimplesNacional &&
                c.CFOP.StartsWith(IcmsADRCSTConts.CFOPInterno)).OrderBy(c => c.Item).ToList();

            var estabelecimento = _ressarcimentoADRCSTfiscalStore.Estabelecimento;

            foreach (var devolucaoSaida in devolucaoSaidas)
            {
                _dt_Doc.Value = devolucaoSaida.DataMov;
                _cst_Csosn.Value = devolucaoSaida.CstIcms.NoSimbols().FormatarCst();
                _chave.Value = devolucaoSaida.ChaveAcesso;
                _n_Nf.Value = devolucaoSaida.Serial;
                // The emitter is always the establishment, so its CNPJ and UF repeat on every
                // line.
                _cnpj_Emit.Value = estabelecimento.Cnpj.NoSimbols().NoSpaces();
                _uf_Emit.Value = estabelecimento.UF;
                _cnpj_Dest.Value = devolucaoSaida.CNPJ.NoSimbols().NoSpaces();
                _uf_Dest.Value = devolucaoSaida.UF;
                _cfop.Value = devolucaoSaida.CFOP;
                _n_Item.Value = devolucaoSaida.LineNum;
                // The unit comes from the item rather than the entry and has its spaces, symbols
                // and accents removed.
                _unid_Item.Value = item.Unidade.NoSpaces().NoSimbols().NoAccents();
                _qtd_Devolvida.Value = devolucaoSaida.Quantidade;
                _vl_Unit_Item.Value = devolucaoSaida.ValorUnitario;
                _chave_Ref.Value = devolucaoSaida.ChaveReferenciada;
                _n_Item_Ref.Value = devolucaoSaida.LineNumReferenciado;
                // With no matching entries, the loop never runs and nothing is appended.
                AppendLine(stringBuilder);
            }
        }
    }
}
