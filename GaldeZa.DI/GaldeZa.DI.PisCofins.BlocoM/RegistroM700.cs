using System.Collections.Generic;

using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    /// <summary>
    /// INFORMAÇÃO DO CRÉDITO DE PIS/PASEP E COFINS, 
    /// DA CONTRIBUIÇÃO PARA A SEGURIDADE SOCIAL – COFINS, REFERENTE A RECEITAS NÃO CUMULATIVAS
    /// </summary>
    public class RegistroM700 : Registro, IRegistroEstabelecimento
    {
        /// <summary>
        /// Tipo Contribuição Social
        /// </summary>
        private readonly Alpha _codContribuicaoSocial = new Alpha("COD_CONT", 2, false, true, null);


        /// <summary>
        /// Valor da Contribuição Social Diferida
        /// </summary>
        private readonly Numerico _codContribuicaoApurada = new Numerico("VL_CONT_APUR_DIFER", 19, true, false, 2);


        /// <summary>
        /// Natureza do Crédito Descontado/Crédito Presumido
        /// </summary>
        private readonly Alpha _naturezaCreditoDiferido = new Alpha("NAT_CRED_DESC", 2, false, false, null);


        /// <summary>
        /// Valor da Contribuição Social Diferida descontado no período.
        /// </summary>
        private readonly Numerico _valorCreditoDescontar = new Numerico("VL_CRED_DESC_DIFER");


        /// <summary>
        /// Valor a Recolher do Fato Gerador Diferido
        /// </summary>
        private readonly Numerico _valorContribuicaoRecolher = new Numerico("VL_CONT_DIFER_ANT", 19, true, false, 2);

        /// <summary>
        /// Período de Apuração 
        /// </summary>
        private readonly Numerico _periodoApuracao = new Numerico("PER_APUR", 6, true, false, 0);

        /// <summary>
        /// Data Real do Recebimento
        /// </summary>
        private readonly Numerico _dataRecebimento = new Numerico("DT_RECEB", 8, false, false, 0);

        /// <summary>
        /// A null registrosFilhos throws at the ForEach call, before any field is registered.
        /// </summary>
        public RegistroM700(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos) : base("M700")
        {
            // Each child is cast to IRegistro, so an element that does not implement it throws
            // InvalidCastException. Children are added in list order.
            registrosFilhos.ForEach(c => { this.Registros.Add((IRegistro)c); });
            AddFields();
        }

        private void AddFields()
        {
            this.AddField(_codContribuicaoSocial);
            this.AddField(_codContribuicaoApurada);
            this.AddField(_naturezaCreditoDiferido);
            // VL_CRED_DESC_DIFER is built with only its name, so its size and decimals are
            // Numerico's defaults, not the 19 digits and 2 decimals given to the values around it.
            this.AddField(_valorCreditoDescontar);
            this.AddField(_valorContribuicaoRecolher);
            this.AddField(_periodoApuracao);
            this.AddField(_dataRecebimento);
        }

        private void SetMovimento(List<Movimento> movimentoAgrupado)
        {

        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
        }

    }
}
