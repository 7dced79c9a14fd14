/*
 * Writes one C300 line per movement in a group handed down by a parent record, then passes that
 * single movement on to the records in RegistroFilhos. The list overload of Append stores the
 * group in _movimentos. The Append override then walks the group in LineNum order, renumbering
 * items from 1, filling the shared field instances through SetMovimento and writing each line. The
 * NCM code is looked up in the store by item code, while the amounts come from the movement
 * itself.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SefII.BlocoC
{
    public class RegistroC300 : Registro, IRegistroMovimentoFilho, IRegistroMovimentoPai
    {
        private readonly IStoreSef _storeSef;

        private readonly Numerico _numItem = new Numerico("NUM_ITEM", 1, true);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 28);
        private readonly Alpha _unidade = new Alpha("UNID", 10);
        private readonly Numerico _valorUnitario = new Numerico("VL_UNIT", 1, true, scale: 6);
        private readonly Numerico _quantidade = new Numerico("QTD", 1, true, scale: 6);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC_I", 1, scale: 2);
        private readonly Numerico _valorAcrecismo = new Numerico("VL_ACMO_I", 1, scale: 2);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 1, scale: 2);
        private readonly NumericoCodigoIdentificacao _codigoNcm = new NumericoCodigoIdentificacao("COD_NCM", 8, true);
        private readonly NumericoCodigoIdentificacao _cst = new NumericoCodigoIdentificacao("CST", 3, true);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, true);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS_I", 1, scale: 2);
        private readonly Numerico _aliquotaIcms = new Numerico("ALIQ_ICMS", 1, scale: 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS_I", 1, scale: 2);
        private readonly Numerico _valorBaseIcmsSt = new Numerico("VL_BC_ST_I", 1, scale: 2);
        private readonly Numerico _aliquotaIcmsSt = new Numerico("ALIQ_ST", 1, scale: 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST_I", 1, scale: 2);
        private readonly Numerico _valorBaseIpi = new Numerico("VL_BC_IPI", 1, scale: 2);
        private readonly Numerico _aliquotaIpi = new Numerico("ALIQ_IPI", 1, scale: 2);
        private readonly Numerico _valorIpi = new Numerico("VL_IPI_I", 1, scale: 2);
        /// <summary>
        /// This stays null until the list overload of Append assigns it, and the override reads it.
        /// </summary>
        private List<Movimento> _movimentos;

        public RegistroC300(IStoreSef storeSef) : base("C300")
        {
            _storeSef = storeSef;
            AddField();
        }

        private void AddField()
        {
            AddField(_numItem);
            AddField(_codigoItem);
            AddField(_unidade);
            AddField(_valorUnitario);
            AddField(_quantidade);
            AddField(_valorDesconto);
            AddField(_valorAcrecismo);
            AddField(_valorItem);
            AddField(_codigoNcm);
            AddField(_cst);
            AddField(_cfop);
            AddField(_valorBaseIcms);
            AddField(_aliquotaIcms);
            AddField(_valorIcms);
            AddField(_valorBaseIcmsSt);
            AddField(_aliquotaIcmsSt);
            AddField(_valorIcmsSt);
            AddField(_valorBaseIpi);
            AddField(_aliquotaIpi);
            AddField(_valorIpi);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var numItem = 1;
            // OrderBy buffers and sorts the whole list on first enumeration, so rewriting LineNum
            // inside the loop does not change the order. The Movimento objects are changed in
            // place, so the caller's list and the children also see the new numbers.
            foreach (var movimento in _movimentos.OrderBy(c => c.LineNum))
            {
                // Items are renumbered consecutively: original LineNum values 0, 2 and 5 are
                // written as 1, 2 and 3.
                movimento.LineNum = numItem;
                SetMovimento(movimento);
                AppendLine(stringBuilder);
                numItem++;
                // Each item's children receive a one-element list holding just this movement.
                RegistroFilhos.Append(stringBuilder, new List<Movimento> { movimento });
            }
        }

        private void SetMovimento(Movimento movimento)
        {
            _numItem.Value = movimento.LineNum;
            _codigoItem.Value = movimento.Item;
            _unidade.Value = movimento.UnitMsr;
            _valorUnitario.Value = movimento.ValorUnitario;
            _quantidade.Value = movimento.Qtd;
            // VL_DESC_I keeps a zero value as is, and VL_ACMO_I is always 0.
            _valorDesconto.Value = movimento.DescontoTotalLinha;
            _valorAcrecismo.Value = 0;
            // VL_ITEM falls back to unit price times quantity when ValorMercadoria is zero; for
            // example, 2.5 × 4 gives 10.
            if (movimento.ValorMercadoria == decimal.Zero)
            {
                _valorItem.Value = movimento.ValorUnitario * movimento.Qtd;
            }
            else
            {
                _valorItem.Value = movimento.ValorMercadoria;
            }

            // The store's items are searched linearly for each movement. An unknown code yields a
            // new Item instead of null, and COD_NCM takes that object's CodigoNcm.
            var item = _storeSef.Items.FirstOrDefault(c => c.Codigo == movimento.Item) ?? new Item();
            
            _codigoNcm.Value = item.CodigoNcm;
            _cst.Value = movimento.CstIcms;
            _cfop.Value = movimento.Cfop;
            // Tax bases, rates and values pass through GetNullIfIsZero, unlike the amounts above.
            _valorBaseIcms.Value = movimento.BaseIcms.GetNullIfIsZero();
            _aliquotaIcms.Value = movimento.AliqIcms.GetNullIfIsZero();
            _valorIcms.Value = movimento.ValorIcms.GetNullIfIsZero();
            _valorBaseIcmsSt.Value = movimento.BaseIcmsSt.GetNullIfIsZero();
            _aliquotaIcmsSt.Value = movimento.AliqIcmsSt.GetNullIfIsZero();
            _valorIcmsSt.Value = movimento.ValorIcmsSt.GetNullIfIsZero();
            _valorBaseIpi.Value = movimento.BaseIpi.GetNullIfIsZero();
            _aliquotaIpi.Value = movimento.AliqIpi.GetNullIfIsZero();
            _valorIpi.Value = movimento.ValorIpi.GetNullIfIsZero();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The group is stored before Append is called so that the item loop in the override
            // can read it.
            _movimentos = movimentos;
            Append(stringBuilder);
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
