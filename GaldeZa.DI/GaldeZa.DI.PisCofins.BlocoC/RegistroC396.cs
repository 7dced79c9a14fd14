/*
 * Writes one C396 line per movement received from the parent, with no grouping or filtering. Each
 * line copies item, value, discount and credit base nature, plus the PIS and COFINS CST, base,
 * rate and amount, straight from the movement. The field objects are shared instance state that
 * SetMovimento overwrites before every line. As in the sibling records, the list overload must run
 * first so the override has movements to walk.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC396 : Registro, IRegistroMovimentoFilho
    {
        /// <summary>
        /// Stores the list passed to the list overload; the override iterates it as given.
        /// </summary>
        private List<Movimento> _movimentos;

        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, false, true, null);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, false, false, 2);

        /// <summary>
        /// Filled from the movement's BaseCalculoCreditoId on each line.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _naturezaBaseCredito = new NumericoCodigoIdentificacao("NAT_BC_CRD", 2, true);
        
        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);

        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, false, false, 2);
        private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, false, false, null);

        public RegistroC396() : base("C396")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoItem);
            AddField(_valorItem);
            AddField(_valorDesconto);
            AddField(_naturezaBaseCredito);
            AddField(_cstPis);
            AddField(_valorBasePis);
            AddField(_aliqPis);
            AddField(_valorPis);
            AddField(_cstCofins);
            AddField(_valorBaseCofins);
            AddField(_aliqCofins);
            AddField(_valorCofins);
            AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Lines come out in the order of the list; an empty list writes nothing.
            foreach (var movimento in _movimentos)
            {
                SetMovimento(movimento);
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Sets every field on each call, so no value from the previous movement remains in the
        /// line.
        /// </summary>
        private void SetMovimento(Movimento movimento)
        {
            this._codigoItem.Value = movimento.Item;
            this._valorItem.Value = movimento.ValorContabil;
            this._valorDesconto.Value = movimento.DescontoTotalLinha;
            this._naturezaBaseCredito.Value = movimento.BaseCalculoCreditoId;
            this._cstPis.Value = movimento.CstPis;
            // The PIS base is read from BasePisSomada, while the COFINS base below is read from
            // BaseCofins.
            this._valorBasePis.Value = movimento.BasePisSomada;
            this._aliqPis.Value = movimento.AliqPis;
            this._valorPis.Value = movimento.ValorPis;
            this._cstCofins.Value = movimento.CstCofins;
            this._valorBaseCofins.Value = movimento.BaseCofins;
            this._aliqCofins.Value = movimento.AliqCofins;
            this._valorCofins.Value = movimento.ValorCofins;
            this._codigoContaContabil.Value = movimento.AccountCode;
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Stores the list before delegating, because the override reads only the field.
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
