/*
 * Describes record 1501, made of twenty-one field objects and a list of child records. The
 * constructor adds every given child to the inherited Registros collection before it registers its
 * own fields, so the children are attached from the start. The Append overload that takes an
 * Estabelecimento stores it in _estabelecimento and then calls the params Append override with no
 * key arguments. State for each establishment is therefore set through that overload before the
 * override runs. The fields, the child list and the stored establishment live on the instance and
 * are shared by every call.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using IStringBuilder = GaldeZa.DI.Sped.IStringBuilder;

namespace GaldeZa.DI.PisCofins.Bloco1 {
    /*
        REG 1501 : NIVEL 3 DETALHE POR FILIAL
        OCORRÊNCIA 1:N
    */

    public class Registro1501 : Registro, IRegistroEstabelecimento {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Not readonly, because each call of the Estabelecimento overload replaces it; it always
        /// holds the establishment from the most recent call.
        /// </summary>
        private  Estabelecimento  _estabelecimento;
        /// <summary>
        /// Same list instance as the constructor argument, not a copy; its items are also placed in
        /// Registros.
        /// </summary>
        private readonly List<IRegistroMovimentoFilho> _registrosMovimentos;
        readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60);
        readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60);
        readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2);
        readonly Alpha _serie = new Alpha("SER", 4);
        readonly Alpha _subSerie = new Alpha("SUB_SER", 3);
        readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 9, false, false, 0);
        readonly NumericoData _dataOperacao = new NumericoData("DT_OPER", true);
        readonly Alpha _chaveNfe = new Alpha("CHV_NFE", 44);
        readonly Numerico _valorOperacao = new Numerico("VL_OPER", 19, true, false, 2);
        readonly Numerico _cfop = new Numerico("CFOP", 4, true, false, 0);
        readonly Alpha _baseCalculoCredito = new Alpha("NAT_BC_CRED", 2);
        readonly Alpha _indicadorOrigemCredito = new Alpha("IND_ORIG_CRED", 1);
        readonly Numerico _situacaoTributCofins = new Numerico("CST_COFINS", 2, true, false, 0);
        readonly Numerico _baseCofins = new Numerico("VL_BC_COFINS", 19, false, false, 3);
        readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60);
        readonly Alpha _codigoCentroCustos = new Alpha("COD_CCUS", 60);
        readonly Alpha _descricaoCompl = new Alpha("DESC_COMPL", 255);
        readonly NumericoData _peridoEscrituracao = new NumericoData("PER_ESCRIT", false);
        readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true);

        public Registro1501(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos) : base("1501") {
			_storeContrib = storeContrib;
            _registrosMovimentos = registrosFilhos;
            // Items are added in list order. A null list throws here. Later changes to the
            // caller's list do not reach Registros, because only the items present at this moment
            // are added.
            _registrosMovimentos.ForEach(x => Registros.Add(x));
			AddiFields();
		}

        private void AddiFields() {
            AddField(_codigoParticipante);
            AddField(_codigoItem);
            AddField(_codigoModelo);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumento);
            AddField(_dataOperacao);
            AddField(_chaveNfe);
            AddField(_valorOperacao);
            AddField(_cfop);
            AddField(_baseCalculoCredito);
            AddField(_indicadorOrigemCredito);
            AddField(_situacaoTributCofins);
            AddField(_baseCofins);
            AddField(_aliqCofins);
            AddField(_valorCofins);
            AddField(_codigoContaAnalitica);
            AddField(_codigoCentroCustos);
            AddField(_descricaoCompl);
            AddField(_peridoEscrituracao);
            AddField(_cnpj);
		}

		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) {
        }

        private void SetMovimento(List<Movimento> movimentoAgrupado) {
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento) {
            _estabelecimento = estabelecimento;
            // Calls the params override with an empty key array, after _estabelecimento has been
            // set so that override can read it.
            this.Append(stringBuilder);
        }
    }
}
