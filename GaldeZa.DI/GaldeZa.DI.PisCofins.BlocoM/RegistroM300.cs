/*
 * Declares the layout of the M300 line as seven fields, from the contribution code to the receipt
 * date, registered in column order. The constructor attaches the given movement child writers to
 * the base Registros collection. Unlike the M2xx writers here, it takes no contribution store and
 * implements IRegistroEstabelecimento, with an Append overload that receives an Estabelecimento.
 */
using System.Collections.Generic;
using GaldeZa.DI.InhServ;
using GaldeZa.DI.PisCofins.Dao;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM300 : Registro, IRegistroEstabelecimento
    {
        #region Atributos

        private readonly Alpha _codContribuicaoSocial = new Alpha("COD_CONT", 2, false, true, null);
        private readonly Numerico _codContribuicaoApurada = new Numerico("VL_CONT_APUR_DIFER", 19, true, false, 2);
        private readonly Alpha _naturezaCreditoDiferido = new Alpha("NAT_CRED_DESC", 2);
        private readonly Numerico _valorCreditoDescontar = new Numerico("VL_CRED_DESC_DIFER", 19, false, false, 2);
        private readonly Numerico _valorContribuicaoRecolher = new Numerico("VL_CONT_DIFER_ANT", 19, true, false, 2);
        private readonly Numerico _periodoApuracao = new Numerico("PER_APUR", 6, true, false, 0);
        /// <summary>
        /// DT_RECEB is a Numerico rather than the NumericoData type that M220 uses for DT_REF, so
        /// its value would be set as a plain number.
        /// </summary>
        private readonly Numerico _dataRecebimento = new Numerico("DT_RECEB", 8);

        #endregion

        #region Construtores

        public RegistroM300(List<IRegistroMovimentoFilho> registrosFilhos) : base("M300")
        {
            // The children are registered in the base collection before the fields are added; this
            // class keeps no reference of its own to them.
            registrosFilhos.ForEach(c => Registros.Add(c));
            AddFields();
        }

        #endregion

        #region Métodos

        /// <summary>
        /// The column order of the line follows this order.
        /// </summary>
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

        private void SetMovimento(List<Movimento> movimentoAgrupado)
        {
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
        }

        #endregion
    }
}
