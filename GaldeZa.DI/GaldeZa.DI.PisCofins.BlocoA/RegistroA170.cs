/*
 * Writes one A170 item line per movement handed in, in LineNum order, renumbering items from 1.
 * Each line copies item, value, credit and PIS/COFINS fields from its movement. The list overload
 * stores the movements and the override produces the output, so the overload must be called first.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoA
{
    public class RegistroA170 : Registro, IRegistroMovimentoFilho
    {
        private List<Movimento> _movimentos;

        private readonly Campos.Numerico _numeroSequencial =
            new Campos.Numerico("NUM_ITEM", 4, true);

        private readonly Campos.Alpha _codigoItem =
            new Campos.Alpha("COD_ITEM", 60, false, true);

        private readonly Campos.Alpha _descricaoItem =
            new Campos.Alpha("DESCR_COMPL", 255);

        private readonly Campos.Numerico _valorTotalItem =
            new Campos.Numerico("VL_ITEM", 19, true, false, 2);

        private readonly Campos.Numerico _valorDesconto =
            new Campos.Numerico("VL_DESC", 19, false, false, 2);


        private readonly Campos.NumericoCodigoIdentificacao _naturezaBaseCalculoCredito =
            new Campos.NumericoCodigoIdentificacao("NAT_BC_CRED", 2);

        private readonly Campos.Numerico _indicadorOrigemCredito =
            new Campos.Numerico("IND_ORIG_CRED", 1);


        private readonly Campos.NumericoCodigoIdentificacao _cstPis =
            new Campos.NumericoCodigoIdentificacao("CST_PIS", 2, true);

        private readonly Campos.Numerico _valorBasePis =
            new Campos.Numerico("VL_BC_PIS", 19, false, false, 2);

        private readonly Campos.Numerico _aliqPis =
            new Campos.Numerico("ALIQ_PIS", 8, false, false, 2);

        private readonly Campos.Numerico _valorPis =
            new Campos.Numerico("VL_PIS", 19, false, false, 2);


        private readonly Campos.NumericoCodigoIdentificacao _cstCofins =
            new Campos.NumericoCodigoIdentificacao("CST_COFINS", 2, true);

        private readonly Campos.Numerico _valorBaseCofins =
            new Campos.Numerico("VL_BC_COFINS", 19, false, false, 2);

        private readonly Campos.Numerico _aliqCofins =
            new Campos.Numerico("ALIQ_COFINS", 6, false, false, 2);

        private readonly Campos.Numerico _valorCofins =
            new Campos.Numerico("VL_COFINS", 19, false, false, 2);

        private readonly Campos.Alpha _codigoConta =
            new Campos.Alpha("COD_CTA", 60);

        private readonly Campos.Alpha _codigoCentroCusto =
            new Campos.Alpha("COD_CCS", 60);

        public RegistroA170() : base("A170")
        {
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_numeroSequencial);
            AddField(_codigoItem);
            AddField(_descricaoItem);
            AddField(_valorTotalItem);
            AddField(_valorDesconto);

            AddField(_naturezaBaseCalculoCredito);
            AddField(_indicadorOrigemCredito);

            AddField(_cstPis);
            AddField(_valorBasePis);
            AddField(_aliqPis);
            AddField(_valorPis);

            AddField(_cstCofins);
            AddField(_valorBaseCofins);
            AddField(_aliqCofins);
            AddField(_valorCofins);

            AddField(_codigoConta);
            AddField(_codigoCentroCusto);
        }

        /// <summary>
        /// Each call replaces the previously stored list, so one instance serves every parent it is
        /// called for.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var numeroItem = 1;
            // OrderBy buffers and sorts before the loop body runs, so renumbering LineNum inside
            // the loop does not disturb the order. The sort is stable and keeps equal LineNum
            // values in list order.
            foreach (var movimento in _movimentos.OrderBy(c => c.LineNum))
            {
                // The Movimento objects themselves change, so anything reading LineNum later sees
                // the new numbers: original values 10, 20, 40 become 1, 2, 3.
                movimento.LineNum = numeroItem;
                SetMovimento(movimento);
                AppendLine(stringBuilder);
                numeroItem++;
            }
        }

        /// <summary>
        /// Copies one movement into the shared fields. Every field is assigned on each call,
        /// including the null branches, so no value from the previous item carries into the next
        /// line.
        /// </summary>
        private void SetMovimento(Movimento movimento)
        {
            _numeroSequencial.Value = movimento.LineNum;
            _codigoItem.Value = movimento.Item;
            _descricaoItem.Value = movimento.Descricao.NoAccents();
            _valorTotalItem.Value = movimento.ValorMercadoria;
            _valorDesconto.Value = movimento.DescontoTotalLinha;

            if (movimento.BaseCalculoCreditoId == BaseCalculoCreditoEnum.NaoDefinido)
            {
                // BaseCalculoCreditoEnum.NaoDefinido leaves NAT_BC_CRED without a value, and any
                // other member is written as the enum value.
                _naturezaBaseCalculoCredito.Value = null;
            }
            else
            {
                _naturezaBaseCalculoCredito.Value = movimento.BaseCalculoCreditoId;
            }

            // IND_ORIG_CRED is set only when IndicadorOperacao is 0: 1 when IsImportacao is true,
            // 0 otherwise. For any other indicator it is null.
            if(movimento.IndicadorOperacao == 0)
            {
                _indicadorOrigemCredito.Value = movimento.IsImportacao() ? 1 : 0;
            }
            else
            {
                _indicadorOrigemCredito.Value = null;
            }

            // PIS and COFINS values are copied as they stand; nothing here recomputes base times
            // rate.
            _cstPis.Value = movimento.CstPis;
            _valorBasePis.Value = movimento.BasePis;
            _aliqPis.Value = movimento.AliqPis;
            _valorPis.Value = movimento.ValorPis;

            _cstCofins.Value = movimento.CstCofins;
            _valorBaseCofins.Value = movimento.BaseCofins;
            _aliqCofins.Value = movimento.AliqCofins;
            _valorCofins.Value = movimento.ValorCofins;

            _codigoConta.Value = movimento.AccountCode;
            _codigoCentroCusto.Value = movimento.DimensaoFiscal;
        }
    }
}
