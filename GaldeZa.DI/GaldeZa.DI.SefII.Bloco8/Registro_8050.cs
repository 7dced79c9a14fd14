/*
 * Defines the 8050 line with adjusted entry, exit and added-value fields. Its Append writes
 * nothing, though, so a parent that includes it among its children produces no 8050 lines.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco8
{
    public class Registro8050 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _valorContabilAjustadoEntrada = new Numerico("VL_TE", length: 2);
        private readonly Numerico _valorContabilAjustadoSaida = new Numerico("VL_TS", length: 2);
        private readonly Numerico _valorAdcionado = new Numerico("VL_AD", length: 2);

        public Registro8050() : base("8050")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField<Numerico>(_valorContabilAjustadoEntrada);
            AddField<Numerico>(_valorContabilAjustadoSaida);
            AddField<Numerico>(_valorAdcionado);
        }

        /// <summary>
        /// Neither the builder nor the movement list is touched here.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            //ECF nao utiliza - B1 NAO ARMAZENA INFORMACOES
        }
    }
}
