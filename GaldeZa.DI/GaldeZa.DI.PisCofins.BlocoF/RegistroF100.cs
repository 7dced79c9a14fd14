/*
 * Emits F100 lines, one for each store F100 record whose EntidadeId equals the establishment's
 * Codigo; F010 calls it once per establishment. The field objects are created once, and each
 * record overwrites their values before AppendLine writes them. Two columns are blanked
 * conditionally: the credit base nature when the record carries no contribution calculation, and
 * the credit origin when it has no explicit link. The params override writes nothing, so output
 * comes only through the establishment overload.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using Alpha = GaldeZa.DI.Sped.Campos.Alpha;
using Numerico = GaldeZa.DI.Sped.Campos.Numerico;
using NumericoCodigoIdentificacao = GaldeZa.DI.Sped.Campos.NumericoCodigoIdentificacao;
using NumericoData = GaldeZa.DI.Sped.Campos.NumericoData;
using OrigemCreditoEnum = GaldeZa.DI.PisCofins.Settings.OrigemCreditoEnum;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF100 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;

        private readonly Alpha _indicadorOperacao = new Alpha("IND_OPER", 1, false, true);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, false);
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
        private readonly Alpha _indicadorOrigemCredito = new Alpha("IND_ORIG_CRED", 1, false);
        private readonly Alpha _codigoConta = new Alpha("COD_CTA", 60, false);
        private readonly Alpha _codigoCentroCustos = new Alpha("COD_CCUS", 60, false);

        private readonly Alpha _descDocOperacao = new Alpha("DESC_DOC_OPER", 255, false);

        public RegistroF100(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos)
            : base("F100")
        {
            _storeContrib = storeContrib;

            // The children (F111) are only registered in Registros; neither Append method below
            // calls them.
            registrosFilhos.ForEach(a => Registros.Add(a));
            AddFields();
        }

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

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            // This is a deferred LINQ query that is evaluated during the loop below, so it
            // reflects the store's list at that moment; an establishment with no matching records
            // writes no line.
            var f100Records = _storeContrib.F100Records.Where(c => c.EntidadeId == estabelecimento.Codigo);

            foreach (var f100Record in f100Records)
            {
                _indicadorOperacao.Value = f100Record.TipoOperacaoId;
                _codigoParticipante.Value = f100Record.CardCode;
                _codigoItem.Value = f100Record.ItemCode;
                _dataOperacao.Value = f100Record.DocDate;
                _valorOperacao.Value = f100Record.ValorItem;

                _cstPis.Value = f100Record.CstPis;
                _valorBcPis.Value = f100Record.BaseCalculoPis;
                _aliqPis.Value = f100Record.AliquotaPis;
                _valorPis.Value = f100Record.ValorPis;

                _cstCofins.Value = f100Record.CstCofins;
                _valorBcCofins.Value = f100Record.BaseCalculoCofins;
                _aliqCofins.Value = f100Record.AliquotaCofins;
                _valorCofins.Value = f100Record.ValorCofins;
                // A record whose base is SemCalculoContribuicao leaves NAT_BC_CRED null; any other
                // base writes BaseCalculoCreditoId.
                if (f100Record.BaseCalculoCreditoEnum == BaseCalculoCreditoEnum.SemCalculoContribuicao)
                {
                    _natBcCredito.Value = null;
                }
                else
                {
                    _natBcCredito.Value = f100Record.BaseCalculoCreditoId;
                }
                
                // An OrigemCreditoId equal to the SemVinculoExplicito enum value writes null; any
                // other id is written as given.
                if (f100Record.OrigemCreditoId != (int)OrigemCreditoEnum.SemVinculoExplicito)
                {
                    _indicadorOrigemCredito.Value = f100Record.OrigemCreditoId;
                }
                else
                {
                    _indicadorOrigemCredito.Value = null;
                }
               
                _codigoConta.Value = f100Record.ContaContabil;
                _codigoCentroCustos.Value = f100Record.CentroCusto;

                _descDocOperacao.Value = f100Record.InformacaoComplementar;
   
                // All eighteen fields are assigned in each iteration before this call, so no value
                // carries over from the previous record.
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Empty, so a caller using the generic path gets no F100 lines; F010 calls the
        /// establishment overload instead.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }
    }
}
