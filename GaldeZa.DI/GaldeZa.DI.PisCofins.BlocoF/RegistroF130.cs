/*
 * Writes register F130 lines for one establishment. The two-argument Append stores the
 * Estabelecimento in _estabelecimento and then calls Append(stringBuilder). The override walks the
 * store's F130Records whose EntidadeId equals that establishment's Codigo, copies each match into
 * the twenty shared field objects and calls AppendLine to emit one line. Every pass overwrites all
 * twenty values before writing, so nothing carries over from one record to the next. An
 * establishment with no matching records produces no lines.
 */
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF130 : Registro, IRegistroEstabelecimento
    {
        /// <summary>
        /// Source of the F130Records rows; it is set by the constructor and only read afterwards.
        /// </summary>
        private readonly IContribStore _contribStore;

        /// <summary>
        /// Set by Append(stringBuilder, estabelecimento) and read by the override's filter. It
        /// starts null, so running the override before an establishment is set throws
        /// NullReferenceException as soon as the store holds any F130 record.
        /// </summary>
        private Estabelecimento _estabelecimento;

        private readonly Alpha _codigoBcCredito = new Alpha("NAT_BC_CRED", 2, false, true, null);
        private readonly NumericoCodigoIdentificacao _identBensImobilizado = new NumericoCodigoIdentificacao("IDENT_BEM_IMOB", 2, true);
        private readonly Numerico _indicadorOrigemCredito = new Numerico("IND_ORIG_CRED", 1, true, false, 0);
        private readonly Numerico _indicadorUtilizacaoBensImob = new Numerico("IND_UTIL_BEM_IMOB", 1, true, false, 0);
        private readonly NumericoPeriodo _aquisicaoBensAtivoImob = new NumericoPeriodo("MES_OPER_AQUIS", true);
        private readonly Numerico _valorEncargoDeprec = new Numerico("VL_OPER_AQUIS", 19, false, false, 2);
        private readonly Numerico _parcelaValorEncargoBcCredito = new Numerico("PARC_OPER_NAO_BC_CRED", 19, false, false, 2);
        private readonly Numerico _valorBcCredito = new Numerico("VL_BC_CRED", 19, false, false, 2);
        private readonly Numerico _indicadorNrParcelas = new Numerico("IND_NR_PARC", 1, true, false, 0);
        private readonly NumericoCodigoIdentificacao _situacaoTribPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _calculoCreditoPis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly NumericoCodigoIdentificacao _codigoSitTribCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Numerico _calculoCreditoCofins = new Numerico("VL_BC_COFINS", 19, false, false, 2);
        private readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Alpha _codigoConta = new Alpha("COD_CONTA", 60, false, false, null);
        private readonly Alpha _codigoCentroCustos = new Alpha("COD_CCUS", 60, false, false, null);
        private readonly Alpha _descricaoBemImob = new Alpha("DESC_BEM_IMOB", 255, false, false, null);

        /// <summary>
        /// Keeps the store and registers the fields. The store is not checked here, so a null store
        /// shows up only when Append enumerates F130Records.
        /// </summary>
        public RegistroF130(IContribStore contribStore) : base("F130")
        {
            _contribStore = contribStore;
            AddiFields();
        }


        /// <summary>
        /// Registers each of the twenty fields declared above exactly once, in declaration order.
        /// </summary>
        private void AddiFields()
        {
            AddField(_codigoBcCredito);
            AddField(_identBensImobilizado);
            AddField(_indicadorOrigemCredito);
            AddField(_indicadorUtilizacaoBensImob);
            AddField(_aquisicaoBensAtivoImob);
            AddField(_valorEncargoDeprec);
            AddField(_parcelaValorEncargoBcCredito);
            AddField(_valorBcCredito);
            AddField(_indicadorNrParcelas);
            AddField(_situacaoTribPis);
            AddField(_calculoCreditoPis);
            AddField(_aliquotaPis);
            AddField(_valorPis);
            AddField(_codigoSitTribCofins);
            AddField(_calculoCreditoCofins);
            AddField(_aliquotaCofins);
            AddField(_valorCofins);
            AddField(_codigoConta);
            AddField(_codigoCentroCustos);
            AddField(_descricaoBemImob);
        }

        /// <summary>
        /// Order matters: _estabelecimento must be assigned before Append(stringBuilder) runs,
        /// because the override filters by its Codigo. The establishment stays stored afterwards,
        /// so a later direct call to the override reuses the last one.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;

            Append(stringBuilder);
        }

        /// <summary>
        /// chaveRegistroSuperior is not read, and selection depends only on _estabelecimento.
        /// Example: if the store holds three F130 records and two carry EntidadeId equal to the
        /// current Codigo, two lines are appended in the store's enumeration order.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var dados in _contribStore.F130Records.Where(c => c.EntidadeId == _estabelecimento.Codigo))
            {
                _codigoBcCredito.Value = dados.BaseCalculoCreditoId;
                _identBensImobilizado.Value = dados.BensGrupoId;
                _indicadorOrigemCredito.Value = dados.IndicadorOrigemBemId;
                _indicadorUtilizacaoBensImob.Value = dados.IndicadorUtilizacaoId;
                _aquisicaoBensAtivoImob.Value = dados.DataAquisicao;
                // The field object named _valorEncargoDeprec is the VL_OPER_AQUIS column and takes
                // ValorAquisicao.
                _valorEncargoDeprec.Value = dados.ValorAquisicao;
                _parcelaValorEncargoBcCredito.Value = dados.ParcValorAquisExcluir;
                _valorBcCredito.Value = dados.ValorBaseCalculoCredito;
                _indicadorNrParcelas.Value = dados.IndicadorNumeroParcelasId;
                _situacaoTribPis.Value = dados.CstPis;
                _calculoCreditoPis.Value = dados.BaseCalculoPis;
                _aliquotaPis.Value = dados.AliquotaPis;
                _valorPis.Value = dados.ValorPis;
                _codigoSitTribCofins.Value = dados.CstCofins;
                _calculoCreditoCofins.Value = dados.BaseCalculoCofins;
                _aliquotaCofins.Value = dados.AliquotaCofins;
                _valorCofins.Value = dados.ValorCofins;
                _codigoConta.Value = dados.ContaContabil;
                _codigoCentroCustos.Value = dados.CentroCusto;
                // DESC_BEM_IMOB receives the record's InformacaoComplementar value.
                _descricaoBemImob.Value = dados.InformacaoComplementar;

                // Runs only after all twenty values are assigned, so each line reflects one record
                // in full.
                AppendLine(stringBuilder);
            }
        }
    }
}
