/*
 * Declares record 1502, a child record that implements IRegistroMovimentoFilho and holds three
 * numeric fields, which are registered with the base Registro in constructor order. It takes no
 * store and no children, so it is built with the parameterless constructor and can be placed in
 * the child lists accepted by Registro1501 and Registro1610.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using IStringBuilder = GaldeZa.DI.Sped.IStringBuilder;

namespace GaldeZa.DI.PisCofins.Bloco1 {
    /*
        REG 1502 : NIVEL 4 DETALHE DA UNIÃO DAS OPERAÇÕES
        OCORRÊNCIA 1:N
    */
    public class Registro1502 : Registro, IRegistroMovimentoFilho {
        readonly Numerico _parcelaCreditoCofinsReceitaTrib = new Numerico("VL_CRED_COFINS_TRIB_MI", 19, false, false, 2);
        readonly Numerico _parcelaCreditoCofinsReceitaNaoTrib = new Numerico("VL_CRED_COFINS_NT_MI", 19, false, false, 2);
        readonly Numerico _parcelaCreditoCofinsReceitaExport = new Numerico("VL_CRED_COFINS_ EXP", 19, false, false, 2);

        public Registro1502() : base("1502") {
            AddiFields();
        }

        private void AddiFields() {
            AddField(_parcelaCreditoCofinsReceitaTrib);
            AddField(_parcelaCreditoCofinsReceitaNaoTrib);
            AddField(_parcelaCreditoCofinsReceitaExport);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos) {
        }
    }
}
