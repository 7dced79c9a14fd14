/*
 * Defines register "28" with the item codes of the special calculation for bars and a quadro, item
 * and total layout. The constructor takes the store and registers the three fields.
 */
using GaldeZa.DI.DIME.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro28 : RegistroDime, IRegistroMovimentoDime
    {
        #region Public Enums
        /// <summary>
        /// The values are item codes and do not follow declaration order: 980 sits before 50, and
        /// 00 is item zero.
        /// </summary>
        public enum ApuracaoEspecialBares
        {
            DebitoValorEntradas = 00,

            DebitoDiferencaEntradasSaidas = 20,

            SubTotalDebitos = 980,

            SaldoCredorPeriodoAnterior = 50,

            SubTotalCreditos = 990
        }
        #endregion

        #region Variaveis Privadas

        private readonly IDimeStore _dimeStore;
        private readonly Sped.Campos.Alpha _quadro = new Sped.Campos.Alpha("quadro", 2, false);
        private readonly DmaBA.Campos.NumericoCodigoIdentificacaoDmaBa _item = new DmaBA.Campos.NumericoCodigoIdentificacaoDmaBa("item", 3);
        private readonly NumericoGiaSp _valorTotal = new NumericoGiaSp("ValorTotal", 17, false, true, 2);

        #endregion

        public Registro28(IDimeStore dimeStore) : base("28")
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
