/*
 * Defines the 1620 record of block 1 with four fields (PER_APU_CRED, ORIG_CRED, COD_CRED, VL_CRED)
 * and takes child records at construction, adding each one to Registros. It implements
 * IRegistroEstabelecimento, so a caller can pass an Estabelecimento, which is stored before output
 * is handed to the one-argument Append.
 */
using System.Collections.Generic;
using GaldeZa.DI;
using GaldeZa.DI.Maps;
using GaldeZa.DI.Models;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Tabelas.Anexos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.Bloco1
{
    public class Registro1620 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;
        private Estabelecimento _estabelecimento;
        private readonly List<IRegistroMovimentoFilho> _registrosMovimentos;

        #region Campos

        private readonly Numerico _periodoApurCredito = new Numerico("PER_APU_CRED", 6, true);
        private readonly Numerico _indOrigemCredito = new Numerico("ORIG_CRED", 2, true);
        private readonly Numerico _codTipoCredito = new Numerico("COD_CRED", 3, true);
        private readonly Numerico _valorCreditoADescontar = new Numerico("VL_CRED", 19, scale: 2);

        #endregion

        public Registro1620(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos)
            : base("1620")
        {
            _storeContrib = storeContrib;
            _registrosMovimentos = registrosFilhos;
            // Children are added to Registros in the order of registrosFilhos, and the same list
            // reference is kept in _registrosMovimentos, so items added to the list later appear
            // through that field but not in Registros; a null list throws NullReferenceException
            // at ForEach.
            registrosFilhos.ForEach(c => Registros.Add(c));

            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_periodoApurCredito);
            AddField(_indOrigemCredito);
            AddField(_codTipoCredito);
            AddField(_valorCreditoADescontar);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        private void SetMovimento(List<Movimento> movimentoAgrupado)
        {
        }

        #region IRegistroEstabelecimento Members

        /// <summary>
        /// Sets _estabelecimento before the one-argument Append runs, replacing any establishment
        /// stored by an earlier call.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;

            Append(stringBuilder);
        }

        #endregion
    }
}
