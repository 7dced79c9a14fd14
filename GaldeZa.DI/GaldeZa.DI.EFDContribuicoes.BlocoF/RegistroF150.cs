/*
 * Writes one F150 line for each row the contribution store returns for an establishment, and
 * passes each row to ConsiderarBaseApuracaoEntradas tagged "F150". The establishment overload only
 * stores the establishment in a field and then calls the params overload, which reads that field.
 * Calling the params overload first on a new instance would therefore dereference a null field.
 * ObterMovimento uses the monthly base as the accounting value and as both tax bases, and computes
 * the PIS and COFINS amounts from rate × base / 100.
 */
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoF
{
    public class RegistroF150 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _contribStore;
        /// <summary>
        /// This field carries state between the two Append overloads. It keeps the last
        /// establishment after a call, so calls for different establishments on one instance must
        /// not interleave.
        /// </summary>
        Estabelecimento _estabelecimento;
        readonly Alpha _codigoBcCredito = new Alpha("NAT_BC_CRED", 2, isMandatory: true);
        readonly Numerico _valorTotalEstoque = new Numerico("VL_TOT_EST", 19, 2, isMandatory: true);
        readonly Numerico _estoqueBensImportados = new Numerico("EST_IMP", 19, 2);
        readonly Numerico _valorBcEstoque = new Numerico("VL_BC_EST", 19, 2, isMandatory: true);
        readonly Numerico _valorBcMensalEstoque = new Numerico("VL_BC_MEN_EST", 19, 2, isMandatory: true);
        readonly NumericoCodigoIdentificacao _situacaoTribPis = new NumericoCodigoIdentificacao("CST_PIS", 2, isMandatory: true);
        readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS", 8, 4, isMandatory: true);
        readonly Numerico _valorCreditoPis = new Numerico("VL_CRED_PIS", 19, 2, isMandatory: true);
        readonly NumericoCodigoIdentificacao _codigoSitTribCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, isMandatory: true);
        readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS", 8, 4);
        readonly Numerico _valorCreditoCofins = new Numerico("VL_CRED_COFINS", 19, 2, isMandatory: true);
        readonly Alpha _desricaoEstoque = new Alpha("DESC_EST", 100);
        readonly Alpha _codigoConta = new Alpha("COD_CONTA", 60);
        /// <summary>
        /// Fields are registered here, before any Append, and the AddField order sets the column
        /// order.
        /// </summary>
        public RegistroF150(IContribStore contribStore) : base("F150")
        {
            _contribStore = contribStore;
            AddiFields();
        }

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
            // With no further arguments, this call binds to the params overload with an empty
            // array.
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The chaveRegistroSuperior argument is not read; rows always come from the stored
            // establishment's code, and an empty list writes nothing.
            var listaRegistro = _contribStore.MovimentoRegistroF150(_estabelecimento.Codigo);

            foreach (var pisCofinsF150 in listaRegistro)
            {
                _codigoBcCredito.Value = pisCofinsF150.CodigoBaseCalculoEstoqueAbertura;
                _valorTotalEstoque.Value = pisCofinsF150.ValorTotalEstoqueAbertura;
                _estoqueBensImportados.Value = pisCofinsF150.ParcelaEstoqueAbertura;
                _valorBcEstoque.Value = pisCofinsF150.BaseCalculoCreditoEstoqueAbertura;
                _valorBcMensalEstoque.Value = pisCofinsF150.BaseCalculoMensalCreditoEstoqueAbertura;
                _situacaoTribPis.Value = pisCofinsF150.CstPis;
                _aliquotaPis.Value = pisCofinsF150.AliquotaPisPasep;
                // VL_CRED_PIS prints the stored monthly credit, while ObterMovimento recomputes
                // ValorPIS from the rate and base. The two agree only when the stored value equals
                // that product.
                _valorCreditoPis.Value = pisCofinsF150.ValorMensalCreditoPresumidoPis;
                _codigoSitTribCofins.Value = pisCofinsF150.CstCofins;
                _aliquotaCofins.Value = pisCofinsF150.AliquotaCofins;
                _valorCreditoCofins.Value = pisCofinsF150.ValorMensalCreditoPresumidoCofins;
                _desricaoEstoque.Value = pisCofinsF150.Descricao;
                _codigoConta.Value = pisCofinsF150.ContaContabil;

                // As in F130, the store is called before the line is written.
                _contribStore.ConsiderarBaseApuracaoEntradas(ObterMovimento(pisCofinsF150), "F150");

                AppendLine(stringBuilder);
            }
        }
        /// <summary>
        /// For example, a monthly base of 10000 with AliquotaPisPasep 1.65 gives ValorPIS = 1.65 ×
        /// 10000 / 100 = 165. With AliquotaCofins 7.6, ValorCOFINS is 760. Unlike F130,
        /// BaseCalculoCreditoId is not set here.
        /// </summary>
        private MovimentoContrib ObterMovimento(PisCofinsF150 pisCofinsF150)
        {
            return new MovimentoContrib
            {
                ValorMercadoria = 0,
                ValorIPI = 0,
                ValorICMSSTDestacado = 0,
                ValorIPIDestacado = 0,
                ValorContabil = pisCofinsF150.BaseCalculoMensalCreditoEstoqueAbertura,
                ValorDesconto = 0,
                BasePIS = pisCofinsF150.BaseCalculoMensalCreditoEstoqueAbertura,
                ValorPIS = pisCofinsF150.AliquotaPisPasep * pisCofinsF150.BaseCalculoMensalCreditoEstoqueAbertura / 100,
                AliqPisValor = 0,
                AliqPIS = pisCofinsF150.AliquotaPisPasep,
                CstPis = pisCofinsF150.CstPis,
                BaseCOFINS = pisCofinsF150.BaseCalculoMensalCreditoEstoqueAbertura,
                AliqCOFINS = pisCofinsF150.AliquotaCofins,
                ValorCOFINS = pisCofinsF150.AliquotaCofins * pisCofinsF150.BaseCalculoMensalCreditoEstoqueAbertura / 100,
                AliqCofinsValor = 0,
                CstCOFINS = pisCofinsF150.CstCofins,
                IndOper = "0",
                ObservacaoComplementar = pisCofinsF150.Descricao,
                Entidade = pisCofinsF150.EntidadeId
            };
        }
    }
}
