/*
 * Declares the 1800 record of block 1. The constructor creates and registers eight fields, from
 * INC_IMOB to COD_REC, adds each given IRegistroEstabelecimento to Registros, and keeps the list
 * in _registroEstabelecimentos. Unlike 1620 and 1809, the children here are establishment-level
 * records rather than movement records.
 */
using System.Collections.Generic;
using GaldeZa.DI;
using GaldeZa.DI.Maps;
using GaldeZa.DI.Models;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Tabelas.Anexos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.Bloco1
{
    public class Registro1800 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly List<IRegistroEstabelecimento> _registroEstabelecimentos;

        #region Campos

        private readonly Alpha _incorporacaoImobiliaria = new Alpha("INC_IMOB", 90, false, true);
        private readonly Numerico _receitasRecebidoVendas = new Numerico("REC_RECEB_RET", 19, scale: 2);
        /// <summary>
        /// Passes two false flags by position before the scale of 2, while the other money fields
        /// set only the scale by name.
        /// </summary>
        private readonly Numerico _receitasFinanSubmetidasRET = new Numerico("REC_FIN_RET", 19, false, false, 2);
        private readonly Numerico _baseRecolhimentoUnif = new Numerico("BC_RET", 19, scale: 2);
        /// <summary>
        /// ALIQ_RET uses width 6 rather than 19, with the same scale of 2.
        /// </summary>
        private readonly Numerico _aliquotaRecolhimentoUnif = new Numerico("ALIQ_RET", 6, scale: 2);
        private readonly Numerico _valorRecolhimentoUnif = new Numerico("VL_REC_UNI", 19, scale: 2);
        private readonly NumericoData _dataRecolhimentoUnif = new NumericoData("VL_REC_UNI", false);
        private readonly Alpha _codigoReceita = new Alpha("COD_REC", 4, false, false);

        #endregion

        public Registro1800(IContribStore storeContrib, List<IRegistroEstabelecimento> registroEstabelecimentos)
            : base("1800")
        {
            _storeContrib = storeContrib;
            _registroEstabelecimentos = registroEstabelecimentos;
            // Children are added in list order; a null list throws NullReferenceException at
            // ForEach.
            registroEstabelecimentos.ForEach(c => Registros.Add(c));

            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_incorporacaoImobiliaria);
            AddField(_receitasRecebidoVendas);
            AddField(_receitasFinanSubmetidasRET);
            AddField(_baseRecolhimentoUnif);
            AddField(_aliquotaRecolhimentoUnif);
            AddField(_valorRecolhimentoUnif);
            AddField(_dataRecolhimentoUnif);
            AddField(_codigoReceita);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
