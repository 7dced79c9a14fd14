/*
 * Writes one "1320" record line for each returned outbound movement of a single item, read from
 * the injected store and sorted by movement date. The constructor registers the sixteen field
 * objects once. Append reuses those same instances: for each matching movement it overwrites every
 * value and then calls AppendLine. The caller must pass the parent Item as the first extra
 * argument, because the filter and the unit column both come from it.
 */
using System.Linq;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco1
{
    public class Registro1320 : Registro
    {
        private readonly IRessarcimentoADRCSTStore _ressarcimentoADRCSTfiscalStore;
        private readonly NumericoData _dt_Doc = new NumericoData("DT_DOC", true);
        private readonly Alpha _cst_Csosn = new Alpha("CST_CSOSN", 3, true, true, null);
        private readonly Alpha _chave = new Alpha("CHAVE", 44, false, true, null);
        private readonly Numerico _n_Nf = new Numerico("N_NF", 9, true, false, 0);
        private readonly Alpha _cnpj_Emit = new Alpha("CNPJ_EMIT", 14, false, true, null);
        private readonly Alpha _uf_Emit = new Alpha("UF_EMIT", 2, false, true, null);
        private readonly Alpha _cnpj_Cpf_Dest = new Alpha("CNPJ_CPF_DEST", 14, false, true, null);
        private readonly Alpha _uf_Dest = new Alpha("UF_DEST", 2, false, false, null);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, true, false, 0);
        private readonly Numerico _n_Item = new Numerico("N_ITEM", 3, true, false, 0);
        private readonly Alpha _unid_Item = new Alpha("UNID_ITEM", 10, false, true, null);
        private readonly Numerico _qtd_Devolvida = new Numerico("QTD_DEVOLVIDA", 1, true, false, 3);
        private readonly Numerico _vl_Unit_Item = new Numerico("VL_UNIT_ITEM", 1, true, false, 2);
        private readonly Numerico _vl_ICMS_Efet = new Numerico("VL_ICMS_EFET", 12, true, false, 2);
        private readonly Alpha _chave_Ref = new Alpha("CHAVE_REF", 44, true, true, null);
        private readonly Numerico _n_Item_Ref = new Numerico("N_ITEM_REF", 3, true, false, 0);

        /// <summary>
        /// The store is only kept here. Establishment and movement data are read from it later,
        /// each time Append runs.
        /// </summary>
        public Registro1320(IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore) : base("1320")
        {
            _ressarcimentoADRCSTfiscalStore = ressarcimentoADRCSTfiscalStore;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        /// <summary>
        /// Append assigns these same instances and never adds new ones, so a new column needs both
        /// an AddField call here and an assignment in Append.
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
            AddField(_qtd_Devolvida);
            AddField(_vl_Unit_Item);
            AddField(_vl_ICMS_Efet);
            AddField(_chave_Ref);
            AddField(_n_Item_Ref);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The establishment supplies the destination CNPJ and UF, so every line names the
            // declaring establishment as recipient.
            Estabelecimento estabelecimento = _ressarcimentoADRCSTfiscalStore.Estabelecimento;
            // First throws if no argument is passed. If the argument is not an Item, the cast
            // yields null and item.Codigo then throws.
            var item = chaveRegistroSuperior.First() as Item;
            // Movements are kept only when the item code matches and the CFOP starts with the
            // constant prefix. OrderBy is stable, so movements with the same date keep their store
            // order. If nothing matches, no line is written.
            foreach (var db in _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST.RessarcimentoDevolucoesSaidas
                         .Where(c => c.Item == item.Codigo && c.CFOP.StartsWith(IcmsADRCSTConts.CFOPOutrosEstadoDevolucao)).ToList()
                         .OrderBy(c => c.DataMov))
            {
                this._dt_Doc.Value = (object)db.DataMov;
                // Symbols are stripped from the CST before it is formatted.
                this._cst_Csosn.Value = (object)RessarcimentoICMSADRCSTExtensoes.FormatarCst(db.CstIcms.NoSimbols());
                this._chave.Value = (object)db.ChaveAcesso;
                this._n_Nf.Value = (object)db.Serial;
                this._cnpj_Emit.Value = (object)db.CNPJ.NoSimbols().NoSpaces();
                this._uf_Emit.Value = (object)db.UF;
                this._cnpj_Cpf_Dest.Value = (object)estabelecimento.Cnpj.NoSimbols().NoSpaces();
                this._uf_Dest.Value = (object)estabelecimento.UF;
                this._cfop.Value = (object)db.CFOP;
                this._n_Item.Value = (object)db.LineNum;
                // The unit comes from the parent item rather than the movement, so it is identical
                // on every line.
                this._unid_Item.Value = (object)item.Unidade.NoSpaces().NoSimbols().NoAccents();
                this._qtd_Devolvida.Value = (object)db.Quantidade;
                this._vl_Unit_Item.Value = (object)db.ValorUnitario;
                this._vl_ICMS_Efet.Value = (object)db.ValorIcms;
                this._chave_Ref.Value = (object)db.ChaveReferenciada;
                this._n_Item_Ref.Value = (object)db.LineNumReferenciado;
                // Every field is reassigned above before this call, so no value from the previous
                // movement carries into this line.
                this.AppendLine(stringBuilder);
            }
        }
    }
}
