/*
 * Defines the 1101 record with 21 field objects registered in a fixed order and links it to a list
 * of movement child records. The constructor keeps the contribution store and the child list, adds
 * each child to the inherited Registros collection and then registers the fields. Callers that
 * hold an establishment use the overload taking Estabelecimento. That overload records the
 * establishment in instance state and then goes through the params overload with no parent key.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Helpers;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.Bloco1
{
    /// <summary>
    /// Implementing IRegistroEstabelecimento lets instances go into the list that Registro1020
    /// receives and attaches as its children.
    /// </summary>
    public class Registro1101 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;
        private readonly List<IRegistroMovimentoFilho> _registrosMovimentos;
        /// <summary>
        /// Not readonly: each call of the Estabelecimento overload replaces it, and the value stays
        /// on the instance until the next such call.
        /// </summary>
        private Estabelecimento _estabelecimento;
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, false);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, false, false);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, false);
        private readonly Alpha _serie = new Alpha("SER", 4, false, false);
        private readonly Alpha _subSerie = new Alpha("SUB_SER", 3, false, false);
        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 9, false, false, 0);
        private readonly NumericoData _dataOperacao = new NumericoData("DT_OPER", true);
        private readonly Alpha _chaveNfe = new Alpha("CHV_NFE", 44, false, false);
        private readonly Numerico _valorOperacao = new Numerico("VL_OPER", 19, true, false, 2);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, true, false, 0);
        private readonly Alpha _baseCalculoCredito = new Alpha("NAT_BC_CRED", 2, false, false);
        private readonly Alpha _indicadorOrigemCredito = new Alpha("IND_ORIG_CRED", 1, false, false);
        private readonly Numerico _situacaoTributPis = new Numerico("CST_PIS", 2, true, false, 0);
        private readonly Numerico _basePis = new Numerico("VL_BC_PIS", 19, false, false, 3);
        private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60, false, false);
        private readonly Alpha _codigoCentroCustos = new Alpha("COD_CCUS", 60, false, false);
        private readonly Alpha _descricaoCompl = new Alpha("DESC_COMPL", 255, false, false);
        private readonly NumericoData _peridoEscrituracao = new NumericoData("PER_ESCRIT", false);
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true);

        public Registro1101(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos) : base("1101")
        {
            _storeContrib = storeContrib;
            _registrosMovimentos = registrosFilhos;

            // Children must already be in the list when the constructor runs, since they are
            // copied into Registros element by element here.
            registrosFilhos.ForEach(c => Registros.Add(c));

            AddiFields();
        }

        private void AddiFields()
        {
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
            AddField(_situacaoTributPis);
            AddField(_basePis);
            AddField(_aliqPis);
            AddField(_valorPis);
            AddField(_codigoContaAnalitica);
            AddField(_codigoCentroCustos);
            AddField(_descricaoCompl);
            AddField(_peridoEscrituracao);
            AddField(_cnpj);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            // The establishment is stored first so that it is already in place when the inner
            // Append runs.
            _estabelecimento = estabelecimento;

            // With a single argument this call binds to the params override with an empty
            // chaveRegistroSuperior array, not back to this overload.
            Append(stringBuilder);
        }
    }
}
