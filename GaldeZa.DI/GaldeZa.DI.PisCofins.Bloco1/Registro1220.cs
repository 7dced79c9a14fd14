/*
 * Defines the 1220 record with four Numerico fields, PER_APU_CRED, ORIG_CRED, COD_CRED and
 * VL_CRED, registered in that order. It also attaches the given movement child records to the
 * inherited Registros collection. Like the other establishment records, its Estabelecimento
 * overload stores the establishment and then calls the params overload with no parent key.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Helpers;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.Bloco1
{
    public class Registro1220 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;
        private readonly List<IRegistroMovimentoFilho> _registrosMovimentos;
        /// <summary>
        /// Replaced on each call of the Estabelecimento overload; the stored value persists on the
        /// instance between calls.
        /// </summary>
        private Estabelecimento _estabelecimento;
        private readonly Numerico _periodoApurCredito = new Numerico("PER_APU_CRED", 6, true, false, 0);
        private readonly Numerico _indOrigemCredito = new Numerico("ORIG_CRED", 2, true, false, 0);
        private readonly Numerico _codTipoCredito = new Numerico("COD_CRED", 3, true, false, 0);
        private readonly Numerico _valorCreditoADescontar = new Numerico("VL_CRED", 19, true, false, 2);

        public Registro1220(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos) : base("1220")
        {
            _storeContrib = storeContrib;
            _registrosMovimentos = registrosFilhos;
         
            // Each child is added in list order before the fields are registered.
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

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;

            Append(stringBuilder);
        }
    }
}
