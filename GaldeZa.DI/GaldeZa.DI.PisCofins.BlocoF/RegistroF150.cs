/*
 * Emits register F150 lines per establishment, following the same flow as F130.
 * Append(stringBuilder, estabelecimento) stores the establishment in _estabelecimento, then
 * Append(stringBuilder) runs the override, which filters the store's F150Records by EntidadeId
 * equal to the establishment's Codigo. Each match fills the thirteen shared field objects, and
 * AppendLine writes one line. Because all thirteen are overwritten for each record, no value
 * carries over. No matching records means no output.
 */
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF150 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _contribStore;

        /// <summary>
        /// Null until the two-argument Append runs. The override dereferences it inside the Where
        /// filter, so it must be set first whenever F150Records is non-empty.
        /// </summary>
        private Estabelecimento _estabelecimento;

        private readonly Alpha _codigoBcCredito = new Alpha("NAT_BC_CRED", 2, false, true, null);
        private readonly Numerico _valorTotalEstoque = new Numerico("VL_TOT_EST", 19, true, false, 2);
        private readonly Numerico _estoqueBensImportados = new Numerico("EST_IMP", 19, false, false, 2);
        private readonly Numerico _valorBcEstoque = new Numerico("VL_BC_EST", 19, true, false, 2);
        private readonly Numerico _valorBcMensalEstoque = new Numerico("VL_BC_MEN_EST", 19, true, false, 2);
        private readonly NumericoCodigoIdentificacao _situacaoTribPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS", 8, true, false, 4);
        private readonly Numerico _valorCreditoPis = new Numerico("VL_CRED_PIS", 19, true, false, 2);
        private readonly NumericoCodigoIdentificacao _codigoSitTribCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _valorCreditoCofins = new Numerico("VL_CRED_COFINS", 19, true, false, 2);
        private readonly Alpha _desricaoEstoque = new Alpha("DESC_EST", 100, false, false, null);
        private readonly Alpha _codigoConta = new Alpha("COD_CONTA", 60, false, false, null);

        /// <summary>
        /// Stores the store reference and registers the fields; nothing is read from the store
        /// until Append.
        /// </summary>
        public RegistroF150(IContribStore contribStore) : base("F150")
        {
            _contribStore = contribStore;
            AddiFields();
        }


        /// <summary>
        /// One AddField call per declared field, thirteen in all, in declaration order.
        /// </summary>
        private void AddiFields()
        {
            AddField(_codigoBcCredito);
            AddField(_valorTotalEstoque);
            AddField(_estoqueBensImportados);
            AddField(_valorBcEstoque);
            AddField(_valorBcMensalEstoque);
            AddField(_situacaoTribPis);
            AddField(_aliquotaPis);
            AddField(_valorCreditoPis);
            AddField(_codigoSitTribCofins);
            AddField(_aliquotaCofins);
            AddField(_valorCreditoCofins);
            AddField(_desricaoEstoque);
            AddField(_codigoConta);
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;

            Append(stringBuilder);
        }

        /// <summary>
        /// chaveRegistroSuperior is ignored. Example: with F150Records holding records for two
        /// establishments A and B and the current Codigo matching B, only B's records produce
        /// lines.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var dados in _contribStore.F150Records.Where(c => c.EntidadeId == _estabelecimento.Codigo))
            {
                _codigoBcCredito.Value = dados.CodigoBaseCalculoEstoqueAbertura;
                _valorTotalEstoque.Value = dados.ValorTotalEstoqueAbertura;
                // EST_IMP is taken from ParcelaEstoqueAbertura.
                _estoqueBensImportados.Value = dados.ParcelaEstoqueAbertura;
                _valorBcEstoque.Value = dados.BaseCalculoCreditoEstoqueAbertura;
                _valorBcMensalEstoque.Value = dados.BaseCalculoMensalCreditoEstoqueAbertura;
                _situacaoTribPis.Value = dados.CstPis;
                _aliquotaPis.Value = dados.AliquotaPisPasep;
                // VL_CRED_PIS, and VL_CRED_COFINS below, are filled from
                // ValorMensalCreditoPresumidoPis and ValorMensalCreditoPresumidoCofins.
                _valorCreditoPis.Value = dados.ValorMensalCreditoPresumidoPis;
                _codigoSitTribCofins.Value = dados.CstCofins;
                _aliquotaCofins.Value = dados.AliquotaCofins;
                _valorCreditoCofins.Value = dados.ValorMensalCreditoPresumidoCofins;
                _desricaoEstoque.Value = dados.Descricao;
                _codigoConta.Value = dados.ContaContabil;

                AppendLine(stringBuilder);
            }
        }
    }
}
