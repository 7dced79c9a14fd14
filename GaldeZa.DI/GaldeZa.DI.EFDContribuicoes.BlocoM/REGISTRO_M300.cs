/*
 * Defines records M300 and M350. RegistroM300 registers its fields and adds the movement child
 * records it receives to the inherited Registros collection, but both of its Append overloads have
 * empty bodies. RegistroM350 takes its rows from the contribution store's M350Records and writes
 * one line per record, whatever parent key it is given.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings.ValueObjects;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM300 : Registro, IRegistroEstabelecimento
    {

        private readonly Alpha _codContribuicaoSocial = new Alpha("COD_CONT", 2, false, true, null);
        private readonly Numerico _codContribuicaoApurada = new Numerico("VL_CONT_APUR_DIFER", 19, isMandatory: true);
        private readonly Alpha _naturezaCreditoDiferido = new Alpha("NAT_CRED_DESC", 2);
        private readonly Numerico _valorCreditoDescontar = new Numerico("VL_CRED_DESC_DIFER", 19);
        private readonly Numerico _valorContribuicaoRecolher = new Numerico("VL_CONT_DIFER_ANT", 19, isMandatory: true);
        private readonly Numerico _periodoApuracao = new Numerico("PER_APUR", 6, true, false, 0);
        private readonly Numerico _dataRecebimento = new Numerico("DT_RECEB", 8, false, false, 0);
        public RegistroM300(List<IRegistroMovimentoFilho> registrosFilhos) : base("M300")
        {
            // These children are added straight to Registros instead of going through AddRecord,
            // which is the route RegistroM220 uses for its children.
            registrosFilhos.ForEach(c => Registros.Add(c));
            AddFields();
        }


        private void AddFields()
        {
            AddField(_codContribuicaoSocial);
            AddField(_codContribuicaoApurada);
            AddField(_naturezaCreditoDiferido);
            AddField(_valorCreditoDescontar);
            AddField(_valorContribuicaoRecolher);
            AddField(_periodoApuracao);
            AddField(_dataRecebimento);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) { }
        /// <summary>
        /// Like the params overload, this overload has an empty body and writes nothing for the
        /// given establishment.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento) { }
    }
    /// <summary>
    /// Record M350 carries payroll-based PIS: the total payroll, the base exclusions, the total
    /// base, the rate and the resulting contribution.
    /// </summary>
    public class RegistroM350 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly Numerico _valorTotalFolha = new Numerico("VL_TOT_FOL", 19, isMandatory: true);
        private readonly Numerico _totalExclusoesBase = new Numerico("VL_EXC_BC", 19, isMandatory: true);
        private readonly Numerico _totalBaseCalculo = new Numerico("VL_TOT_BC", 19, isMandatory: true);
        private readonly Numerico _aliquotaPisFolha = new Numerico("ALIQ_PIS_FOL", 6, isMandatory: true);
        private readonly Numerico _totalContribuicaoFolha = new Numerico("VL_TOT_CONT_FOL", 19, isMandatory: true);
        public RegistroM350(IContribStore storeContrib) : base("M350")
        {
            _storeContrib = storeContrib;
            AddFields();
        }
        private void AddFields()
        {
            AddField(_valorTotalFolha);
            AddField(_totalExclusoesBase);
            AddField(_totalBaseCalculo);
            AddField(_aliquotaPisFolha);
            AddField(_totalContribuicaoFolha);
        }
        /// <summary>
        /// chaveRegistroSuperior is never read, so each call writes every record in M350Records in
        /// the store's order. Calling it twice repeats the lines, and an empty collection writes
        /// nothing.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var item in _storeContrib.M350Records)
            {
                // All five fields are overwritten for each record before AppendLine, so no value
                // carries over from the previous record.
                _valorTotalFolha.Value = item.ValorTotalFolhaSalarios;
                _totalExclusoesBase.Value = item.ValorTotalExclusoesBaseCalculo;
                _totalBaseCalculo.Value = item.ValorTotalBaseCalculo;
                _aliquotaPisFolha.Value = item.AliquotaPISPASEPFolhaSalarios;
                _totalContribuicaoFolha.Value = item.ValorTotalContribuiçaoSocialSobreFolhaSalarios;
                AppendLine(stringBuilder);
            }
        }
    }
}
