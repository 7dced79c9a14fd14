/*
 * For each establishment with F120 movement, writes one F120 line per item returned by the store.
 * Seventeen fields are filled from the item and from the credit-nature configuration that is
 * looked up for that item. Before each line is written, the item is also mapped to a
 * MovimentoContrib and passed to the store's ConsiderarBaseApuracaoEntradas with the tag "F120".
 * The fields are instance state shared by all items and are rewritten on every pass of the loop.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoF
{
    public class RegistroF120 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;
        private readonly NumericoCodigoIdentificacao _codigoBcCredito = new NumericoCodigoIdentificacao("NAT_BC_CRED", 2, true);
        private readonly NumericoCodigoIdentificacao _identBensImobilizado = new NumericoCodigoIdentificacao("IDENT_BEM_IMOB", 2, true);
        private readonly Alpha _indicadorOrigemCredito = new Alpha("IND_ORIG_CRED", 1, false, false, null);
        private readonly Numerico _indicadorUtilizacaoBensImob = new Numerico("IND_UTIL_BEM_IMOB", 1, true, false, 0);
        private readonly Numerico _valorEncargoDeprec = new Numerico("VL_OPER_DEP", 19, true, false, 2);
        private readonly Numerico _parcelaValorEncargoBcCredito = new Numerico("PARC_OPER_NAO_BC_CRED", 19, false, false, 2);
        private readonly Alpha _situacaoTribPis = new Alpha("CST_PIS", 2, false, false, null);
        private readonly Numerico _basePis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Alpha _codigoSitTribCofins = new Alpha("CST_COFINS", 2, false, false, null);
        private readonly Numerico _baseCofins = new Numerico("VL_BC_COFINS", 19, false, false, 2);
        private readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Alpha _codigoConta = new Alpha("COD_CONTA", 60, false, false, null);
        private readonly Alpha _codigoCentroCustos = new Alpha("COD_CCUS", 60, false, false, null);
        private readonly Alpha _descricaoBemImob = new Alpha("DESC_BEM_IMOB", 255, false, false, null);

        /// <summary>
        /// Children go into the inherited Registros collection only.
        /// </summary>
        public RegistroF120(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos) : base("F120")
        {
            _storeContrib = storeContrib;

            registrosFilhos.ForEach(c => { Registros.Add(c); });

            AddiFields();
        }
        private void AddiFields()
        {
            AddField(_codigoBcCredito);
            AddField(_identBensImobilizado);
            AddField(_indicadorOrigemCredito);
            AddField(_indicadorUtilizacaoBensImob);
            AddField(_valorEncargoDeprec);
            AddField(_parcelaValorEncargoBcCredito);
            AddField(_situacaoTribPis);
            AddField(_basePis);
            AddField(_aliquotaPis);
            AddField(_valorPis);
            AddField(_codigoSitTribCofins);
            AddField(_baseCofins);
            AddField(_aliquotaCofins);
            AddField(_valorCofins);
            AddField(_codigoConta);
            AddField(_codigoCentroCustos);
            AddField(_descricaoBemImob);
        }
        /// <summary>
        /// F010 calls this once per establishment. Nothing is written when the store reports no
        /// F120 movement for the establishment's code.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            if (!_storeContrib.ExisteMovimentoF120(estabelecimento.Codigo))
            {
                return;
            }

            foreach (var pisCofinsF120 in _storeContrib.MovimentoRegistroF120(estabelecimento.Codigo))
            {
                // For each item, the apuração is resolved from the item, the store entity's ID and
                // the F120 register constant, and it is then used as the key for the nature and
                // credit-type lookup.
                var apuracaoContribuicao = _storeContrib.PisCofinsServico.ObterApuracaoContribuicao(pisCofinsF120, _storeContrib.Entidade.ID, ConstsPisCofins.REGISTRO_F120);
                var naturezaTipoCredito = _storeContrib.NaturezaTipoCreditoConfigRepositorio.ObterNaturezaTipoCreditosPorRegistro(apuracaoContribuicao);

                // Only the first configuration is used. When there is none, FirstOrDefault gives
                // null, and the ?. below then sets NAT_BC_CRED to null instead of throwing.
                var tipoCreditoNaturezaConfiguracao = naturezaTipoCredito
                       .TiposCreditosNaturezaConfiguracao
                       .FirstOrDefault();

                // All seventeen fields are assigned in this block, so no value from the previous
                // item survives into the current line.
                _codigoBcCredito.Value = tipoCreditoNaturezaConfiguracao?.BaseCalculoCreditoId;
                _identBensImobilizado.Value = pisCofinsF120.BensGrupoId;
                // A group id of -1 leaves IND_ORIG_CRED empty, and any other id is written as its
                // number, so 0 becomes "0".
                _indicadorOrigemCredito.Value = pisCofinsF120.AquisicaoGrupoId == -1
                    ? string.Empty : pisCofinsF120.AquisicaoGrupoId.ToString();
                _indicadorUtilizacaoBensImob.Value = pisCofinsF120.UtilizacaoId;
                _valorEncargoDeprec.Value = pisCofinsF120.ValorEncargoDeprecAmort;
                _parcelaValorEncargoBcCredito.Value = pisCofinsF120.ParcelaEncargoDeprecAmort;
                // PadLeft only widens the value: "1" becomes "01", "50" stays "50", and a longer
                // value is not cut.
                _situacaoTribPis.Value = pisCofinsF120.CstPis.PadLeft(2, '0');
                _basePis.Value = pisCofinsF120.BaseCalculoPis;
                _aliquotaPis.Value = pisCofinsF120.AliquotaPis;
                _valorPis.Value = pisCofinsF120.ValorPis;
                _codigoSitTribCofins.Value = pisCofinsF120.CstCofins.PadLeft(2, '0');
                _baseCofins.Value = pisCofinsF120.BaseCalculoCofins;
                _aliquotaCofins.Value = pisCofinsF120.AliquotaCofins;
                _valorCofins.Value = pisCofinsF120.ValorCofins;
                _codigoConta.Value = pisCofinsF120.ContaContabil;
                _codigoCentroCustos.Value = pisCofinsF120.CentroCusto;
                _descricaoBemImob.Value = pisCofinsF120.InformacaoComplementar;

                // The store receives the movement before the line is appended, once per item, with
                // the same "F120" tag used as the register constant above.
                _storeContrib.ConsiderarBaseApuracaoEntradas(ObterMovimento(pisCofinsF120), "F120");

                AppendLine(stringBuilder);
            }
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        /// <summary>
        /// ValorContabil comes from ValorEncargoDeprecAmort, IndOper is always "0",
        /// BaseCalculoCreditoId is taken from BensGrupoId, and Utilizacao is the string form of
        /// UtilizacaoId. The goods, IPI, ICMS ST, discount and per-unit rate amounts are zero.
        /// CFOP, TipoCreditoId and AccountCode are not set, so they keep whatever MovimentoContrib
        /// gives by default.
        /// </summary>
        private MovimentoContrib ObterMovimento(PisCofinsF120 pisCofinsF120)
        {
            return new MovimentoContrib
            {
                ValorMercadoria = decimal.Zero,
                ValorIPI = decimal.Zero,
                ValorICMSSTDestacado = decimal.Zero,
                ValorIPIDestacado = decimal.Zero,
                ValorContabil = pisCofinsF120.ValorEncargoDeprecAmort,
                ValorDesconto = decimal.Zero,
                BasePIS = pisCofinsF120.BaseCalculoPis,
                ValorPIS = pisCofinsF120.ValorPis,
                AliqPisValor = decimal.Zero,
                AliqPIS = pisCofinsF120.AliquotaPis,
                CstPis = pisCofinsF120.CstPis,
                BaseCOFINS = pisCofinsF120.BaseCalculoCofins,
                AliqCOFINS = pisCofinsF120.AliquotaCofins,
                ValorCOFINS = pisCofinsF120.ValorCofins,
                AliqCofinsValor = decimal.Zero,
                CstCOFINS = pisCofinsF120.CstCofins,
                IndOper = "0",
                ObservacaoComplementar = pisCofinsF120.InformacaoComplementar,
                Utilizacao = pisCofinsF120.UtilizacaoId.ToString(),
                BaseCalculoCreditoId = pisCofinsF120.BensGrupoId,
                Entidade = pisCofinsF120.EntidadeId
            };
        }
    }
}
