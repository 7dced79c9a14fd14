/*
 * Defines register "29" with the item codes of the fixed-estimate calculation and a quadro, item
 * and total layout. The constructor takes the store and registers the three fields.
 */
using GaldeZa.DI.DIME.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro29 : RegistroDime, IRegistroMovimentoDime
    {
        #region Public Enums
        /// <summary>
        /// The values are item codes; 980 and 990 are totals declared among the ordinary items
        /// rather than after them.
        /// </summary>
        public enum ApuracaoEstimativaFixa
        {
            DebitoApuradoMes = 10,

            DebitoAcumuladoMesAnterior = 20,

            TotalDebitoAcumulado = 980,

            CreditoApuradoMes = 30,

            CreditoAcumuladoMesAnterior = 40,

            SomatorioParcelasEstimadasMes = 50,

            TotalCreditoAcumulado = 990
        }
        #endregion

        #region Variaveis Privadas

        private readonly IDimeStore _dimeStore;
        private readonly Sped.Campos.Alpha _quadro = new Sped.Campos.Alpha("quadro", 2, false);
        private readonly Sped.Campos.NumericoCodigoIdentificacao _item = new Sped.Campos.NumericoCodigoIdentificacao("item", 3);
        /// <summary>
        /// Unlike the other registers, which use the GIA-SP numeric type, this total is a Sped
        /// numeric field with length 17.
        /// </summary>
        private readonly Sped.Campos.Numerico _valorTotal = new Sped.Campos.Numerico("ValorTotal", 17, false);

        #endregion

        public Registro29(IDimeStore dimeStore) : base("29")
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
    }
}
