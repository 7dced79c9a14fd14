/*
 * Writes one C560 item line per movement of a document, in LineNum order, after a parent register
 * hands the movements to the list overload of Append. That overload stores the list and then calls
 * the params overload, which renumbers and emits each item. If the params overload runs before any
 * list has been stored, _movimentos is null and enumerating it throws.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.BlocoC
{
    public class RegistroC560 : Registro, IRegistroMovimentoFilho
    {
        /// <summary>
        /// Set only by the list overload and kept until the next call, so the instance holds the
        /// most recent document's items.
        /// </summary>
        private List<Movimento> _movimentos;
        private readonly Numerico _numItem = new Numerico("NUM_ITEM", 1, true, scale: 0);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 28);
        private readonly Alpha _unidade = new Alpha("UNID", 10);
        private readonly Numerico _valorUnitario = new Numerico("VL_UNIT", 1, true, scale: 6);
        private readonly Numerico _quantidade = new Numerico("QTD", 1, true, scale: 6);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC_I", 1, true, scale: 2);
        private readonly Numerico _valorAcrescimo = new Numerico("VL_ACMO_I", 1, true, scale: 2);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 1, true, scale: 2);
        private readonly NumericoCodigoIdentificacao _cst = new NumericoCodigoIdentificacao("CST", 4, true);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, true);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS_I", 1, true, scale: 2);
        private readonly Numerico _aliquotaIcms = new Numerico("ALIQ_ICMS", 1, true, scale: 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS_I", 1, true, scale: 2);

        public RegistroC560() : base("C560")
        {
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
            AddField(_valorAcrescimo);
            AddField(_valorItem);
            AddField(_cst);
            AddField(_cfop);
            AddField(_valorBaseIcms);
            AddField(_aliquotaIcms);
            AddField(_valorIcms);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Items are sorted by their incoming LineNum and renumbered from 1 on the movement
            // objects themselves. For example, LineNum values 3, 7 and 10 become 1, 2 and 3, and
            // any other code holding the same movements sees the new numbers.
            var lineNum = 1;
            foreach (var movimento in _movimentos.OrderBy(c=>c.LineNum))
            {
                movimento.LineNum = lineNum;
                SetMovimento(movimento);
                AppendLine(stringBuilder);
                lineNum++;
            }
        }

        private void SetMovimento(Movimento movimento)
        {
            _numItem.Value = movimento.LineNum;
            _codigoItem.Value = movimento.Item;
            _unidade.Value = movimento.UnitMsr;
            _valorUnitario.Value = movimento.ValorUnitario;
            _quantidade.Value = movimento.Qtd;
            _valorDesconto.Value = movimento.DescontoTotalLinha;
            // The item surcharge is always written as zero. VL_ITEM takes ValorMercadoria directly
            // rather than computing unit price times quantity.
            _valorAcrescimo.Value = 0;
            _valorItem.Value = movimento.ValorMercadoria;
            _cst.Value = movimento.CstIcms;
            _cfop.Value = movimento.Cfop;
            _valorBaseIcms.Value = movimento.BaseIcms;
            _aliquotaIcms.Value = movimento.AliqIcms;
            _valorIcms.Value = movimento.ValorIcms;
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            // This call passes an empty params array, which the override ignores; it works only
            // from the _movimentos list stored just above.
            Append(stringBuilder);
        }
    }
}
