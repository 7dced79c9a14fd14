/*
 * Writes the 1220 record lines for one item: one line for each outgoing sale return of that item.
 * The constructor registers sixteen field objects once. Append then refills those same instances
 * for each matching return and calls AppendLine, so the field values are mutable state shared
 * across all lines. Nothing is written when ROTSt is set on the reimbursement object. Returns are
 * kept only if they match the item code and have a CPF or CNPJ, and they are written in ascending
 * movement date.
 */
using System;
using System.Linq;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco1
{
    public class Registro1220 : Registro
    {
        private readonly IRessarcimentoADRCSTStore _ressarcimentoADRCSTfiscalStore;
        private readonly RessarcimentoIcmsADRCST _ressarcimentoICMSADRCST;
        private readonly NumericoData _dt_Doc = new NumericoData("DT_DOC", true);
        private readonly Alpha _cst_Csosn = new Alpha("CST_CSOSN", 3,true, true);
        private readonly Alpha _chave = new Alpha("CHAVE", 44, false, true);
        private readonly Numerico _n_Nf = new Numerico("N_NF", 9, true);
        private readonly Alpha _cnpj_Emit = new Alpha("CNPJ_EMIT", 14, false, true);
        private readonly Alpha _uf_Emit = new Alpha("UF_EMIT", 2, false, true);
        private readonly Alpha _cnpj_Cpf_Dest = new Alpha("CNPJ_CPF_DEST", 14,false, true);
        private readonly Alpha _uf_Dest = new Alpha("UF_DEST", 2, false, true);
		private readonly Numerico _cfop = new Numerico("CFOP", 4, true);
        private readonly Numerico _n_Item = new Numerico("N_ITEM", 3,true);
        private readonly Alpha _unid_Item = new Alpha("UNID_ITEM", 10, false, true);
        private readonly Numerico _qtd_Devolvida = new Numerico("QTD_DEVOLVIDA", 1,true, isFixed: false, scale: 3);
        private readonly Numerico _vl_Unit_Item = new Numerico("VL_UNIT_ITEM", 1, true, isFixed: false, scale: 2);
        private readonly Numerico _vl_ICMS_Efetivo = new Numerico("VL_ICMS_Efetivo", 12, true, isFixed: false, scale: 2);
        private readonly Alpha _chave_Ref = new Alpha("CHAVE_REF", 44, true, true);
        private readonly Numerico _n_Item_Ref = new Numerico("N_ITEM_REF",3, true);

        public Registro1220(IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore, RessarcimentoIcmsADRCST ressarcimentoICMSADRCST) : base("1220")
        {
            _ressarcimentoADRCSTfiscalStore = ressarcimentoADRCSTfiscalStore;
            _ressarcimentoICMSADRCST = ressarcimentoICMSADRCST;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        /// <summary>
        /// Fields are registered on the base record in this sequence; keep it aligned with the
        /// record layout when inserting or moving a field.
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
            AddField(_vl_ICMS_Efetivo);
            AddField(_chave_Ref);
            AddField(_n_Item_Ref);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // With ROTSt true the method exits before reading any data, so no 1220 line is
            // produced for any item.
            if (_ressarcimentoICMSADRCST.ROTSt)
                return;
            // Precondition: the first argument must be the parent Item. First() throws on an empty
            // argument list, and any other type becomes null through as, which then fails when the
            // filter reads item.Codigo.
            var item = chaveRegistroSuperior.First() as Item;

            var estabelecimento=_ressarcimentoADRCSTfiscalStore.Estabelecimento;
            // A return for this item with CPF "" and CNPJ "" is dropped. One with only a CNPJ is
            // kept. The rest are sorted by DataMov, earliest first.
            var listaRessarcimentoDevolucoesSaidas =
                _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST.RessarcimentoDevolucoesSaidas.Where(c => c.Item == item.Codigo && (c.CPF != string.Empty || c.CNPJ != string.Empty))
                    .OrderBy(c => c.DataMov).ToList();

			foreach (var ressarcimentoDevolucaoSaida in listaRessarcimentoDevolucoesSaidas)
            {
                _dt_Doc.Value = ressarcimentoDevolucaoSaida.DataMov;
                _cst_Csosn.Value = StringExtentions.NoSimbols(ressarcimentoDevolucaoSaida.CstIcms).FormatarCst();
                _chave.Value = ressarcimentoDevolucaoSaida.ChaveAcesso;
                _n_Nf.Value = ressarcimentoDevolucaoSaida.Serial;
                // An IndicadorEmitente of "0" takes the establishment's own CNPJ and UF. Any other
                // value takes the CNPJ and UF stored on the return.
                _cnpj_Emit.Value = ressarcimentoDevolucaoSaida.IndicadorEmitente.Equals("0") 
                    ? estabelecimento.Cnpj.NoSimbols().NoSpaces() 
                    : ressarcimentoDevolucaoSaida.CNPJ.NoSimbols().NoSpaces();
                _uf_Emit.Value = ressarcimentoDevolucaoSaida.IndicadorEmitente.Equals("0")
                    ? estabelecimento.UF
                    : ressarcimentoDevolucaoSaida.UF;
                // A non-empty CPF wins over the CNPJ. Because of the filter above, an empty CPF
                // means the CNPJ was not empty.
                _cnpj_Cpf_Dest.Value = ressarcimentoDevolucaoSaida.CPF == string.Empty ? ressarcimentoDevolucaoSaida.CNPJ.NoSimbols().NoSpaces() : ressarcimentoDevolucaoSaida.CPF.NoSimbols().NoSpaces();
                // Always the return's UF, so it equals UF_EMIT whenever IndicadorEmitente is not
                // "0".
                _uf_Dest.Value = ressarcimentoDevolucaoSaida.UF;
                _cfop.Value = ressarcimentoDevolucaoSaida.CFOP;
                _n_Item.Value = ressarcimentoDevolucaoSaida.LineNum;
                // The unit comes from the parent item rather than the return, so every line
                // written for this item carries the same unit.
                _unid_Item.Value = StringExtentions.NoSimbols(item.Unidade.NoSpaces()).NoAccents();
                _qtd_Devolvida.Value = ressarcimentoDevolucaoSaida.Quantidade;
                _vl_Unit_Item.Value = ressarcimentoDevolucaoSaida.ValorUnitario;
                _vl_ICMS_Efetivo.Value = ressarcimentoDevolucaoSaida.ValorIcms;
                _chave_Ref.Value = ressarcimentoDevolucaoSaida.ChaveReferenciada;
                _n_Item_Ref.Value = ressarcimentoDevolucaoSaida.LineNumReferenciado;
                // Each iteration sets every field before this call, so no value from the previous
                // return leaks into the next line.
                AppendLine(stringBuilder);
            }
        }
    }
}
