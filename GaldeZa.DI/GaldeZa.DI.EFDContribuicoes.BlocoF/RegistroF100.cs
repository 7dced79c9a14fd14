/*
 * Declares the F100 record layout and registers eighteen fields in the constructor. Any movement
 * child records passed in are added to the inherited Registros collection. The class also maps one
 * PisCofinsF100 item to a MovimentoContrib, the movement shape the contribution store works with.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoF
{
    public class RegistroF100 : Registro, IRegistroEstabelecimento
    {
        private const string F100 = "F100";
        private readonly IContribStore _storeContrib;

        private readonly Alpha _indicadorOperacao = new Alpha("IND_OPER", 1, false, true, null);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, false, null);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, false, false, null);
        private readonly NumericoData _dataOperacao = new NumericoData("DT_OPER", true);
        private readonly Numerico _valorOperacao = new Numerico("VL_OPER", 19, true, false, 2);
        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _valorBcPis = new Numerico("VL_BC_PIS", 19, false, false, 4);
        private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VLR_PIS", 19, false, false, 2);
        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Numerico _valorBcCofins = new Numerico("VL_BC_COFINS", 19, false, false, 4);
        private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly NumericoCodigoIdentificacao _natBcCredito = new NumericoCodigoIdentificacao("NAT_BC_CRED", 2, true);
        private readonly Alpha _indicadorOrigemCredito = new Alpha("IND_ORIG_CRED", 1, false, false, null);
        private readonly Alpha _codigoConta = new Alpha("COD_CTA", 60, false, false, null);
        private readonly Alpha _codigoCentroCustos = new Alpha("COD_CCUS", 60, false, false, null);
        private readonly Alpha _descDocOperacao = new Alpha("DESC_DOC_OPER", 255, false, false, null);

        /// <summary>
        /// The children are only added to Registros, and this class keeps no separate reference to
        /// them.
        /// </summary>
        public RegistroF100(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos) : base("F100")
        {
            _storeContrib = storeContrib;

            registrosFilhos.ForEach(a => { Registros.Add(a); });

            AddFields();
        }

        /// <summary>
        /// Each of the eighteen fields is registered once, in the same sequence as the declarations
        /// above, so a new field must be added both as a declaration and as a call here.
        /// </summary>
        private void AddFields()
        {
            AddField(_indicadorOperacao);
            AddField(_codigoParticipante);
            AddField(_codigoItem);
            AddField(_dataOperacao);
            AddField(_valorOperacao);
            AddField(_cstPis);
            AddField(_valorBcPis);
            AddField(_aliqPis);
            AddField(_valorPis);
            AddField(_cstCofins);
            AddField(_valorBcCofins);
            AddField(_aliqCofins);
            AddField(_valorCofins);
            AddField(_natBcCredito);
            AddField(_indicadorOrigemCredito);
            AddField(_codigoConta);
            AddField(_codigoCentroCustos);
            AddField(_descDocOperacao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        /// <summary>
        /// The item's ValorItem becomes ValorContabil, and the PIS and COFINS bases, rates, values
        /// and CSTs are copied unchanged. The goods, IPI, ICMS ST, discount and per-unit rate
        /// amounts are fixed at zero. IndOper is "0" only when TipoOperacaoId is 0, and any other
        /// id, such as 2, gives "1". Utilizacao holds the string form of the item's value. CFOP,
        /// credit ids, entity and account are copied across so the store can classify the movement.
        /// </summary>
        private MovimentoContrib ObterMovimento(PisCofinsF100 pisCofinsF100)
        {
            return new MovimentoContrib
            {
                ValorMercadoria = decimal.Zero,
                ValorIPI = decimal.Zero,
                ValorICMSSTDestacado = decimal.Zero,
                ValorIPIDestacado = decimal.Zero,
                ValorContabil = pisCofinsF100.ValorItem,
                ValorDesconto = decimal.Zero,
                BasePIS = pisCofinsF100.BaseCalculoPis,
                ValorPIS = pisCofinsF100.ValorPis,
                AliqPisValor = decimal.Zero,
                AliqPIS = pisCofinsF100.AliquotaPis,
                CstPis = pisCofinsF100.CstPis,
                BaseCOFINS = pisCofinsF100.BaseCalculoCofins,
                AliqCOFINS = pisCofinsF100.AliquotaCofins,
                ValorCOFINS = pisCofinsF100.ValorCofins,
                AliqCofinsValor = decimal.Zero,
                CstCOFINS = pisCofinsF100.CstCofins,
                IndOper = pisCofinsF100.TipoOperacaoId == 0 ? "0" : "1",
                ObservacaoComplementar = pisCofinsF100.InformacaoComplementar,
                Utilizacao = pisCofinsF100.Utilizacao.ToString(),
                CFOP = pisCofinsF100.Cfop,
                BaseCalculoCreditoId = pisCofinsF100.BaseCalculoCreditoId,
                TipoCreditoId = pisCofinsF100.TipoCreditoId,
                Entidade = pisCofinsF100.EntidadeId,
                AccountCode = pisCofinsF100.ContaContabil
            };
        }
    }
}
