/*
 * Defines record 1610, an establishment-level record that implements IRegistroEstabelecimento and
 * so can be passed to Registro1600. Its structure matches Registro1501. The constructor puts the
 * IRegistroMovimentoFilho children into the inherited Registros collection and registers ten
 * fields afterwards. The Estabelecimento overload of Append stores the establishment before
 * calling the params override. Its field set is shorter and starts with CNPJ, where Registro1501
 * ends with it.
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
    REG 1610 : NIVEL 3 DADOS DA APURAÇÃO EXTEMPORÂNEA FILIAL
    OCORRÊNCIA 1:N

    */
    public class Registro1610 : Registro, IRegistroEstabelecimento {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Overwritten by each call to the Estabelecimento overload, so it keeps the last
        /// establishment passed.
        /// </summary>
        private Estabelecimento _estabelecimento;
        private readonly List<IRegistroMovimentoFilho> _registrosMovimentos;
        readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true);
        readonly Numerico _situacaoTributCofins = new Numerico("CST_COFINS", 2, true, false, 0);
        readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60);
        readonly NumericoData _dataOperacao = new NumericoData("DT_OPER", true);
        readonly Numerico _valorOperacao = new Numerico("VL_OPER", 19, true, false, 2);
        readonly Numerico _baseCofins = new Numerico("VL_BC_COFINS", 19, false, false, 3);
        readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60);
        readonly Alpha _descricaoCompl = new Alpha("DESC_COMPL", 255);

        public Registro1610(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos) : base("1610") {
            _storeContrib = storeContrib;
            _registrosMovimentos = registrosFilhos;
            // Adds each child reference to Registros in list order. The caller's list is also kept
            // as the same instance in _registrosMovimentos, and a null list throws here.
            _registrosMovimentos.ForEach(x => Registros.Add(x));

            AddiFields();
        }

        private void AddiFields() {
            AddField(_cnpj);
            AddField(_situacaoTributCofins);
            AddField(_codigoParticipante);
            AddField(_dataOperacao);
            AddField(_valorOperacao);
            AddField(_baseCofins);
            AddField(_aliqCofins);
            AddField(_valorCofins);
            AddField(_codigoContaAnalitica);
            AddField(_descricaoCompl);
		}

		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) {
        }

        private void SetMovimento(List<Movimento> movimentoAgrupado) {
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento) {
            _estabelecimento = estabelecimento;
            // Passes no key arguments, so the override receives an empty chaveRegistroSuperior
            // array. The establishment is already stored in _estabelecimento by the time it runs.
            this.Append(stringBuilder);
        }
    }
}
