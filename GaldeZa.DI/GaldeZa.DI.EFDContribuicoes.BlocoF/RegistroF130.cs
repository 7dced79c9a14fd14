/*
 * Writes one F130 line for each row the contribution store returns for an establishment, and hands
 * each row back to the same store through ConsiderarBaseApuracaoEntradas, tagged "F130". The field
 * objects are created once and registered in the constructor. Append then overwrites every field
 * value for each row and calls AppendLine, so the registration order fixes the column order.
 * ObterMovimento turns a row into a MovimentoContrib by copying the PIS/COFINS bases, rates,
 * values and tax situation codes and setting the goods, IPI, ICMS-ST and discount amounts to zero.
 */
using TaxOne.Tipos;
using GaldeZa.Dominio.Extensoes;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoF
{
    public class RegistroF130 : Registro, IRegistroEstabelecimento
    {
        /// <summary>
        /// The same store both supplies the rows and receives them back, so the records passed to
        /// it are exactly the ones written.
        /// </summary>
        private readonly IContribStore _contribStore;
        /// <summary>
        /// The field objects hold only the current row's value and are reused across rows. A field
        /// not reassigned in the loop would repeat the previous row's value, so every field is
        /// reassigned there.
        /// </summary>
        readonly Alpha _codigoBcCredito = new Alpha("NAT_BC_CRED", 2, isMandatory: true);
        readonly NumericoCodigoIdentificacao _identBensImobilizado = new NumericoCodigoIdentificacao("IDENT_BEM_IMOB", 2, isMandatory: true);
        readonly Numerico _indicadorOrigemCredito = new Numerico("IND_ORIG_CRED", 1, isMandatory: true);
        readonly Numerico _indicadorUtilizacaoBensImob = new Numerico("IND_UTIL_BEM_IMOB", 1, isMandatory: true);
        readonly NumericoPeriodo _aquisicaoBensAtivoImob = new NumericoPeriodo("MES_OPER_AQUIS", isMandatory: true);
        readonly Numerico _valorEncargoDeprec = new Numerico("VL_OPER_AQUIS", 19, 2);
        readonly Numerico _parcelaValorEncargoBcCredito = new Numerico("PARC_OPER_NAO_BC_CRED", 19, 2);
        readonly Numerico _valorBcCredito = new Numerico("VL_BC_CRED", 19, 2);
        readonly Numerico _indicadorNrParcelas = new Numerico("IND_NR_PARC", 1, isMandatory: true);
        readonly NumericoCodigoIdentificacao _situacaoTribPis = new NumericoCodigoIdentificacao("CST_PIS", 2, isMandatory: true);
        readonly Numerico _calculoCreditoPis = new Numerico("VL_BC_PIS", 19, 2);
        readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS", 8, 4);
        readonly Numerico _valorPis = new Numerico("VL_PIS", 19, 2);
        readonly NumericoCodigoIdentificacao _codigoSitTribCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, isMandatory: true);
        readonly Numerico _calculoCreditoCofins = new Numerico("VL_BC_COFINS", 19, 2);
        readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS", 8, 4);
        readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, 2);
        readonly Alpha _codigoConta = new Alpha("COD_CONTA", 60);
        readonly Alpha _codigoCentroCustos = new Alpha("COD_CCUS", 60);
        readonly Alpha _descricaoBemImob = new Alpha("DESC_BEM_IMOB", 255);
        /// <summary>
        /// The base constructor receives the record code. AddiFields must run here so the fields
        /// are registered before any Append writes a line.
        /// </summary>
        public RegistroF130(IContribStore contribStore) : base("F130")
        {
            _contribStore = contribStore;
            AddiFields();
        }    
        
        /// <summary>
        /// The order of these AddField calls is the column order of the written line; moving a call
        /// moves its column.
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
        /// For each row it fills the fields, passes the row to the store, and then writes the line.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            // Rows are selected by the establishment's code. An empty list writes no line and
            // sends nothing to the store.
            var listaRegistro = _contribStore.MovimentoRegistroF130(estabelecimento.Codigo);

            foreach (var pisCofinsF130 in listaRegistro)
            {
                _codigoBcCredito.Value = pisCofinsF130.BaseCalculoCreditoId;
                _identBensImobilizado.Value = pisCofinsF130.BensGrupoId;
                _indicadorOrigemCredito.Value = pisCofinsF130.IndicadorOrigemBemId;
                _indicadorUtilizacaoBensImob.Value = pisCofinsF130.IndicadorUtilizacaoId;
                _aquisicaoBensAtivoImob.Value = pisCofinsF130.DataAquisicao;
                // The VL_OPER_AQUIS column is filled from ValorAquisicao, whatever the field's
                // name suggests.
                _valorEncargoDeprec.Value = pisCofinsF130.ValorAquisicao;
                _parcelaValorEncargoBcCredito.Value = pisCofinsF130.ParcValorAquisExcluir;
                _valorBcCredito.Value = pisCofinsF130.ValorBaseCalculoCredito;
                _indicadorNrParcelas.Value = pisCofinsF130.IndicadorNumeroParcelasId;
                _situacaoTribPis.Value = pisCofinsF130.CstPis;
                _calculoCreditoPis.Value = pisCofinsF130.BaseCalculoPis;
                _aliquotaPis.Value = pisCofinsF130.AliquotaPis;
                _valorPis.Value = pisCofinsF130.ValorPis;
                _codigoSitTribCofins.Value = pisCofinsF130.CstCofins;
                _calculoCreditoCofins.Value = pisCofinsF130.BaseCalculoCofins;
                _aliquotaCofins.Value = pisCofinsF130.AliquotaCofins;
                _valorCofins.Value = pisCofinsF130.ValorCofins;
                _codigoConta.Value = pisCofinsF130.ContaContabil;
                _codigoCentroCustos.Value = pisCofinsF130.CentroCusto;
                // DESC_BEM_IMOB takes InformacaoComplementar, and ObterMovimento also uses it as
                // ObservacaoComplementar.
                _descricaoBemImob.Value = pisCofinsF130.InformacaoComplementar;

                // The store is called before the line is written, so if this call throws, the
                // row's line is never appended.
                _contribStore.ConsiderarBaseApuracaoEntradas(ObterMovimento(pisCofinsF130), "F130");

                AppendLine(stringBuilder);
            }
        }
        /// <summary>
        /// This overload leaves the builder untouched; F130 lines come only from the establishment
        /// overload.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        /// <summary>
        /// Values are copied, not recalculated. For example, a row with ValorBaseCalculoCredito
        /// 1000, BaseCalculoPis 1000 and ValorPis 16.50 gives ValorContabil 1000, BasePIS 1000 and
        /// ValorPIS 16.50. IndOper is fixed at "0", and the per-unit rate fields are zero.
        /// </summary>
        private MovimentoContrib ObterMovimento(PisCofinsF130 pisCofinsF130) 
        {
            return new MovimentoContrib
            {
                ValorMercadoria = 0,
                ValorIPI = 0,
                ValorICMSSTDestacado = 0,
                ValorIPIDestacado = 0,
                ValorContabil = pisCofinsF130.ValorBaseCalculoCredito,
                ValorDesconto = 0,
                BasePIS = pisCofinsF130.BaseCalculoPis,
                ValorPIS = pisCofinsF130.ValorPis,
                AliqPisValor = 0,
                AliqPIS = pisCofinsF130.AliquotaPis,
                CstPis = pisCofinsF130.CstPis,
                BaseCOFINS = pisCofinsF130.BaseCalculoCofins,
                AliqCOFINS = pisCofinsF130.AliquotaCofins,
                ValorCOFINS = pisCofinsF130.ValorCofins,
                AliqCofinsValor = 0,
                CstCOFINS = pisCofinsF130.CstCofins,
                IndOper = "0",
                ObservacaoComplementar = pisCofinsF130.InformacaoComplementar,
                BaseCalculoCreditoId = pisCofinsF130.BaseCalculoCreditoId,
                Entidade = pisCofinsF130.EntidadeId
            };
        }
    }
}
