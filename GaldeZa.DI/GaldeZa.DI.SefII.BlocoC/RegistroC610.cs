/*
 * Writes one C610 item line per movement in the list passed to it, numbering the items from 1
 * within that list. The fields are shared instance state that is overwritten for each movement
 * before AppendLine. The params override has an empty body, so only the list overload produces
 * lines.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.BlocoC
{
    /// <summary>
    /// Itens dos Documentos Fiscais com Impressora de Documento Fiscal (ICMS) 
    /// </summary>
    public class RegistroC610 : Registro, IRegistroMovimentoPai, IRegistroMovimentoFilho
    {

        #region Campos

        private readonly Numerico _numItem = new Numerico("NUM_ITEM", 1);
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 255);
        private readonly Alpha _unid = new Alpha("UNID", 255);
        private readonly Numerico _vlUnit = new Numerico("VL_UNIT", 1, true, false, 6);
        private readonly Numerico _qtd = new Numerico("QTD", 1, true, false, 6);
        private readonly Numerico _vlDescI = new Numerico("VL_DESC_I", 1, true, false, 2);
        private readonly Numerico _vlAcmoI = new Numerico("VL_ACMO_I", 1, true, false, 2);
        private readonly Numerico _vlItem = new Numerico("VL_ITEM", 1, true, false, 2);
        private readonly NumericoCodigoIdentificacao _cst = new NumericoCodigoIdentificacao("CST", 3);
        private readonly Numerico _cfop = new Numerico("CFOP", 1);
        private readonly Numerico _vlBcIcmsI = new Numerico("VL_BC_ICMS_I", 1, true, false, 2);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 1, true, false, 2);
        private readonly Numerico _vlIcmsI = new Numerico("VL_ICMS_I", 1, true, false, 2);
        private readonly Numerico _vlIsnI = new Numerico("VL_ISN_I", 1, true, false, 2);
        private readonly Numerico _vlNtI = new Numerico("VL_NT_I", 1, true, false, 2);
        private readonly Numerico _vlStI = new Numerico("VL_ST_I", 1, true, false, 2);

        #endregion Campos

        public RegistroC610() : base("C610")
        {
            this.AddField();
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The counter restarts on every call, so each list passed in is numbered 1, 2, 3 and
            // so on, independently of earlier calls.
            var numItem = 1;

            foreach (var movimento in movimentos)
            {
                this._numItem.Value = numItem;
                numItem++;
                this._codItem.Value = movimento.Item;
                // The unit is fixed as "UN" for every item.
                this._unid.Value = "UN";
                // The unit value is derived as total over quantity: a ValorContabil of 30.00 with
                // Qtd 4 gives 7.5, and the field allows six decimal places.
                this._vlUnit.Value = movimento.ValorContabil / movimento.Qtd;
                this._qtd.Value = movimento.Qtd;
                this._vlDescI.Value = movimento.DescontoTotalLinha;
                this._vlAcmoI.Value = decimal.Zero;
                // The item value is the movement's ValorContabil as stored, not VL_UNIT times QTD
                // recomputed.
                this._vlItem.Value = movimento.ValorContabil;
                this._cst.Value = movimento.CstIcms;
                this._cfop.Value = movimento.Cfop;
                this._vlBcIcmsI.Value = movimento.BaseIcms;
                this._aliqIcms.Value = movimento.AliqIcms;
                this._vlIcmsI.Value = movimento.ValorIcms;
                // VL_ACMO_I, VL_ISN_I and VL_NT_I are always zero for each item.
                this._vlIsnI.Value = decimal.Zero;
                this._vlNtI.Value = decimal.Zero;
                this._vlStI.Value = movimento.ValorIcmsSt;

                this.AppendLine(stringBuilder);
            }
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }

        private void AddField()
        {
            this.AddField(this._numItem);
            this.AddField(this._codItem);
            this.AddField(this._unid);
            this.AddField(this._vlUnit);
            this.AddField(this._qtd);
            this.AddField(this._vlDescI);
            this.AddField(this._vlAcmoI);
            this.AddField(this._vlItem);
            this.AddField(this._cst);
            this.AddField(this._cfop);
            this.AddField(this._vlBcIcmsI);
            this.AddField(this._aliqIcms);
            this.AddField(this._vlIcmsI);
            this.AddField(this._vlIsnI);
            this.AddField(this._vlNtI);
            this.AddField(this._vlStI);
        }
    }
}
