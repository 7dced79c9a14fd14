/*
 * Declares the "51" register layout (quadro, a three-digit item and a 17-wide total) and an enum
 * of item codes, but both Append overloads write no lines, so it adds nothing to the output.
 * Unlike its neighbours it takes no store.
 */
using System.Collections.Generic;
using FileHelpers;
using GaldeZa.DI.DIME.Settings.Dominio;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro51 : RegistroDime, IRegistroMovimentoDime
    {
        private readonly Alpha _quadro = new Alpha("quadro", 2, false, true);
        private readonly NumericoCodigoIdentificacao _item = new NumericoCodigoIdentificacao("item", 3, true);
        private readonly Numerico _valorTotal = new Numerico("ValorTotal", 17);

        public Registro51() : base("51")
        {
            AddFields();
        }

        /// <summary>
        /// Member values are the item codes. The two totals, 980 and 990, are declared after their
        /// own groups rather than in numeric order, so anything relying on declaration order sees
        /// 980 before 60.
        /// </summary>
        public enum ExclusoesValoresApuracaoValorAdicionado
        {
            PrestacaoServiçosSujeitaIssQuadro1 = 10,
            TransferenciasRecebidasPrecoVendaVarejo = 20,
            TributoRecuperar = 21,
            IpiAquisicaoMateriaPrima = 30,
            ParcelaIcmsRetidoStQuadro1 = 40,
            Subsidios = 50,
            TotalValorExcluidoEntradas = 980,
            PrestacaoServiçosSujeitaIssQuadro2 = 60,
            TransferenciasEfetuadasPrecoVendaVarejo = 70,
            IpiIncidenteSaidaMercadorias = 80,
            ParcelaIcmsRetidoStQuadro2 = 90,
            TotalValorExcluidoSaidas = 990,
        }

        private void AddFields()
        {
            AddField(_quadro);
            AddField(_item);
            AddField(_valorTotal);
        }

        public override void Append(IStringBuilder stringBuilder)
        {

        }

        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {

        }
    }
}
