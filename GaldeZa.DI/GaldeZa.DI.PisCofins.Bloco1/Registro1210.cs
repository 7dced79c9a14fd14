/*
 * Defines the 1210 record: ten field objects starting with CNPJ and CST_PIS, plus a list of
 * movement child records attached at construction. It follows the same shape as the other
 * establishment records in this block. The constructor keeps the store and the child list, adds
 * each child to the inherited Registros collection, then registers the fields. The Estabelecimento
 * overload stores the establishment before calling the params overload with no parent key.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Helpers;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.Bloco1
{
    public class Registro1210 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;
        private readonly List<IRegistroMovimentoFilho> _registrosMovimentos;
        /// <summary>
        /// Overwritten on each call of the Estabelecimento overload; the last value passed stays on
        /// the instance until the next call.
        /// </summary>
        private Estabelecimento _estabelecimento;
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true);
        private readonly Numerico _situacaoTributPis = new Numerico("CST_PIS", 2, true, false, 0);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, false);
        private readonly NumericoData _dataOperacao = new NumericoData("DT_OPER", true);
        private readonly Numerico _valorOperacao = new Numerico("VL_OPER", 19, true, false, 2);
        private readonly Numerico _basePis = new Numerico("VL_BC_PIS", 19, false, false, 3);
        private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60, false, false);
        private readonly Alpha _descricaoCompl = new Alpha("DESC_COMPL", 255, false, false);

        public Registro1210(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos) : base("1210")
        {
            _storeContrib = storeContrib;
            _registrosMovimentos = registrosFilhos;

            // Children are copied into Registros once, in list order, before the fields are
            // registered.
            registrosFilhos.ForEach(c => Registros.Add(c));

            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_cnpj);
            AddField(_situacaoTributPis);
            AddField(_codigoParticipante);
            AddField(_dataOperacao);
            AddField(_valorOperacao);
            AddField(_basePis);
            AddField(_aliqPis);
            AddField(_valorPis);
            AddField(_codigoContaAnalitica);
            AddField(_descricaoCompl);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;

            // One argument binds to the params override with an empty key array, so the stored
            // establishment is the only context carried into it.
            Append(stringBuilder);
        }
    }
}
