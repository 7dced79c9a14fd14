/*
 * Declares the M700 record layout for establishment-level output. The constructor attaches each
 * child to the inherited Registros collection and registers seven fields in order. SetMovimento
 * and both Append overloads have empty bodies, so these methods assign no field value and write no
 * M700 line.
 */
using System.Collections.Generic;

using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM700 : Registro, IRegistroEstabelecimento
    {
        private readonly Alpha _codContribuicaoSocial = new Alpha("COD_CONT", 2, false, true);
        private readonly Numerico _codContribuicaoApurada = new Numerico("VL_CONT_APUR_DIFER", 19, true, false, 2);
        private readonly Alpha _naturezaCreditoDiferido = new Alpha("NAT_CRED_DESC", 2);
        private readonly Numerico _valorCreditoDescontar = new Numerico("VL_CRED_DESC_DIFER", 19, false, false, 2);
        private readonly Numerico _valorContribuicaoRecolher = new Numerico("VL_CONT_DIFER_ANT", 19, true, false, 2);
        private readonly Numerico _periodoApuracao = new Numerico("PER_APUR", 6, true, false, 0);
        private readonly Numerico _dataRecebimento = new Numerico("DT_RECEB", 8, false, false, 0);

        public RegistroM700(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos)
            : base("M700")
        {
            // Each child is cast to IRegistro before being added, so a child that does not
            // implement IRegistro makes the constructor throw InvalidCastException; a null list
            // throws at ForEach.
            registrosFilhos.ForEach(c => Registros.Add((IRegistro)c));
            AddFields();
        }

        /// <summary>
        /// Called once, from the constructor; the AddField order is the order in which the base
        /// class receives the seven fields.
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

        /// <summary>
        /// Empty body; passing an Estabelecimento here writes nothing and leaves every field unset.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
        }
    }
}
