/*
 * Defines the layout of DIME record 42, with the same three fields as record 41: a two-character
 * quadro, a three-digit item and a 17-digit total. Its enum numbers the debits for reserving
 * accumulated credits.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Alpha = GaldeZa.DI.Sped.Campos.Alpha;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro42 : RegistroDime, IRegistroMovimentoDime
    {
        #region Enum e Constantes

        /// <summary>
        /// Items 10, 20 and 30 separate the debits by export, exempt and deferred exits; 990 is the
        /// total item, outside that sequence.
        /// </summary>
        public enum DebitosReservaCreditosAcumulados
        {
            DebitoReservaCreditosAcumuladosRelativosExportação = 10,
            DebitoReservaCreditosAcumuladosRelativosSaidasIsentas = 20,
            DebitoReservaCreditosAcumuladosRelativosSaidasDiferidas = 30,
        
            TotalDebitoReservaCreditosAcumulados = 990,
        }
        #endregion Enum e Constantes

        private readonly IDimeStore _dimeStore;

        #region Campos
        private readonly Alpha _quadro = new Alpha("quadro", 2, false);
        private readonly NumericoCodigoIdentificacao _item = new NumericoCodigoIdentificacao("item", 3, true);
        private readonly Numerico _valorTotal = new Numerico("ValorTotal", 17, false);
        #endregion Campos

        
        /// <summary>
        /// Registers the fields in quadro, item, total order.
        /// </summary>
        public Registro42(IDimeStore dimeStore)
            : base("42")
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
