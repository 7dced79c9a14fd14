/*
 * Defines record 1600, a parent of per-establishment records. The constructor takes
 * IRegistroEstabelecimento instances, such as Registro1501 or Registro1610, which both implement
 * that interface, and adds each one to the inherited Registros collection. It then registers ten
 * fields of its own, so the children are attached before the record's own fields are added. The
 * caller's list is stored as the same instance, not copied.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using IStringBuilder = GaldeZa.DI.Sped.IStringBuilder;

namespace GaldeZa.DI.PisCofins.Bloco1 {
    public class Registro1600 : Registro {
        /// <summary>
        /// Kept from construction for later use by the record; the constructor itself does not read
        /// it.
        /// </summary>
        private readonly IContribStore _storeContrib;
        private readonly List<IRegistroEstabelecimento> _registroEstabelecimentos;
        readonly NumericoPeriodo _periodoApuracaoExtemporanea = new NumericoPeriodo("PER_APUR_ANT", true);
        readonly Alpha _naturezaContribARecolher = new Alpha("NAT_CONT_REC", 2, false, true);
        readonly Numerico _valorContribApurada = new Numerico("VL_CONT_APUR", 19, true, false, 2);
        readonly Numerico _valorCreditoCofinsADescontar = new Numerico("VL_CRED_COFINS_DESC", 19, true, false, 2);
        readonly Numerico _valorContribDevida = new Numerico("VL_CONT_DEV", 19, true, false, 2);
        readonly Numerico _valorOutrasDeducoes = new Numerico("VL_OUT_DED", 19, true, false, 2);
        readonly Numerico _valorContribAPagar = new Numerico("VL_CONT_EXT", 19, true, false, 2);
        readonly Numerico _valorMulta = new Numerico("VL_MUL", 19, false, false, 2);
        readonly Numerico _valorJuros = new Numerico("VL_JUR", 19, false, false, 2);
        readonly NumericoData _dataRecolhimento = new NumericoData("DT_RECOL", false);

        public Registro1600(IContribStore storeContrib, List<IRegistroEstabelecimento> registroEstabelecimentos) : base("1600") {
            _storeContrib = storeContrib;
            _registroEstabelecimentos = registroEstabelecimentos;

           // A null list throws here; an empty one adds nothing to Registros.
           _registroEstabelecimentos.ForEach(c => Registros.Add(c));
           AddiFields();
        }

        private void AddiFields() {
            AddField(_periodoApuracaoExtemporanea);
            AddField(_naturezaContribARecolher);
            AddField(_valorContribApurada);
            AddField(_valorCreditoCofinsADescontar);
            AddField(_valorContribDevida);
            AddField(_valorOutrasDeducoes);
            AddField(_valorContribAPagar);
            AddField(_valorMulta);
            AddField(_valorJuros);
            AddField(_dataRecolhimento);
		}

		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) {
        }
    }
}
