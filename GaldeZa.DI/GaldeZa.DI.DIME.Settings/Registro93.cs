/*
 * Declares register 93, the income statement block, with the same quadro, item and total fields as
 * the other registers, and an enum of its item codes from 310 to 399.
 */
using System.Collections.Generic;
using GaldeZa.DI.DIME;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro93 : RegistroDime, IRegistroMovimentoDime
    {
        private readonly IDimeStore _dimeStore;
        private readonly Alpha _quadro = new Alpha("quadro", 2, false, true, null);
        private readonly NumericoCodigoIdentificacao _item = new NumericoCodigoIdentificacao("item", 3, true);
        private readonly Numerico _valorTotal = new Numerico("ValorTotal", 17, false, false, scale: 2);

        /// <summary>
        /// Passes the code "93" to the base record, keeps the data source, and registers the fields
        /// in quadro, item, total order.
        /// </summary>
        public Registro93(IDimeStore dimeStore) : base("93")
        {
            _dimeStore = dimeStore;
            AddFields();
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

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }

        public enum DemonstracaoResultado
        {
            /// <summary>
            /// Each value is an item code. Paired results use adjacent codes, such as 330 for gross
            /// profit and 331 for gross loss, or 398 and 399 for the year's loss and profit.
            /// </summary>
            ReceitaBruta = 310,
            DeducoesReceitaBruta = 311,
            ReceitaLiquida = 320,
            CustoMercadoria = 323,
            LucroBruto = 330,
            PrejuizoBruto = 331,
            OutrasReceitasOperacionais = 333,
            DespesasOperacionais = 335,
            LucroOperacional = 340,
            PrejuizoOperacional = 341,
            ReceitasNaoOperacionais = 343,
            DespesasNaoOperacionais = 345,
            ResultadoAntesIR = 350,
            ResultadoNegativoAntesIR = 351,
            ProvisaoIR = 353,
            ResultadoAposIR = 360,
            ResultadoNegativoAposIR = 361,
            ParticipacoesContribuições = 363,
            PrejuizoExercicio = 398,
            LucroExercicio = 399
        };
    }
}
