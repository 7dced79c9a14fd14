/*
 * Defines the layout of DIME record 41: a two-character quadro, a three-digit item and a 17-digit
 * total, registered in that order by the constructor. The nested enum lists named item numbers for
 * the accumulated-credit statement.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Alpha = GaldeZa.DI.Sped.Campos.Alpha;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro41 : RegistroDime, IRegistroMovimentoDime
    {
        #region Enum e Constantes

        /// <summary>
        /// Items run in bands: 10 to 40 for the base lines, 120 to 140 for credits generated, 160
        /// to 190 for balances from the previous period, and 960 to 980 for accumulated balances.
        /// All of them fit the three-digit item field.
        /// </summary>
        public enum DemostrativoCreditoAcumulado
        {
            PercentualCredito = 10,
            ProdutosExportadosMes = 20,
            ProdutosComSaidaIsenta = 30,
            ProdutosComSaidaDiferida = 40,
            CreditosGeradosEportações = 120,
            CreditosGeradosSaidasIsentas = 130,
            CreditosGeradosSaidasDiferidas = 140,
            SaldoCredorTransferivelPeriodoAnteriorExportacao = 160,
            SaldoCredorTransferivelPeridoAnteriorSaidasIsentas = 170,
            SaldoCredorTransferivelPeridoAnteriorRelativoSaidasDiferidas = 180,
            SaldoCredorPeriodoAnteriorRelativoOutrosCreditos = 190,
            SaldoCredorAcumuladoRelativoExportacao = 960,
            SaldoCredorAcumuladoRelativoSaidasIsenta = 970,
            SaldoCredorAcumuladoRelativoSaidasDiferidas = 980,
        }
        #endregion Enum e Constantes
        private readonly IDimeStore _dimeStore;
                
        #region Campos
        private readonly Alpha _quadro = new Alpha("quadro", 2, false);
        private readonly NumericoCodigoIdentificacao _item = new NumericoCodigoIdentificacao("item", 3, true);
        private readonly Numerico _valorTotal = new Numerico("ValorTotal", 17, false);
        #endregion Campos

      
        /// <summary>
        /// Keeps the given store and registers the three fields once, so every line reuses these
        /// field objects.
        /// </summary>
        public Registro41(IDimeStore dimeStore)
            : base("41")
        {
            _dimeStore = dimeStore;
            AddFields();
        }
        
        private void AddFields()
        {
            AddField<Alpha>(_quadro);
            AddField<NumericoCodigoIdentificacao>(_item);
            AddField<Numerico>(_valorTotal);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            throw new System.NotImplementedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            throw new System.NotImplementedException();
        }


    }
}
