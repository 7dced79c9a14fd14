/*
 * Declares the D350 field layout: model code, ECF_MOD and ECF_FAB, document date, CRO, CRZ,
 * NUM_COO_FIN, GT_FIN and gross value. Then, for PIS and for COFINS, it declares a CST, value
 * base, percent rate, quantity base, quantity rate and tax value, and finally the account code.
 * The constructor registers child records the same way RegistroD300 does. The establishment
 * overload of Append stores the Estabelecimento before calling the override.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.BlocoD
{
    public class RegistroD350 : Registro,  IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2);
        private readonly Alpha _modeloEquipamento = new Alpha("ECF_MOD", 20);
        private readonly Alpha _serieFabricacao = new Alpha("ECF_FAB", 20);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC");
        private readonly Numerico _cro = new Numerico("CRO", 3, true);
        private readonly Numerico _crz = new Numerico("CRZ", 6, true);
        private readonly Numerico _numCooFin = new Numerico("NUM_COO_FIN", 6, true);
        private readonly Numerico _grandeTotal = new Numerico("GT_FIN", 19, true, false, 2); 
        private readonly Numerico _vendaBruta = new Numerico("VL_BRT", 19, true, false, 2); 

        /// <summary>
        /// PIS block: a value base with a percent rate and a quantity base with a per-quantity
        /// rate, each in its own field; the trailing number is 2 for money, 4 for rates and 3 for
        /// quantities.
        /// </summary>
        private readonly Numerico _cstPis = new Numerico("CST_PIS", 2, true);
        private readonly Numerico _basePis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _percAliquotaPis = new Numerico("ALIQ_PIS", 19, false, false, 4);
        private readonly Numerico _qtdeBasePis = new Numerico("QUANT_BC_PIS", 19, false, false, 3);
        private readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS_QUANT", 9, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS",9, false, false, 2);

        /// <summary>
        /// The COFINS block repeats the PIS block's sequence of six fields so both groups line up
        /// in the same order.
        /// </summary>
        private readonly Numerico _cstCofins = new Numerico("CST_COFINS", 2, true);
        private readonly Numerico _baseCofins = new Numerico("VL_BC_COFINS", 19, true,false,2);
        private readonly Numerico _percAliquotaCofins = new Numerico("ALIQ_PIS", 19, false, false, 4);
        private readonly Numerico _qtdeBaseCofins = new Numerico("QUANT_BC_COFINS", 19, false, false, 3);
        private readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS_QUANT", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS",19, false, false, 2);

        private readonly Alpha _contaAnalitica = new Alpha("COD_CTA",60,false,false);
        private readonly List<IRegistroMovimentoFilho> _registrosMovimentos;
        /// <summary>
        /// Set by Append(IStringBuilder, Estabelecimento); each call overwrites it.
        /// </summary>
        private Estabelecimento _estabelecimento;

        public RegistroD350(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos)
            : base("D350")
        {
            _storeContrib = storeContrib;
            _registrosMovimentos = registrosFilhos;
            // Each child is added to the base Registros collection and also kept in
            // _registrosMovimentos.
            registrosFilhos.ForEach(c => Registros.Add(c));
            AddFields();
        }

        private void AddFields()
        {
            // Registration follows the declaration order, with the PIS block before the COFINS
            // block.
            AddField(_codigoModelo);
            AddField(_modeloEquipamento);
            AddField(_serieFabricacao);
            AddField(_dataDocumento);
            AddField(_cro);
            AddField(_crz);
            AddField(_numCooFin);
            AddField(_grandeTotal);
            AddField(_vendaBruta);
            AddField(_cstPis);
            AddField(_basePis);
            AddField(_percAliquotaPis);
            AddField(_qtdeBasePis);
            AddField(_aliquotaPis);
            AddField(_valorPis);
            AddField(_cstCofins);
            AddField(_baseCofins);
            AddField(_percAliquotaCofins);
            AddField(_qtdeBaseCofins);
            AddField(_aliquotaCofins);
            AddField(_valorCofins);
            AddField(_contaAnalitica);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
     
        }

        /// <summary>
        /// Stores the establishment first, so anything the override reads from _estabelecimento
        /// sees this call's value.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            this._estabelecimento = estabelecimento;
            Append(stringBuilder);
        }
    }
}
