/*
 * Declares the 1809 record of block 1 with two alphanumeric fields, NUM_PROC (width 20) and
 * IND_PROC (width 1), plus child movement records added to Registros in list order. As an
 * IRegistroEstabelecimento, it accepts an Estabelecimento, stores it in _estabelecimento and then
 * hands output to the one-argument Append.
 */
using System.Collections.Generic;
using GaldeZa.DI;
using GaldeZa.DI.Maps;
using GaldeZa.DI.Models;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.Bloco1
{
    public class Registro1809 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;
        private Estabelecimento _estabelecimento;
        private readonly List<IRegistroMovimentoFilho> _registrosMovimentos;
        
        #region Campos

        private readonly Alpha _identificacaoProcesso = new Alpha("NUM_PROC", 20, false, true);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true);

        #endregion

        /// <summary>
        /// The list reference is also kept, so items added to registrosFilhos later appear in
        /// _registrosMovimentos but not in Registros; a null list throws at ForEach.
        /// </summary>
        public Registro1809(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos)
            : base("1809")
        {
            _storeContrib = storeContrib;
            _registrosMovimentos = registrosFilhos;
            registrosFilhos.ForEach(c => Registros.Add(c));

            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_identificacaoProcesso);
            AddField(_indicadorOrigemProcesso);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        private void SetMovimento(List<Movimento> movimentoAgrupado)
        {
        }

        #region IRegistroEstabelecimento Members

        /// <summary>
        /// The stored establishment is replaced on every call.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;

            Append(stringBuilder);
        }

        #endregion
    }
}
