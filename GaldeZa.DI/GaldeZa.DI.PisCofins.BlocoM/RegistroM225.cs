/*
 * Writes M225 lines from loosely typed records. The constructor registers eight field objects, and
 * these same instances are reused for every line. The parent-key Append writes nothing, so output
 * comes only from the overload taking a sequence of records. That overload reads each record's
 * properties dynamically, overwrites all eight fields and then emits one line through AppendLine.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM225 : DI.Sped.Registro, DI.Sped.IRegistroFilho
    {
        private readonly Numerico _detalhamentoValor = new Numerico("DET_VALOR_AJ", 19, true, scale: 2);
        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _detalhamentoBaseCredito = new Numerico("DET_BC_CRED", 19, true, scale: 3);
        private readonly Numerico _aliquota = new Numerico("DET_ALIQ", 8, true, scale: 4);
        private readonly NumericoData _dataOperacao = new NumericoData("DT_OPER_AJ");
        private readonly Alpha _descricaoAjuste = new Alpha("DESC_AJ", 255);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 255);
        private readonly Alpha _informacaoComplementar = new Alpha("INFO_COMPL", 255);
        private readonly IContribStore _storeContrib;

        public RegistroM225(IContribStore storeContrib) : base("M225")
        {
            _storeContrib = storeContrib;
            // Fields are registered once here, in this sequence; reordering these calls changes
            // the order in which the base Registro receives them.
            AdicionarCampos();
        }
        private void AdicionarCampos()
        {
            AddField(_detalhamentoValor);
            AddField(_cstPis);
            AddField(_detalhamentoBaseCredito);
            AddField(_aliquota);
            AddField(_dataOperacao);
            AddField(_descricaoAjuste);
            AddField(_codigoContaContabil);
            AddField(_informacaoComplementar);
        }
        /// <summary>
        /// Intentionally produces no output; callers must use the overload that takes the record
        /// sequence.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // Properties are bound at run time, so a record lacking any of the names read below
            // throws a RuntimeBinderException at that point.
            foreach (dynamic registro in registros)
            {
                _detalhamentoValor.Value = registro.DetalhamentoValorContribuicao;
                _cstPis.Value = registro.CSTPIS;
                _detalhamentoBaseCredito.Value = registro.DetalhamentoBaseCalculo;
                _aliquota.Value = registro.DetalhamentoAliquota;
                // A DataOperacao that converts to DateTime.MinValue counts as having no date, so
                // the field is set to null rather than to that minimum date.
                _dataOperacao.Value = registro.DataOperacao.To<DateTime>() == DateTime.MinValue ? null : registro.DataOperacao.To<DateTime>();
                _descricaoAjuste.Value = registro.Descricao;
                _codigoContaContabil.Value = registro.ContaContabil;
                _informacaoComplementar.Value = registro.InformacaoComplementar;

                // Each line is written from the field values assigned just above it.
                AppendLine(stringBuilder);
            }
        }
    }
}
