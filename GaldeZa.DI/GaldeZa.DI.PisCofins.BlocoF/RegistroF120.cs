/*
 * Emits F120 lines, one for each store F120 record whose EntidadeId equals the establishment's
 * Codigo; F010 calls it once per establishment. Unlike F100, every column is copied directly from
 * the record with no conditional blanking, and only the two CST codes are changed, by left-padding
 * them with zeros to two characters. The children passed in are registered but never appended
 * here, and the params override writes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using Alpha = GaldeZa.DI.Sped.Campos.Alpha;
using Numerico = GaldeZa.DI.Sped.Campos.Numerico;
using NumericoCodigoIdentificacao = GaldeZa.DI.Sped.Campos.NumericoCodigoIdentificacao;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF120 : Registro,IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;

        private readonly NumericoCodigoIdentificacao _codigoBcCredito = new NumericoCodigoIdentificacao("NAT_BC_CRED", 2, true);
        private readonly NumericoCodigoIdentificacao _identBensImobilizado = new NumericoCodigoIdentificacao("IDENT_BEM_IMOB", 2, true);
        private readonly Alpha _indicadorOrigemCredito = new Alpha("IND_ORIG_CRED", 1, false);
        private readonly Numerico _indicadorUtilizacaoBensImob = new Numerico("IND_UTIL_BEM_IMOB", 1, true, false,0);
        private readonly Numerico _valorEncargoDeprec = new Numerico("VL_OPER_DEP", 19, true, false, 2);
        private readonly Numerico _parcelaValorEncargoBcCredito = new Numerico("PARC_OPER_NAO_BC_CRED", 19, false, false, 2);
        
        /// <summary>
        /// Here the CST columns are Alpha fields rather than the numeric code fields F100 uses, and
        /// they receive the padded strings set below.
        /// </summary>
        private readonly Alpha _situacaoTribPis = new Alpha("CST_PIS", 2, false);
        private readonly Numerico _basePis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);

        private readonly Alpha _codigoSitTribCofins = new Alpha("CST_COFINS", 2, false);
        private readonly Numerico _baseCofins = new Numerico("VL_BC_COFINS", 19, false, false, 2);
        private readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);

        private readonly Alpha _codigoConta = new Alpha("COD_CONTA", 60, false);
        private readonly Alpha _codigoCentroCustos = new Alpha("COD_CCUS", 60, false);
        private readonly Alpha _descricaoBemImob = new Alpha("DESC_BEM_IMOB", 255, false);
        public RegistroF120(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos) : base("F120")
        {
            _storeContrib = storeContrib;
            // The children (F129) are only registered in Registros; neither Append method here
            // calls them.
            registrosFilhos.ForEach(c => Registros.Add(c));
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

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            // This is a deferred query that is evaluated in the loop below; an establishment with
            // no matching records writes no line.
            var f120Records = _storeContrib.F120Records.Where(c => c.EntidadeId == estabelecimento.Codigo);

            foreach (var f120Record in f120Records)
            {
                _codigoBcCredito.Value = f120Record.BaseCalculoCreditoId;
                _identBensImobilizado.Value = f120Record.BensGrupoId;
                // IND_ORIG_CRED is filled from AquisicaoGrupoId, not from an origin id as in F100.
                _indicadorOrigemCredito.Value = f120Record.AquisicaoGrupoId;
                _indicadorUtilizacaoBensImob.Value = f120Record.UtilizacaoId;
                _valorEncargoDeprec.Value = f120Record.ValorEncargoDeprecAmort;
                _parcelaValorEncargoBcCredito.Value = f120Record.ParcelaEncargoDeprecAmort;
                // PadLeft adds zeros only up to two characters: "1" becomes "01", while "50" and
                // longer strings are unchanged; a null CstPis throws NullReferenceException.
                _situacaoTribPis.Value = f120Record.CstPis.PadLeft(2,'0');
                _basePis.Value = f120Record.BaseCalculoPis;
                _aliquotaPis.Value = f120Record.AliquotaPis;
                _valorPis.Value = f120Record.ValorPis;
                // COFINS gets the same padding, so "6" becomes "06".
                _codigoSitTribCofins.Value = f120Record.CstCofins.PadLeft(2, '0');
                _baseCofins.Value = f120Record.BaseCalculoCofins;
                _aliquotaCofins.Value = f120Record.AliquotaCofins;
                _valorCofins.Value = f120Record.ValorCofins;
                _codigoConta.Value = f120Record.ContaContabil;
                _codigoCentroCustos.Value = f120Record.CentroCusto;
                _descricaoBemImob.Value = f120Record.InformacaoComplementar;
                // All seventeen fields are assigned in each iteration, so no value carries over
                // from the previous record.
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Empty, so F120 lines come only from the establishment overload that F010 calls.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }
    }
}
